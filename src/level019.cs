/*
 * Configures a 2560-wide level with actors, four named spawners and three waves. Background and
 * foreground are each split into two layers, the second placed at x 1280 so the pair spans the
 * width. Waves refer to the spawners by the names given to AddSpawner.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Level019 : Level
    {
        public override void InitLevel()
        {
            base.InitLevel();

            // No m_BeginScreen is assigned here, while Demo01 and Level014 set one.
            m_levelId = "Level 3 - 2";
            m_levelCollision = 2;
            m_levelSize = new Vector2(2560.0f, 918.0f);
            m_startPosition = new Vector2(1024.0f, 800.0f);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky03", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_a", false, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_b", false, new Vector2(1280, 0)));

            // Replaces the foreground list with a new one, so only the two layers added here
            // remain, whatever the base setup put there.
            m_ForegroundLayers = new List<LevelLayerDesc>();
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_a", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_b", false, new Vector2(1280, 0)));
            
            // Added to m_OnTopLayers, a third layer list that the other levels here leave unused.
            m_OnTopLayers.Add(new LevelLayerDesc("backgrounds/bg03_fence", false, new Vector2(10.0f, 243.0f)));

            m_RewardWeapon = null;
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());

            // Actors are registered by type and position; two of them, and two of the spawners,
            // use (0, 0).
            AddActor(typeof(FerriWheelActor), new Vector2(1088.0f, 812.0f));
            AddActor(typeof(BumperCarsLightsActor), new Vector2(0, 0));
            AddActor(typeof(PanelLightsActor), new Vector2(0, 0));

            // WINDOW and DOOR sit near the left edge, at x 200 and 268, and all their descriptions
            // use +90.
            AddSpawner("WINDOW", typeof(WindowSpawner), new Vector2(200.0f, 250.0f));
            AddSpawner("DOOR", typeof(WoodDoorSpawner), new Vector2(268.0f, 810.0f));

            AddSpawner("ROLLERCOASTER", typeof(RollerCoasterSpawner), new Vector2(0, 0));
            AddSpawner("BUMPERCARS", typeof(BumperCarsSpawner), new Vector2(0, 0));

            SetupWave01();
            SetupWave02();
            SetupWave03();
        }

        private void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            // Twenty-five zombies, all from ROLLERCOASTER: 23 base, one Uzi soldier and one
            // grenade soldier.
            wave.time = 5.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 0);

            wave.AddSpawnDescription(setup, 23, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));
            m_ZombieWaves.Add(wave);
        }

        private void SetupWave02()
        {
            ZombieWave wave = new ZombieWave();
            // Fifty-one zombies: 25 from WINDOW, 20 from ROLLERCOASTER and 6 from DOOR; the last
            // two setups share the third argument 10.
            wave.time = 55.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("WINDOW", 1.0f, 0);

            wave.AddSpawnDescription(setup, 25, typeof(ZombieBase), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 10.0f);

            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 9, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboGatling), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("DOOR", 1.0f, 10.0f);

            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave03()
        {
            ZombieWave wave = new ZombieWave();
            // 124 zombies: 70 from WINDOW, 49 from ROLLERCOASTER with mixed offsets, and 5 from
            // DOOR.
            wave.time = 125.0f;

            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("WINDOW", 1.0f, 0);

            wave.AddSpawnDescription(setup, 70, typeof(ZombieBase), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 10.0f);
            wave.AddSpawnDescription(setup, 26, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 20, typeof(ZombieBase), new Vector2(90, 0));

            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("DOOR", 1.0f, 10.0f);

            wave.AddSpawnDescription(setup, 3, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboGatling), new Vector2(90, 0));
            m_ZombieWaves.Add(wave);
        }
    }
}
