/*
 * Sets up one level by filling fields inherited from Level: map size and start point, layer lists,
 * weapons, scenery actors, named spawners and three zombie waves. InitLevel runs the base setup
 * first, then adds layers, actors and spawners, then calls the three wave builders in turn. Each
 * wave builder creates a ZombieWave, attaches spawn setups by spawner name, adds zombie counts by
 * type to each setup, and appends the wave to m_ZombieWaves. The names passed to AddSpawnSetup are
 * the same strings registered with AddSpawner, and the waves are appended in rising time order: 5,
 * 95, 160.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Level020 : Level
    {
        public override void InitLevel()
        {
            // Runs before anything else here. The background, on-top and wave lists are only
            // appended to in this class and never created here, while the foreground and weapon
            // lists are replaced with new ones below.
            base.InitLevel();

            m_BeginScreen = typeof(BumperCarLevelIntroScreen);

            m_levelId = "Level 3 - 3";
            m_levelCollision = 2;

            m_levelSize = new Vector2(2560.0f, 918.0f);
            // The level is 2560 by 918, so the start point (1024, 800) lies inside it, near the
            // bottom edge.
            m_startPosition = new Vector2(1024.0f, 800.0f);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky03", true, Vector2.Zero));

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_a", false, Vector2.Zero));
            // The second half starts at x 1280, exactly half the 2560 level width, beside the
            // first half at x 0; the foreground pair below uses the same split.
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_b", false, new Vector2(1280.0f, 0.0f)));

            // This is a fresh empty list rather than an append, so any foreground layers set
            // before this line are dropped.
            m_ForegroundLayers = new List<LevelLayerDesc>();

            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_a", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_b", false, new Vector2(1280.0f, 0.0f)));

            m_OnTopLayers.Add(new LevelLayerDesc("backgrounds/bg03_fence", false, new Vector2(10.0f, 243.0f)));

            m_RewardWeapon = null;

            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());

            AddActor(typeof(FerriWheelActor), new Vector2(1088.0f, 812.0f));
            AddActor(typeof(BumperCarsLightsActor), Vector2.Zero);
            AddActor(typeof(PanelLightsActor), Vector2.Zero);

            AddSpawner("WINDOW", typeof(WindowSpawner), new Vector2(200.0f, 250.0f));
            AddSpawner("DOOR", typeof(WoodDoorSpawner), new Vector2(268.0f, 810.0f));
            
            // The roller coaster spawner sits at the origin. The bumper car spawner sits at x
            // 2667, past the right edge of the 2560-wide level, and its entries use the negated
            // ZombieBumperCar.ZombieBumperCarSpeed in the vector slot where other entries use 90
            // or -90.
            AddSpawner("ROLLERCOASTER", typeof(RollerCoasterSpawner), new Vector2(0f, 0f));
            AddSpawner("BUMPERCARS", typeof(BumperCarsSpawner), new Vector2(2667, 756));            

            // Each call appends one wave, so the call order sets the order of m_ZombieWaves.
            SetupWave01();
            SetupWave02();
            SetupWave03();
        }

        private void SetupWave01()
        {
            // ss is reassigned for each setup in turn, and each AddSpawnDescription call attaches
            // to whichever setup it holds at that point.
            ZombieSpawner.SpawnSetup ss;
            ZombieWave zw = new ZombieWave();
            zw.time = 5.0f;

            // Totals for this wave: ROLLERCOASTER 34 zombies (10+5+5+5+2+2+2+3), DOOR 8 and
            // BUMPERCARS 1.
            ss = zw.AddSpawnSetup("ROLLERCOASTER", 1f, 15f);
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 2, typeof(ZombieWorkerBarricade), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 2, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 2, typeof(ZombieSoldierUzi), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 3, typeof(ZombieSoldierShotgun), new Vector2(-90.0f, 0.0f));

            ss = zw.AddSpawnSetup("DOOR", 1f, 0f);
            zw.AddSpawnDescription(ss, 5, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierUzi), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierShotgun), new Vector2(90.0f, 0.0f));

            ss = zw.AddSpawnSetup("BUMPERCARS", 1f, 45f);
            zw.AddSpawnDescription(ss, 1, typeof(ZombieBumperCar), new Vector2(-ZombieBumperCar.ZombieBumperCarSpeed, 0.0f));

            m_ZombieWaves.Add(zw);
        }

        private void SetupWave02()
        {
            ZombieSpawner.SpawnSetup ss;
            ZombieWave zw = new ZombieWave();
            zw.time = 95.0f;

            // The WINDOW spawner is first used here, because wave 1 has no WINDOW setup. Totals:
            // WINDOW 30 (25 plus five singles), DOOR 29 and ROLLERCOASTER 34.
            ss = zw.AddSpawnSetup("WINDOW", 1f, 0f);
            zw.AddSpawnDescription(ss, 25, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierUzi), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierShotgun), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieRamboGatling), new Vector2(90.0f, 0.0f));

            ss = zw.AddSpawnSetup("DOOR", 1f, 10f);
            zw.AddSpawnDescription(ss, 24, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));

            ss = zw.AddSpawnSetup("ROLLERCOASTER", 1f, 20f);
            zw.AddSpawnDescription(ss, 1, typeof(ZombieRamboGatling), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierShotgun), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(-90.0f, 0.0f));

            m_ZombieWaves.Add(zw);
        }

        private void SetupWave03()
        {
            ZombieSpawner.SpawnSetup ss;
            ZombieWave zw = new ZombieWave();
            // Totals: WINDOW 22, DOOR 5, ROLLERCOASTER 16 and one bumper car. The bumper car setup
            // here passes 20 as its third argument, where wave 1 passed 45.
            zw.time = 160.0f;

            ss = zw.AddSpawnSetup("WINDOW", 1f, 0f);
            zw.AddSpawnDescription(ss, 20, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieRamboGatling), new Vector2(90.0f, 0.0f));

            ss = zw.AddSpawnSetup("DOOR", 1f, 0f);
            zw.AddSpawnDescription(ss, 5, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));

            ss = zw.AddSpawnSetup("ROLLERCOASTER", 1f, 15f);
            zw.AddSpawnDescription(ss, 2, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 2, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 11, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierUzi), new Vector2(-90.0f, 0.0f));

            ss = zw.AddSpawnSetup("BUMPERCARS", 1f, 20f);
            zw.AddSpawnDescription(ss, 1, typeof(ZombieBumperCar), new Vector2(-ZombieBumperCar.ZombieBumperCarSpeed, 0.0f));

            m_ZombieWaves.Add(zw);
        }

		/// <summary>
		/// Sets nothing, so layers, actors, spawners and waves exist only after InitLevel has run.
		/// </summary>
		public Level020()
        {
            
        }
	}
}
