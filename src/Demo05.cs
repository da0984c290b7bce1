/*
 * Configures a fixed wave level. InitLevel first lets the base class initialise, then overwrites
 * the level id, size, start point, layers and weapon list. It then registers six named door
 * spawners and appends four waves. Each wave is built from spawn setups that refer to spawners by
 * the names registered here, and each setup gets one or more zombie types. The waves go into
 * m_ZombieWaves in call order, SetupWave01 to SetupWave04, and their time fields rise 5, 20, 50,
 * 80.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Demo05 :Level
    {
        public override void InitLevel()
        {
            // Called before the assignments so the values below replace any the base class set.
            base.InitLevel();
            // Stored as a Type, not as a screen instance.
            m_BeginScreen = typeof(RamboLevelIntroScreen);
            
            m_levelId = "Demo 2 - 2";
            m_levelCollision = 1;
            m_levelSize = new Vector2(2048, 918);
            // The start is horizontally centred: x 1024 is half the 2048 width, and y 800 lies
            // near the 918 bottom.
            m_startPosition = new Vector2(1024, 800);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building02", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg02", false, Vector2.Zero));
            m_RewardWeapon = null;

            // A new list replaces whatever the field held, so the level offers exactly the pistol
            // and the Uzi.
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());
            

            // Spawners form left/right pairs at three heights (y 810, 540, 320), odd names on the
            // left and even on the right. The names are the keys every AddSpawnSetup uses, so
            // renaming one means changing each wave that refers to it.
            AddSpawner("SPW01", typeof(MetalDoorSpawner), new Vector2(390.0f , 810.0f));
            AddSpawner("SPW02", typeof(MetalDoorSpawner), new Vector2(1650.0f, 810.0f));
            AddSpawner("SPW03", typeof(MetalDoorSpawner), new Vector2(300.0f , 540.0f));
            AddSpawner("SPW04", typeof(MetalDoorSpawner), new Vector2(1742.0f, 540.0f));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450.0f , 320.0f));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1540.0f, 320.0f));

            SetupWave01();
            SetupWave02();
            SetupWave03();
            SetupWave04();
        }

        private void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 5.0f;
            ZombieSpawner.SpawnSetup setup;

            // The opening wave uses only the two lowest doors, SPW01 and SPW02, each with one
            // ZombieRamboRocketLauncher; no later wave uses these doors.
            setup = wave.AddSpawnSetup("SPW02", 1.0f, 0);
            // The Vector2 is -90 on right-side doors and +90 on left-side ones, pointing toward
            // the level's middle; every wave keeps this pairing.
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW01", 1.0f, 0);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave02()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 20.0f;
            ZombieSpawner.SpawnSetup setup;

            // Uses the two top doors. The integer arguments add up to 11 at each door (5+5+1 and
            // 5+4+1+1), and only the left door adds a ZombieWorkerBarricade.
            setup = wave.AddSpawnSetup("SPW06", 1.0f, 0);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW05", 1.0f, 0);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90, 0));
            

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave03()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 50.0f;
            ZombieSpawner.SpawnSetup setup;

            // Uses all four upper doors. A ZombieRamboRocketLauncher appears once on each side, at
            // SPW06 (right, top) and SPW03 (left, middle).
            setup = wave.AddSpawnSetup("SPW06", 1.0f, 0);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW05", 1.0f, 0);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW03", 1.0f, 0);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW04", 1.0f, 0);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave04()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 80.0f;
            ZombieSpawner.SpawnSetup setup;

            setup = wave.AddSpawnSetup("SPW06", 1.0f, 0);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW05", 1.0f, 0);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW03", 1.0f, 0);
            // Same layout as wave 3, except that the middle doors SPW03 and SPW04 have 6 instead
            // of 5 in their ZombieHeavy entry.
            wave.AddSpawnDescription(setup, 6, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW04", 1.0f, 0);
            wave.AddSpawnDescription(setup, 6, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave);
        }

    }
}
