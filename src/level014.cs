/*
 * Configures a level with six metal-door spawners and five zombie waves. InitLevel calls the base
 * setup, then sets the id, intro screen, collision index, size, start, layers and two weapons,
 * leaves no reward weapon, and registers the spawners before building the waves that name them.
 * Every spawn description uses an x offset of -90 for the right-hand spawners and +90 for the
 * left-hand ones, toward the start x of 1024.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Level014 : Level
    {
        public override void InitLevel()
        {
            base.InitLevel();

            // Stores the screen type only; no screen instance is created here.
            m_BeginScreen = typeof(RamboLevelIntroScreen);

            m_levelId = "Level 2 - 6";
            m_levelCollision = 1;
            m_levelSize = new Vector2(2048.0f, 918.0f);
            m_startPosition = new Vector2(1024.0f, 800.0f);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building02", false, Vector2.Zero));

            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg02", false, Vector2.Zero));

            // Set to null explicitly, while Demo01 rewards a grenade weapon.
            m_RewardWeapon = null;
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());

            // Three mirrored pairs at heights 810, 540 and 320: SPW01, SPW03 and SPW05 on the
            // left, SPW02, SPW04 and SPW06 on the right.
            AddSpawner("SPW01", typeof(MetalDoorSpawner), new Vector2(390.0f, 810.0f));
            AddSpawner("SPW02", typeof(MetalDoorSpawner), new Vector2(1650.0f, 810.0f));
            AddSpawner("SPW03", typeof(MetalDoorSpawner), new Vector2(300.0f, 540.0f));
            AddSpawner("SPW04", typeof(MetalDoorSpawner), new Vector2(1742.0f, 540.0f));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450.0f, 320.0f));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1540.0f, 320.0f));

            SetupWave01();
            SetupWave02();
            SetupWave03();
            SetupWave04();
            SetupWave05();
        }

        private void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            // Five zombies from SPW06, with the rocket launcher listed first.
            wave.time = 5.0f;
            // AddSpawnSetup returns the setup that the following AddSpawnDescription calls fill;
            // assigning setup again starts a new group for another spawner.
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW06", 1.0f, 0);

            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave02()
        {
            ZombieWave wave = new ZombieWave();
            // Twenty zombies: ten from SPW06, then ten from SPW01 in a setup whose third argument
            // is 10.
            wave.time = 20.0f; 
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW06", 1.0f, 0);

            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW01", 1.0f, 10.0f);

            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave03()
        {
            ZombieWave wave = new ZombieWave();
            // Only five zombies, all from SPW03 on the left.
            wave.time = 45.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW03", 1.0f, 0);

            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave04()
        {
            ZombieWave wave = new ZombieWave();
            // The largest wave, 42 zombies from all six spawners, in setups whose third argument
            // runs 0, 10, 30, 35, 45, 55: first the three right-hand spawners, then the three
            // left-hand ones, with one rocket launcher from each side.
            wave.time = 55.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW06", 1.0f, 0);

            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW04", 1.0f, 10.0f);

            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW02", 1.0f, 30.0f);

            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW03", 1.0f, 35.0f);

            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW05", 1.0f, 45.0f);

            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW01", 1.0f, 55.0f);

            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave05()
        {
            ZombieWave wave = new ZombieWave();
            // Twenty-eight zombies: ten each from SPW06 and SPW05, then four each from SPW02 and
            // SPW01.
            wave.time = 125.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW06", 1.0f, 0);

            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW05", 1.0f, 5.0f);

            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW02", 1.0f, 10.0f);

            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW01", 1.0f, 15.0f);

            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }
    }
}
