/*
 * Sets up a wide level built from two 1280-pixel halves: sky, building and foreground layers, a
 * fence drawn on top, three decorative actors, four named spawners and six zombie waves. InitLevel
 * sets the inherited fields after base.InitLevel, then calls the six SetupWave methods in order.
 * Each of those builds one ZombieWave from setups keyed by spawner name and appends it to
 * m_ZombieWaves, so the list order follows the call order. The wave times rise from 5 to 205, and
 * no reward weapon is granted.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Level024 : Level
    {
        public override void InitLevel()
        {
            base.InitLevel();

            m_BeginScreen = typeof(SwatLevelIntroScreen);
            m_levelId = "Level 3 - 7";
            m_levelCollision = 2;

            // The width of 2560 is twice the 1280 offset used for the second building and
            // foreground layers, so each pair of textures covers the level side by side.
            m_levelSize = new Vector2(2560.0f, 918.0f);
            m_startPosition = new Vector2(1024.0f, 800.0f);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky03", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_a", false, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_b", false, new Vector2(1280, 0)));

            // Replaces the list instead of adding to it, so this level's foreground holds only the
            // two entries below.
            m_ForegroundLayers = new List<LevelLayerDesc>();
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_a", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_b", false, new Vector2(1280, 0)));
            m_OnTopLayers.Add(new LevelLayerDesc("backgrounds/bg03_fence", false, new Vector2(10, 243)));

            // Set to null explicitly, so this level grants no reward weapon whatever
            // base.InitLevel left in the field.
            m_RewardWeapon = null;

            m_LevelWeapons = new List<Weapon>();

            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());

            AddActor(typeof(FerriWheelActor), new Vector2(1088, 812));
            AddActor(typeof(BumperCarsLightsActor), Vector2.Zero);
            AddActor(typeof(PanelLightsActor), Vector2.Zero);

            // The names given here are the keys that the AddSpawnSetup calls in the wave methods
            // repeat.
            AddSpawner("WINDOW", typeof(WindowSpawner), new Vector2(200, 250));
            AddSpawner("DOOR", typeof(WoodDoorSpawner), new Vector2(268, 810));
            AddSpawner("ROLLERCOASTER", typeof(RollerCoasterSpawner), Vector2.Zero);
            AddSpawner("BUMPERCARS", typeof(BumperCarsSpawner), new Vector2(2667, 756));

            // Called in order of rising wave time, so m_ZombieWaves ends up sorted by time.
            SetupWave01();
            SetupWave02();
            SetupWave03();
            SetupWave04();
            SetupWave05();
            SetupWave06();
        }

        void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            // The DOOR setup passes 10.0 as its third argument where the ROLLERCOASTER one passes
            // 0.0; the descriptions' integer arguments sum to 4 and 6.
            wave.time = 5.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("DOOR", 1.0f, 10.0f);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSwat), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 3, typeof(ZombieBase), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierMine), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        void SetupWave02()
        {
            ZombieWave wave = new ZombieWave();
            // The integer arguments total 38 here (WINDOW 16, ROLLERCOASTER 16, DOOR 6), and the
            // ROLLERCOASTER setup mixes -90 and 90 x offsets.
            wave.time = 40.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("WINDOW", 1.0f, 0);
            wave.AddSpawnDescription(setup, 10, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierMine), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 0);
            wave.AddSpawnDescription(setup, 10, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboGatling), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("DOOR", 1.0f, 0);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        void SetupWave03()
        {
            ZombieWave wave = new ZombieWave();
            // The integer arguments total 24 (DOOR 8, ROLLERCOASTER 16); ROLLERCOASTER repeats
            // types with opposite x offsets, 5 ZombieBase and 2 ZombieHeavy each way.
            wave.time = 75.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("DOOR", 1.0f, 0);
            wave.AddSpawnDescription(setup, 2, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 4, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSwat), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierMine), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 0);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 2, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSwat), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        void SetupWave04()
        {
            ZombieWave wave = new ZombieWave();
            // The integer arguments total 41 (DOOR 6, ROLLERCOASTER 19, WINDOW 16), with
            // ROLLERCOASTER again split between both x offsets.
            wave.time = 120.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("DOOR", 1.0f, 0);
            wave.AddSpawnDescription(setup, 2, typeof(ZombieSwat), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 2, typeof(ZombieSoldierMine), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 2, typeof(ZombieBase), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 0);
            wave.AddSpawnDescription(setup, 2, typeof(ZombieSwat), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierMine), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 3, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 10, typeof(ZombieBase), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("WINDOW", 1.0f, 0);
            wave.AddSpawnDescription(setup, 10, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierMine), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        void SetupWave05()
        {
            ZombieWave wave = new ZombieWave();
            // The integer arguments total 50 (DOOR 8, ROLLERCOASTER 22, WINDOW 20), the highest of
            // the six waves.
            wave.time = 155.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("DOOR", 1.0f, 0);
            wave.AddSpawnDescription(setup, 2, typeof(ZombieSwat), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierMine), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 0);
            wave.AddSpawnDescription(setup, 14, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 2, typeof(ZombieSwat), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboGatling), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("WINDOW", 1.0f, 0);
            wave.AddSpawnDescription(setup, 20, typeof(ZombieBase), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        void SetupWave06()
        {
            ZombieWave wave = new ZombieWave();
            // This last wave comes 50 after the previous one, while the earlier gaps are 35 or 45;
            // its integer arguments total 37 (DOOR 7, ROLLERCOASTER 20, WINDOW 10).
            wave.time = 205.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("DOOR", 1.0f, 0);
            wave.AddSpawnDescription(setup, 2, typeof(ZombieSwat), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 2, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierMine), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 0);
            wave.AddSpawnDescription(setup, 8, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 2, typeof(ZombieSwat), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("WINDOW", 1.0f, 0);
            wave.AddSpawnDescription(setup, 10, typeof(ZombieBase), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }
    }
}
