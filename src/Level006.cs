/*
 * Sets up the level labelled "Level 1 - 7": after the base setup it fills the inherited fields
 * with size, start point, layer art and two weapons, registers four named spawners, then builds
 * two zombie waves and appends them to m_ZombieWaves. Each wave holds spawn setups, each tied to a
 * spawner by the name given to AddSpawner, with spawn descriptions attached to that setup.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;

namespace ZombieP
{
    public class Level006 : Level
    {
        public override void InitLevel()
        {
            // Runs first because the layer and wave lists below are only appended to here and
            // never created.
            base.InitLevel();

            m_levelId = "Level 1 - 7";

            m_levelCollision = 0;

            m_levelSize = new Vector2(1970, 1110);

            m_startPosition = new Vector2(832, 900);

            //Background desc            
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky01", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building01", false, Vector2.Zero));

            //Foreground levelDesc
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg01", false, Vector2.Zero));

            //Reward weapon
            m_RewardWeapon = null;

            //Level Weapons
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());

            //Level spawners
            AddSpawner("SPW01", typeof(ElevatorSpawner), new Vector2(700, 520));
            AddSpawner("SPW02", typeof(ElevatorSpawner), new Vector2(1210, 520));

            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 744));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1560, 744));

            SetupWave01();
            SetupWave02();
        }

        private void SetupWave01()
        {
            ZombieWave zWave = new ZombieWave();

            zWave.time = 5.0f;

            //Ambush            
            ZombieSpawner.SpawnSetup spwSetup = zWave.AddSpawnSetup("SPW01", 1.5f, 0);
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 2, typeof(ZombieSoldierGrenades), new Vector2(90, 0));

            spwSetup = zWave.AddSpawnSetup("SPW06", 1.5f, 10.0f);
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));

            m_ZombieWaves.Add(zWave);
        }

        private void SetupWave02()
        {
            ZombieWave zWave = new ZombieWave();

            zWave.time = 26.0f;

            //Ambush            
            ZombieSpawner.SpawnSetup spwSetup = zWave.AddSpawnSetup("SPW02", 1.0f, 0);
            // Counts add up per description: this wave queues 31 + 31 + 3 = 65 ZombieBase, against
            // 3 + 2 = 5 zombies in the first wave.
            zWave.AddSpawnDescription(spwSetup, 31, typeof(ZombieBase), new Vector2(-90, 0));

            spwSetup = zWave.AddSpawnSetup("SPW05", 1.0f, 10f);
            zWave.AddSpawnDescription(spwSetup, 31, typeof(ZombieBase), new Vector2(90, 0));

            spwSetup = zWave.AddSpawnSetup("SPW06", 2.0f, 50f);
            zWave.AddSpawnDescription(spwSetup, 3, typeof(ZombieBase), new Vector2(-90, 0));

            m_ZombieWaves.Add(zWave);
        }
    }
}
