/*
 * Sets up one level: its id, collision value, size, start point, image layers, two weapons, three
 * scenery actors, four named spawners and five zombie waves. Each wave groups spawn setups by
 * spawner name, and each setup lists how many of each zombie type to spawn and the velocity each
 * starts with. The names passed to AddSpawnSetup have to match the names given to AddSpawner.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace ZombieP
{
    public class Level025 : Level
    {
        public override void InitLevel()
        {
            // The foreground list is replaced with a new one, while the background and on-top
            // lists are added to directly, so base.InitLevel has to have created those two lists.
            base.InitLevel();

            m_levelId = "Level 3 - 8";

            m_levelCollision = 2;
            // The level is 2560 wide. The building and bg images are each split into two halves,
            // the second placed at X 1280.
            m_levelSize = new Vector2(2560, 918);
            m_startPosition = new Vector2(1024, 800);

            // The sky is stretched over the whole screen and does not scroll; every other layer
            // scrolls with the view.
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky03", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_a", false, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_b", false, new Vector2(1280, 0)));

            m_ForegroundLayers = new List<LevelLayerDesc>();
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_a", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_b", false, new Vector2(1280, 0)));
            m_OnTopLayers.Add(new LevelLayerDesc("backgrounds/bg03_fence", false, new Vector2(10, 243)));

            m_RewardWeapon = null;
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());

            AddActor(typeof(FerriWheelActor), new Vector2(1088, 812));
            AddActor(typeof(BumperCarsLightsActor), Vector2.Zero);
            AddActor(typeof(PanelLightsActor), Vector2.Zero);

            //Spawners
            AddSpawner("WINDOW", typeof(WindowSpawner), new Vector2(200, 250));
            AddSpawner("DOOR", typeof(WoodDoorSpawner), new Vector2(268, 810));
            AddSpawner("ROLLERCOASTER", typeof(RollerCoasterSpawner), new Vector2(0, 0));
            // This spawner sits at X 2667, beyond the 2560 level width. Wave 4 gives its car a
            // negative X velocity, so the car travels left from there.
            AddSpawner("BUMPERCARS", typeof(BumperCarsSpawner), new Vector2(2667, 756));

            SetupWave01();
            SetupWave02();
            SetupWave03();
            SetupWave04();
            SetupWave05();
        }


        /// <summary>
        /// The waves are set at times 5, 25, 65, 105 and 165. In every spawn description, the sign
        /// of the velocity's X decides which way the zombie starts moving.
        /// </summary>
        private void SetupWave01()
        {
            ZombieWave wave01 = new ZombieWave();

            wave01.time = 5;

            // Each AddSpawnDescription attaches to the most recent setup, so reassigning setup
            // starts the group for the next spawner.
            ZombieSpawner.SpawnSetup setup = wave01.AddSpawnSetup("DOOR", 3, 10);
            wave01.AddSpawnDescription(setup, 2, typeof(ZombieSwat), new Vector2(90, 0));

            setup = wave01.AddSpawnSetup("ROLLERCOASTER", 1, 0);
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieSwat), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave01);
        }

        private void SetupWave02()
        {
            ZombieWave wave01 = new ZombieWave();

            wave01.time = 25;

            // Wave 2 spawns 53 zombies in total: 3 from the door, 25 from the roller coaster and
            // 25 from the window.
            ZombieSpawner.SpawnSetup setup = wave01.AddSpawnSetup("DOOR", 3, 10);
            wave01.AddSpawnDescription(setup, 3, typeof(ZombieSwat), new Vector2(90, 0));

            setup = wave01.AddSpawnSetup("ROLLERCOASTER", 1, 0);
            wave01.AddSpawnDescription(setup, 24, typeof(ZombieBase), new Vector2(-90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));

            setup = wave01.AddSpawnSetup("WINDOW", 1, 0);
            wave01.AddSpawnDescription(setup, 25, typeof(ZombieBase), new Vector2(90, 0));

            m_ZombieWaves.Add(wave01);
        }

        private void SetupWave03()
        {
            ZombieWave wave01 = new ZombieWave();

            wave01.time = 65;

            // Wave 3 spawns only seven zombies, one of each special type: three from the door and
            // four from the roller coaster.
            ZombieSpawner.SpawnSetup setup = wave01.AddSpawnSetup("DOOR", 1, 0);
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));

            setup = wave01.AddSpawnSetup("ROLLERCOASTER", 1, 0);
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieSoldierMine), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave01);
        }

        private void SetupWave04()
        {
            ZombieWave wave01 = new ZombieWave();

            wave01.time = 105;

            // Wave 4 is the largest, with 70 zombies: 3 from the door, 31 from the roller coaster,
            // 35 from the window and 1 bumper car.
            ZombieSpawner.SpawnSetup setup = wave01.AddSpawnSetup("DOOR", 1, 0);
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieSwat), new Vector2(90, 0));

            setup = wave01.AddSpawnSetup("ROLLERCOASTER", 1, 0);
            wave01.AddSpawnDescription(setup, 20, typeof(ZombieBase), new Vector2(-90, 0));
            wave01.AddSpawnDescription(setup, 4, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave01.AddSpawnDescription(setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieSoldierMine), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieSwat), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));
            
            setup = wave01.AddSpawnSetup("WINDOW", 1, 0);
            wave01.AddSpawnDescription(setup, 20, typeof(ZombieBase), new Vector2(90, 0));
            wave01.AddSpawnDescription(setup, 15, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave01.AddSpawnSetup("BUMPERCARS", 1, 90);
            wave01.AddSpawnDescription(setup, 1, typeof(ZombieBumperCar), new Vector2(-ZombieBumperCar.ZombieBumperCarSpeed, 0));

            m_ZombieWaves.Add(wave01);
        }

        private void SetupWave05()
        {
            ZombieWave wave01 = new ZombieWave();

            wave01.time = 165;

            // Wave 5 spawns 62 zombies. 22 leave the roller coaster moving left and 5 moving
            // right, and 35 come from the window.
            ZombieSpawner.SpawnSetup setup = wave01.AddSpawnSetup("ROLLERCOASTER", 1, 0);
            wave01.AddSpawnDescription(setup, 22, typeof(ZombieBase), new Vector2(-90, 0));
            wave01.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));

            setup = wave01.AddSpawnSetup("WINDOW", 1, 0);
            wave01.AddSpawnDescription(setup, 35, typeof(ZombieBase), new Vector2(90, 0));

            m_ZombieWaves.Add(wave01);
        }
    }
}
