/*
 * Configures a level holding a single helicopter wave. After base setup it sets the end zone, id,
 * size, start point and layers, then the reward and a fresh weapon list. It places six metal-door
 * spawners and a helicopter spawner outside the left edge.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Level017 : Level
    {

        public override void InitLevel()
        {
            base.InitLevel();

            m_EndZoneLevel = 2;
            m_levelId = "Level 2 - 9";
            m_levelCollision = 1;
            m_levelSize = new Vector2(2048, 918);
            // X 1024 is the horizontal centre of the 2048-wide level.
            m_startPosition = new Vector2(1024, 800);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building02", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg02", false, Vector2.Zero));


            // Level reward
            m_RewardWeapon = new WeaponMachineGun();

            // Assigning a new list drops any weapons already in m_LevelWeapons, leaving only the
            // pistol and shotgun.
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());


            // Spawners
            AddSpawner("SPW01", typeof(MetalDoorSpawner), new Vector2(390, 810));
            AddSpawner("SPW02", typeof(MetalDoorSpawner), new Vector2(1650, 810));
            AddSpawner("SPW03", typeof(MetalDoorSpawner), new Vector2(300, 540));
            AddSpawner("SPW04", typeof(MetalDoorSpawner), new Vector2(1742, 540));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 320));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1540, 320));

            // Helicopter spawner
            AddSpawner("HELICOPTER", typeof(HelicopterSpawner), new Vector2(-512, 320));

            // Wave setups
            SetupWave01();
        }

        /// <summary>
        /// The wave reaches its spawner by the name "HELICOPTER", which must match the AddSpawner
        /// call. That spawner sits at X -512, left of the level's 0 edge.
        /// </summary>
        void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 5.0f;
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("HELICOPTER", 1.0f, 0);
            wave.AddSpawnDescription(setup, 1, typeof(Helicopter), new Vector2(10, 0));

            m_ZombieWaves.Add(wave);
        }
    }
}
