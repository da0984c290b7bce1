/*
 * Sets up a wider level, 2560 by 918, by overriding InitLevel. After the base setup it sets the
 * level's name, collision value, size and start position, and builds backdrop, foreground and
 * on-top layers. It fills the weapon list with a pistol and a shotgun, places three actors and
 * registers four named spawners. It then builds five waves timed at 5, 60, 100, 155 and 210. Each
 * SetupWave method fills a local ZombieWave through setups keyed by spawner name and appends it to
 * m_ZombieWaves in call order.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace ZombieP
{
    public class Level023 : Level
    {
        public override void InitLevel() 
        {
            base.InitLevel();

            m_levelId = "Level 3 - 6";
            m_levelCollision = 2;
            m_levelSize = new Vector2(2560.0f, 918.0f);
            m_startPosition = new Vector2(1024.0f, 800.0f);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky03", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_a", false, Vector2.Zero));
            // The building backdrop is split into two images: _a at the origin and _b at x=1280,
            // exactly half of the 2560 level width.
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_b", false, new Vector2(1280.0f, 0.0f)));
            
            // The background and on-top lists are added to, but this list is assigned anew, so any
            // foreground layers it already held are dropped before bg03_a and bg03_b go in. These
            // two use the same 1280 split.
            m_ForegroundLayers = new List<LevelLayerDesc>();
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_a", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_b", false, new Vector2(1280.0f, 0.0f)));

            // The fence goes into a third list, m_OnTopLayers, offset by (10, 243) instead of the
            // origin.
            m_OnTopLayers.Add(new LevelLayerDesc("backgrounds/bg03_fence", false, new Vector2(10.0f, 243.0f)));

            m_RewardWeapon = null;

            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());

            //
            // Actors
            //

            AddActor(typeof(FerriWheelActor), new Vector2(1088.0f, 812.0f));
            // Both light actors are placed at Vector2.Zero, while FerriWheelActor gets the
            // explicit position (1088, 812).
            AddActor(typeof(BumperCarsLightsActor), Vector2.Zero);
            AddActor(typeof(PanelLightsActor), Vector2.Zero);

            //
            // Level Zombie Spawners
            //

            AddSpawner("WINDOW", typeof(WindowSpawner), new Vector2( 200.0f, 250.0f));
            // Each name here is the key that the SetupWave methods pass to AddSpawnSetup, so
            // renaming one means changing every wave that uses it.
            AddSpawner("DOOR", typeof(WoodDoorSpawner), new Vector2( 268.0f, 810.0f));
            AddSpawner("ROLLERCOASTER", typeof(RollerCoasterSpawner), new Vector2( 0.0f, 0.0f));
            // BUMPERCARS sits at x=2667, 107 beyond the 2560 level width set above, and
            // ROLLERCOASTER sits at the origin.
            AddSpawner("BUMPERCARS", typeof(BumperCarsSpawner), new Vector2(2667.0f, 756.0f));
            
            //
            // Level Zombie Waves
            //

            // Wave 01 < 5 s
            SetupWave01();

            //Wave 02 < 60 s
            SetupWave02();

            // Wave 03 < 100 s
            SetupWave03();

            // Wave 04 < 155 s
            SetupWave04();

            // Wave 05 < 210 s
            SetupWave05();
        }

        /// <summary>
        /// Uses three spawners. WINDOW and DOOR have 10 as the last setup argument, ROLLERCOASTER
        /// has 0.
        /// </summary>
        void SetupWave01()
        {
            ZombieWave zw = new ZombieWave();
            zw.time = 5.0f;

            ZombieSpawner.SpawnSetup ss = zw.AddSpawnSetup("WINDOW", 1, 10);

            zw.AddSpawnDescription(ss, 20, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 10, typeof(ZombieHeavy), new Vector2( 90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieSoldierMine), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));

            // The ROLLERCOASTER descriptions split most types between vector x values -90 and 90,
            // for example ZombieBase 13 at -90 and 5 at 90, and ZombieHeavy 4 and 4. Their numbers
            // add up to 36.
            ss = zw.AddSpawnSetup("ROLLERCOASTER", 1, 0);
            zw.AddSpawnDescription(ss, 13, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 4, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 4, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 2, typeof(ZombieSoldierMine), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 2, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 3, typeof(ZombieSoldierMine), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierGrenades), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));

            ss = zw.AddSpawnSetup("DOOR", 1, 10);
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 3, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierMine), new Vector2(90.0f, 0.0f));

            m_ZombieWaves.Add(zw);
        }

        /// <summary>
        /// Uses only the DOOR spawner. It adds one ZombieRamboGatling after 10 ZombieBase, 4
        /// ZombieHeavy and 1 ZombieWorkerBarricade, all with vector x 90.
        /// </summary>
        void SetupWave02()
        {
            ZombieWave zw = new ZombieWave();
            zw.time = 60.0f;

            ZombieSpawner.SpawnSetup ss = zw.AddSpawnSetup("DOOR", 1, 0);
           
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
           
            zw.AddSpawnDescription(ss, 4, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));
           
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));

            zw.AddSpawnDescription(ss, 1, typeof(ZombieRamboGatling), new Vector2(90.0f, 0.0f));

            m_ZombieWaves.Add(zw);
        }

        /// <summary>
        /// Both setups take 10 as the last argument. ROLLERCOASTER splits each type evenly between
        /// x 90 and -90: 5 and 5, 2 and 2, 1 and 1.
        /// </summary>
        void SetupWave03()
        {
            ZombieWave zw = new ZombieWave();
            zw.time = 100.0f;

            ZombieSpawner.SpawnSetup ss = zw.AddSpawnSetup("WINDOW", 1, 10);
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 2, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));

            ss = zw.AddSpawnSetup("ROLLERCOASTER", 1, 10);
            zw.AddSpawnDescription(ss, 5, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 2, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 2, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierGrenades), new Vector2(-90.0f, 0.0f));

            m_ZombieWaves.Add(zw);
        }

        /// <summary>
        /// WINDOW's setup takes 0 here instead of the 10 it has in waves 1 and 3, and it includes 3
        /// ZombieWorkerBarricade.
        /// </summary>
        void SetupWave04()
        {
            ZombieWave zw = new ZombieWave();
            zw.time = 155.0f;

            ZombieSpawner.SpawnSetup ss = zw.AddSpawnSetup("WINDOW", 1, 0);
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 3, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 3, typeof(ZombieSoldierMine), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 3, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));


            ss = zw.AddSpawnSetup("ROLLERCOASTER", 1, 10);
            zw.AddSpawnDescription(ss, 5, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 2, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 2, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierMine), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierMine), new Vector2(-90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(-90.0f, 0.0f));

            m_ZombieWaves.Add(zw);
        }

        /// <summary>
        /// The only wave that uses BUMPERCARS, whose setup alone takes 5 as its last argument.
        /// </summary>
        void SetupWave05()
        {
            ZombieWave zw = new ZombieWave();
            zw.time = 210.0f;

            ZombieSpawner.SpawnSetup ss = zw.AddSpawnSetup("BUMPERCARS", 1, 5);
            // The x here is the ZombieBumperCar.ZombieBumperCarSpeed constant negated, not a fixed
            // -90, so changing that constant changes this value too.
            zw.AddSpawnDescription(ss, 1, typeof(ZombieBumperCar), new Vector2(-ZombieBumperCar.ZombieBumperCarSpeed, 0.0f));

            ss = zw.AddSpawnSetup("DOOR", 1, 0);
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));
            // ZombieRamboRocketLauncher appears only in this wave, just as ZombieRamboGatling
            // appears only in wave 2.
            zw.AddSpawnDescription(ss, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90.0f, 0.0f));


            ss = zw.AddSpawnSetup("ROLLERCOASTER", 1, 10);
            zw.AddSpawnDescription(ss, 5, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 5, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));

            ss = zw.AddSpawnSetup("WINDOW", 1, 10);
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(90.0f, 0.0f));

            m_ZombieWaves.Add(zw);     
        }
    }
}
