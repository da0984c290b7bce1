/*
 * Builds one level's data when InitLevel runs: after the base setup it sets the intro screen type,
 * id, size and start point, adds the image layers, picks the reward weapon and the level weapon
 * list, registers six spawners under string ids, then appends three zombie waves. Each SetupWave
 * method creates a ZombieWave, ties spawn setups to spawner ids registered earlier, attaches
 * zombie types with a horizontal offset to each setup, and appends the wave to m_ZombieWaves.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Demo04 : Level
    {
        public override void InitLevel()
        {
            // m_BackgroundLayers, m_ForegroundLayers and m_ZombieWaves are appended to here rather
            // than created, so they must already exist by this point or the Add calls throw.
            base.InitLevel();

            // Stored as a Type, so the intro screen is not constructed here.
            m_BeginScreen = typeof(PunkLevelIntroScreen);

            m_levelId = "Demo 2 - 1";
            m_levelCollision = 1;
            m_levelSize = new Vector2(2048, 918);
            // x 1024 is the horizontal middle of the 2048-wide level, and y 800 sits just above
            // the lowest spawner row at 810.
            m_startPosition = new Vector2(1024, 800);

            // Layers are added in order, so the list order is the order the level receives them:
            // three background layers and one foreground layer.
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky02",      true,   Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02",     true,   Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building02", false,  Vector2.Zero));

            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg02", false, Vector2.Zero));

            m_RewardWeapon = new WeaponRocketLauncher();

            // Unlike the layer lists, m_LevelWeapons is replaced with a new list, so anything
            // already in it is discarded.
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());

            // Spawners come in mirrored pairs on three rows (y 810, 540, 320), one left and one
            // right of the centre x 1024. The string ids are the keys the waves pass to
            // AddSpawnSetup, so renaming an id means renaming every use of it.
            AddSpawner("SPW01", typeof(MetalDoorSpawner), new Vector2(390, 810));
            AddSpawner("SPW02", typeof(MetalDoorSpawner), new Vector2(1650, 810));

            AddSpawner("SPW03", typeof(MetalDoorSpawner), new Vector2(300, 540));
            AddSpawner("SPW04", typeof(MetalDoorSpawner), new Vector2(1742, 540));

            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 320));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1540, 320));

            // Waves are appended in call order, so reordering these calls reorders m_ZombieWaves;
            // their time values rise 5, 25, 140.
            SetupWave01();
            SetupWave02();
            SetupWave03();
        }

        private void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 5;

            // Each AddSpawnDescription that follows attaches to this SPW03 setup until setup is
            // reassigned.
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW03", 1, 0);
            // Offsets follow the spawner's side: left spawners (x below 1024) get +90 on x and
            // right ones −90, so each points toward the level centre. SPW04 below mirrors this.
            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW04", 1, 0);
            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave02()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 25;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW02", 1, 0);
            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(-90, 0));

            // Within this wave the last AddSpawnSetup argument steps 0, 15, 30, 45, 65. The final
            // two setups, SPW05 and SPW06, share 65 and carry the largest ZombieBase numbers, 14
            // and 13.
            setup = wave.AddSpawnSetup("SPW01", 1, 15);
            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW04", 1, 30);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW03", 1, 45);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW05", 1, 65);
            wave.AddSpawnDescription(setup, 14, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW06", 1, 65);
            wave.AddSpawnDescription(setup, 13, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave03()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 140;

            // This wave uses all six spawners. The pairs SPW05/SPW06 and SPW03/SPW04 get
            // near-identical lists, while SPW01 and SPW02 each add a single soldier type.
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW05", 1, 0);
            wave.AddSpawnDescription(setup, 8, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW06", 1, 1);
            wave.AddSpawnDescription(setup, 8, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW03", 1, 40);
            wave.AddSpawnDescription(setup, 8, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW04", 1, 40);
            wave.AddSpawnDescription(setup, 9, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW01", 1, 35);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW02", 1, 35);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave);
        }
    }
}
