/*
 * Configures one playable level: its size, player start point, scenery layers, reward and starting
 * weapons, four named spawners and two zombie waves. InitLevel fills the collections inherited
 * from Level. The wave setup methods refer to spawners by the names given in AddSpawner, so those
 * names must match exactly.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Level004 : Level
    {
        public override void InitLevel()
        {
            // Shared level setup runs before this level adds its own entries.
            base.InitLevel();

            m_levelId = "Level 1 - 5";
            m_levelCollision = 0;

            m_levelSize = new Vector2(1970, 1110);
            m_startPosition = new Vector2(832, 900);

            // Background layers
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky01", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building01", false, Vector2.Zero));

            // Foreground layers
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg01", false, Vector2.Zero));

            // Reward Weapon
            m_RewardWeapon = new WeaponBarricade();

            // Level Weapons
            m_LevelWeapons = new List<Weapon>();
            // The list was just replaced, so only these two weapons are offered, whatever the base
            // class put there.
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());

            // Spawners
            AddSpawner("SPW01", typeof(ElevatorSpawner), new Vector2(700, 520));
            AddSpawner("SPW02", typeof(ElevatorSpawner), new Vector2(1210, 520));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 736 + 8));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1560, 736 + 8));

            // Waves
            SetupWave01();
            // Waves are appended to m_ZombieWaves in call order, so wave one always precedes wave
            // two.
            SetupWave02();
        }

        /// <summary>
        /// Builds the first wave from the two elevator spawners. Each description pairs a zombie
        /// type with a Vector2 of plus or minus 90 on X.
        /// </summary>
        private void SetupWave01()
        {
            ZombieWave pWave = new ZombieWave();
            pWave.time = 5;

            ZombieSpawner.SpawnSetup pSetup = pWave.AddSpawnSetup("SPW01", 1.0f, 0);
            pWave.AddSpawnDescription(pSetup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));
            pWave.AddSpawnDescription(pSetup, 5, typeof(ZombieBase), new Vector2(-90, 0));
            pWave.AddSpawnDescription(pSetup, 6, typeof(ZombieBase), new Vector2(90, 0));

            // The last argument here is 5, where SPW01 and both setups in wave two use 0.
            pSetup = pWave.AddSpawnSetup("SPW02", 1.0f, 5);
            pWave.AddSpawnDescription(pSetup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));
            pWave.AddSpawnDescription(pSetup, 6, typeof(ZombieBase), new Vector2(-90, 0));
            pWave.AddSpawnDescription(pSetup, 6, typeof(ZombieBase), new Vector2(90, 0));

            m_ZombieWaves.Add(pWave);
        }

        /// <summary>
        /// Builds the second wave, with time 45 against the first wave's 5. Unlike wave one, SPW02
        /// adds no soldier zombie here.
        /// </summary>
        private void SetupWave02()
        {
            ZombieWave pWave = new ZombieWave();
            pWave.time = 45;

            ZombieSpawner.SpawnSetup pSetup = pWave.AddSpawnSetup("SPW01", 1.0f, 0);
            pWave.AddSpawnDescription(pSetup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            pWave.AddSpawnDescription(pSetup, 6, typeof(ZombieBase), new Vector2(90, 0));
            pWave.AddSpawnDescription(pSetup, 6, typeof(ZombieBase), new Vector2(-90, 0));

            pSetup = pWave.AddSpawnSetup("SPW02", 1.0f, 0);
            pWave.AddSpawnDescription(pSetup, 6, typeof(ZombieBase), new Vector2(90, 0));
            pWave.AddSpawnDescription(pSetup, 6, typeof(ZombieBase), new Vector2(-90, 0));

            m_ZombieWaves.Add(pWave);
        }
    }
}
