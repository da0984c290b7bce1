/*
 * Sets up the level labelled "Level 3 - 5", a wide level whose building and foreground art is
 * split into two side-by-side textures. After the base setup it fills the inherited layer, weapon,
 * actor and spawner data, then three SetupWave methods each build a ZombieWave and append it to
 * m_ZombieWaves. Every wave draws from the same four spawners, referred to by the names registered
 * with AddSpawner, and adds its zombies as spawn descriptions under one setup per spawner.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;

namespace ZombieP
{
    public class Level022 : Level
    {
        public override void InitLevel()
        {
            // Runs first because the background, on-top and wave lists are appended to below but
            // never created here.
            base.InitLevel();

            m_levelId = "Level 3 - 5"; 

            m_levelCollision = 2;

            // Width 2560 is twice the 1280 offset given to each "_b" texture, so the "_a" and "_b"
            // halves tile the level side by side.
            m_levelSize = new Vector2(2560, 918);

            m_startPosition = new Vector2(1024, 800);

            //Background desc            
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky03", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_a", false, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_b", false, new Vector2(1280, 0)));

            //Foreground levelDesc
            m_ForegroundLayers = new List<LevelLayerDesc>();
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_a", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_b", false, new Vector2(1280, 0)));

            //OnTop LayerDesc
            m_OnTopLayers.Add(new LevelLayerDesc("backgrounds/bg03_fence", false, new Vector2(10, 243)));

            //Reward weapon
            m_RewardWeapon = null;

            //Level Weapons
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());

            //Level Actors
            AddActor(typeof(FerriWheelActor), new Vector2(1088, 812));
            AddActor(typeof(BumperCarsLightsActor), Vector2.Zero);
            AddActor(typeof(PanelLightsActor), Vector2.Zero);

            //Level spawners
            AddSpawner("WINDOW", typeof(WindowSpawner), new Vector2(200, 250));
            AddSpawner("DOOR", typeof(WoodDoorSpawner), new Vector2(268, 810));
            // Placed at Vector2.Zero; its descriptions mostly use -90, but waves 2 and 3 also add
            // +90 ones, so this spawner feeds both x signs.
            AddSpawner("ROLLERCOASTER", typeof(RollerCoasterSpawner), Vector2.Zero);
            AddSpawner("BUMPERCARS", typeof(BumperCarsSpawner), new Vector2(2667, 756));

            //Level waves
            SetupWave01();
            SetupWave02();
            SetupWave03();
        }

        /// <summary>
        /// Wave time 5; queues 34 zombies at WINDOW, 25 at ROLLERCOASTER, 5 at DOOR and one bumper
        /// car, 65 in all.
        /// </summary>
        private void SetupWave01()
        {
            ZombieWave zWave = new ZombieWave();

            zWave.time = 5.0f;

            //Window Spw
            ZombieSpawner.SpawnSetup spwSetup = zWave.AddSpawnSetup("WINDOW", 1.0f, 0);
            zWave.AddSpawnDescription(spwSetup, 25, typeof(ZombieBase), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 6, typeof(ZombieHeavy), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierMine), new Vector2(90, 0));

            //ROLLERCOASTER SPW
            spwSetup = zWave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 10.0f);            
            zWave.AddSpawnDescription(spwSetup, 14, typeof(ZombieBase), new Vector2(-90, 0));
            zWave.AddSpawnDescription(spwSetup, 7, typeof(ZombieHeavy), new Vector2(-90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierUzi), new Vector2(-90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierMine), new Vector2(-90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90, 0));

            //DOOR SPW            
            spwSetup = zWave.AddSpawnSetup("DOOR", 1.0f, 25.0f);
            zWave.AddSpawnDescription(spwSetup, 2, typeof(ZombieWorkerBarricade), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierMine), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));

            //BUMPERCARS SPW            
            spwSetup = zWave.AddSpawnSetup("BUMPERCARS", 1.0f, 25.0f);
            // The bumper car's vector is ZombieBumperCar.ZombieBumperCarSpeed negated, not the
            // fixed 90 the other zombies get.
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieBumperCar), new Vector2(-ZombieBumperCar.ZombieBumperCarSpeed, 0));

            m_ZombieWaves.Add(zWave);
        }

        /// <summary>
        /// Wave time 95; holds 1 + 33 + 34 + 5 = 73 zombies, with the bumper car setup placed first
        /// and given 0 as its third argument.
        /// </summary>
        private void SetupWave02()
        {
            ZombieWave zWave = new ZombieWave();

            zWave.time = 95.0f;

            //BUMPERCARS SPW            
            ZombieSpawner.SpawnSetup spwSetup = zWave.AddSpawnSetup("BUMPERCARS", 1.0f, 0.0f);
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieBumperCar), new Vector2(-ZombieBumperCar.ZombieBumperCarSpeed, 0));

            //Window Spw
            spwSetup = zWave.AddSpawnSetup("WINDOW", 1.0f, 5);
            zWave.AddSpawnDescription(spwSetup, 25, typeof(ZombieBase), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 5, typeof(ZombieHeavy), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));

            //ROLLERCOASTER SPW
            spwSetup = zWave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 15.0f);
            zWave.AddSpawnDescription(spwSetup, 25, typeof(ZombieBase), new Vector2(-90, 0));
            zWave.AddSpawnDescription(spwSetup, 2, typeof(ZombieHeavy), new Vector2(-90, 0));
            // Two more ZombieHeavy with +90 come from the same ROLLERCOASTER setup as the -90
            // ones, so one setup yields both x directions.
            zWave.AddSpawnDescription(spwSetup, 2, typeof(ZombieHeavy), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 2, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierUzi), new Vector2(-90, 0));
            zWave.AddSpawnDescription(spwSetup, 2, typeof(ZombieSoldierMine), new Vector2(-90, 0));

            //DOOR SPW            
            spwSetup = zWave.AddSpawnSetup("DOOR", 1.0f, 25.0f);
            zWave.AddSpawnDescription(spwSetup, 2, typeof(ZombieSoldierMine), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieBase), new Vector2(90, 0));

            m_ZombieWaves.Add(zWave);
        }

        /// <summary>
        /// Wave time 180; the smallest of the three waves at 1 + 20 + 16 + 5 = 42 zombies.
        /// </summary>
        private void SetupWave03()
        {
            ZombieWave zWave = new ZombieWave();

            zWave.time = 180.0f;

            //BUMPERCARS SPW            
            ZombieSpawner.SpawnSetup spwSetup = zWave.AddSpawnSetup("BUMPERCARS", 1.0f, 0.0f);
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieBumperCar), new Vector2(-ZombieBumperCar.ZombieBumperCarSpeed, 0));

            //Window Spw
            spwSetup = zWave.AddSpawnSetup("WINDOW", 1.0f, 5.0f);
            zWave.AddSpawnDescription(spwSetup, 15, typeof(ZombieBase), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 3, typeof(ZombieHeavy), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 2, typeof(ZombieSoldierMine), new Vector2(90, 0));

            //ROLLERCOASTER SPW
            spwSetup = zWave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 15.0f);
            // ZombieBase is split into two descriptions of 7, one per x sign, and ZombieHeavy
            // likewise into two of 1.
            zWave.AddSpawnDescription(spwSetup, 7, typeof(ZombieBase), new Vector2(-90, 0));
            zWave.AddSpawnDescription(spwSetup, 7, typeof(ZombieBase), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieHeavy), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));

            //DOOR SPW            
            spwSetup = zWave.AddSpawnSetup("DOOR", 1.0f, 20.0f);
            zWave.AddSpawnDescription(spwSetup, 2, typeof(ZombieWorkerBarricade), new Vector2(90, 0));
            zWave.AddSpawnDescription(spwSetup, 3, typeof(ZombieBase), new Vector2(90, 0));

            // Appended after waves 1 and 2, so m_ZombieWaves ends up ordered by wave time: 5, 95,
            // 180.
            m_ZombieWaves.Add(zWave);
        }
    }
}
