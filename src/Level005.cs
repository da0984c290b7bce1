/*
 * Sets up one level: base initialisation runs first, then the level's id, size, start point,
 * layers, weapon set and four named spawners are filled in, and finally four zombie waves are
 * built. Each SetupWaveNN method creates a ZombieWave, attaches spawn setups keyed by spawner
 * name, lists the characters each setup releases, and appends the wave to m_ZombieWaves. Waves
 * therefore land in the list in call order. The spawner names registered in InitLevel are the keys
 * the waves refer to.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace ZombieP {
    public class Level005 : Level {
        public override void InitLevel() {
            // Runs before anything here so the base class prepares its state first. The layer
            // lists are appended to, not created, so they must already exist by the time the Add
            // calls below run.
            base.InitLevel();
            m_BeginScreen = typeof(WorkerLevelIntroScreen);
            m_levelId = "Level 1 - 6";
            m_levelCollision = 0;
            m_levelSize = new Vector2(1970, 1110);
            m_startPosition = new Vector2(832, 900);

            // Layers are added in list order, and each LevelLayerDesc receives its flag and offset
            // unchanged. Every layer in this level is anchored at the origin.
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky01", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building01", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg01", false, Vector2.Zero));

            // This level gives no reward weapon. The weapon list is rebuilt from scratch, so
            // exactly the pistol and the Uzi are offered.
            m_RewardWeapon = null;
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());

            // The waves below name spawners by these same keys, so renaming a key here means
            // renaming it in every AddSpawnSetup call as well.
            AddSpawner("SPW01", typeof(ElevatorSpawner), new Vector2(700, 520));
            AddSpawner("SPW02", typeof(ElevatorSpawner), new Vector2(1210, 520));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 744));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1560, 744));

            // Waves are appended in this order, which matches their rising time values of 5, 25,
            // 55 and 90.
            SetupWave01();
            SetupWave02();
            SetupWave03();
            SetupWave04();
        }

        /// <summary>
        /// Wave one draws five characters from SPW02 alone. One barricade worker and three base
        /// zombies use the -90 offset, and the Uzi soldier uses the mirrored +90.
        /// </summary>
        void SetupWave01() {
            ZombieWave wave = new ZombieWave();
            wave.time = 5;
            ZombieSpawner.SpawnSetup spawnSetup = wave.AddSpawnSetup("SPW02", 1.0f, 0);
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90, 0));
            wave.AddSpawnDescription(spawnSetup, 3, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        /// <summary>
        /// Wave two is the largest in this level. Each elevator spawner gets 10 + 10 base zombies,
        /// giving 40 in total, split evenly between the +90 and -90 offsets.
        /// </summary>
        void SetupWave02() {
            ZombieWave wave = new ZombieWave();
            wave.time = 25;
            ZombieSpawner.SpawnSetup spawnSetup = wave.AddSpawnSetup("SPW01", 1.0f, 0);
            wave.AddSpawnDescription(spawnSetup, 10, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 10, typeof(ZombieBase), new Vector2(-90, 0));

            spawnSetup = wave.AddSpawnSetup("SPW02", 1.0f, 0);
            wave.AddSpawnDescription(spawnSetup, 10, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 10, typeof(ZombieBase), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave);
        }

        void SetupWave03() {
            ZombieWave wave = new ZombieWave();
            wave.time = 55;
            ZombieSpawner.SpawnSetup spawnSetup = wave.AddSpawnSetup("SPW01", 1.0f, 0);
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));

            // This setup differs from the SPW01 one in its last argument (5 instead of 0) and in
            // having no barricade worker.
            spawnSetup = wave.AddSpawnSetup("SPW02", 1.0f, 5);
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave);
        }

        void SetupWave04() {
            ZombieWave wave = new ZombieWave();
            wave.time = 90;
            ZombieSpawner.SpawnSetup spawnSetup = wave.AddSpawnSetup("SPW02", 1.0f, 0);
            wave.AddSpawnDescription(spawnSetup, 10, typeof(ZombieBase), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave);
        }
    }
}
