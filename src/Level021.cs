/*
 * Sets up a level two art pieces wide: after base initialisation it sets the id, collision index,
 * size and start point, fills three layer lists, and sets a reward weapon and the weapon set. It
 * then places three decorative actors and four named spawners and adds four waves. Each
 * SetupWaveNN builds one ZombieWave whose spawn setups name spawners by the keys registered in
 * InitLevel, list how many of each character type to release with which offset, and append the
 * wave to m_ZombieWaves. Wave times rise from 5 to 160 in call order.
 */
namespace ZombieP {
    public class Level021 : Level {
        public override void InitLevel() {
            base.InitLevel();
            m_levelId = "Level 3 - 4";
            m_levelCollision = 2;
            // The width of 2560 is twice the 1280 x offset used by the second halves of the
            // building and foreground art below.
            m_levelSize = new Microsoft.Xna.Framework.Vector2(2560, 918);
            m_startPosition = new Microsoft.Xna.Framework.Vector2(1024, 800);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky03", true, Microsoft.Xna.Framework.Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_a", false, Microsoft.Xna.Framework.Vector2.Zero));
            // The _a and _b pieces sit side by side: _a at x 0, and _b at x 1280, which is half
            // the level width.
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_b", false, new Microsoft.Xna.Framework.Vector2(1280, 0)));

            // Unlike the background list, the foreground list is replaced with a new one. Anything
            // it already held is dropped, and only the two halves added next remain.
            m_ForegroundLayers = new System.Collections.Generic.List<LevelLayerDesc>();
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_a", false, Microsoft.Xna.Framework.Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_b", false, new Microsoft.Xna.Framework.Vector2(1280, 0)));
            // The fence goes into a third layer list at a fixed offset of (10, 243), rather than
            // at the origin like the other layers.
            m_OnTopLayers.Add(new LevelLayerDesc("backgrounds/bg03_fence", false, new Microsoft.Xna.Framework.Vector2(10, 243)));

            // Unlike Level005, this level sets a mine as its reward. The playable weapons are
            // again only the pistol and the Uzi.
            m_RewardWeapon = new WeaponMine();
            m_LevelWeapons = new System.Collections.Generic.List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());

            // Actors are registered by type and position. Both light actors sit at the origin, as
            // do the roller coaster and bumper car spawners below.
            AddActor(typeof(FerriWheelActor), new Microsoft.Xna.Framework.Vector2(1088, 812));
            AddActor(typeof(BumperCarsLightsActor), new Microsoft.Xna.Framework.Vector2(0, 0));


            //marquesina luces
            AddActor(typeof(PanelLightsActor), new Microsoft.Xna.Framework.Vector2(0, 0));

            // The waves refer to WINDOW, DOOR and ROLLERCOASTER by these keys, so a renamed key
            // must also be renamed in every AddSpawnSetup call.
            AddSpawner("WINDOW", typeof(WindowSpawner), new Microsoft.Xna.Framework.Vector2(200, 250));
            AddSpawner("DOOR", typeof(WoodDoorSpawner), new Microsoft.Xna.Framework.Vector2(268, 810));
            AddSpawner("ROLLERCOASTER", typeof(RollerCoasterSpawner), new Microsoft.Xna.Framework.Vector2(0, 0));
            AddSpawner("BUMPERCARS", typeof(BumperCarsSpawner), new Microsoft.Xna.Framework.Vector2(0, 0));

            SetupWave01();
            SetupWave02();
            SetupWave03();
            SetupWave04();
        }

        /// <summary>
        /// Wave one runs three setups together: three humans from the roller coaster, ten zombies
        /// (4 + 2 + 1 + 3) from the door and 35 (30 + 2 + 1 + 2) from the window. Their last
        /// AddSpawnSetup arguments are 0, 15 and 38.
        /// </summary>
        void SetupWave01() {
            ZombieWave wave = new ZombieWave();
            wave.time = 5;

            ZombieSpawner.SpawnSetup spawnSetup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 0);
            // Each of the three human types is spawned once, all at the -90 offset.
            wave.AddSpawnDescription(spawnSetup, 1, typeof(HumanMan), new Microsoft.Xna.Framework.Vector2(-90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(HumanBrun), new Microsoft.Xna.Framework.Vector2(-90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(HumanBlonde), new Microsoft.Xna.Framework.Vector2(-90, 0));

            spawnSetup = wave.AddSpawnSetup("DOOR", 1.0f, 15);
            wave.AddSpawnDescription(spawnSetup, 4, typeof(ZombieBase), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 2, typeof(ZombieWorkerBarricade), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieSoldierUzi), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 3, typeof(ZombieSoldierGrenades), new Microsoft.Xna.Framework.Vector2(90, 0));

            spawnSetup = wave.AddSpawnSetup("WINDOW", 1.0f, 38);
            wave.AddSpawnDescription(spawnSetup, 30, typeof(ZombieBase), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 2, typeof(ZombieRamboGatling), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieSoldierGrenades), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 2, typeof(ZombieWorkerBarricade), new Microsoft.Xna.Framework.Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        /// <summary>
        /// Wave two is a single window setup of six characters: four heavy zombies and two
        /// barricade workers. It passes 7 as its last setup argument.
        /// </summary>
        void SetupWave02() {
            ZombieWave wave = new ZombieWave();
            wave.time = 85;

            ZombieSpawner.SpawnSetup spawnSetup = wave.AddSpawnSetup("WINDOW", 1.0f, 7);
            wave.AddSpawnDescription(spawnSetup, 4, typeof(ZombieHeavy), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 2, typeof(ZombieWorkerBarricade), new Microsoft.Xna.Framework.Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        /// <summary>
        /// Wave three pairs a door setup of five (2 + 1 + 1 + 1) with a roller coaster setup of
        /// sixteen (5 + 5 + 2 + 1 + 1 + 2). Only the roller coaster's base zombies use both
        /// offsets, five each.
        /// </summary>
        void SetupWave03() {
            ZombieWave wave = new ZombieWave();
            wave.time = 110;

            ZombieSpawner.SpawnSetup spawnSetup = wave.AddSpawnSetup("DOOR", 1.0f, 0);
            wave.AddSpawnDescription(spawnSetup, 2, typeof(ZombieBase), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieSoldierUzi), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieRamboGatling), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieWorkerBarricade), new Microsoft.Xna.Framework.Vector2(90, 0));

            spawnSetup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 15);
            wave.AddSpawnDescription(spawnSetup, 5, typeof(ZombieBase), new Microsoft.Xna.Framework.Vector2(-90, 0));
            wave.AddSpawnDescription(spawnSetup, 5, typeof(ZombieBase), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 2, typeof(ZombieHeavy), new Microsoft.Xna.Framework.Vector2(-90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieSoldierGrenades), new Microsoft.Xna.Framework.Vector2(-90, 0));
            wave.AddSpawnDescription(spawnSetup, 1, typeof(ZombieRamboGatling), new Microsoft.Xna.Framework.Vector2(-90, 0));
            wave.AddSpawnDescription(spawnSetup, 2, typeof(ZombieWorkerBarricade), new Microsoft.Xna.Framework.Vector2(-90, 0));

            m_ZombieWaves.Add(wave);
        }

        /// <summary>
        /// The last wave sends 48 characters from the roller coaster alone: 15 + 13 base zombies
        /// and 10 + 10 heavies. That splits into 25 at -90 and 23 at +90.
        /// </summary>
        void SetupWave04() {
            ZombieWave wave = new ZombieWave();
            wave.time = 160;

            ZombieSpawner.SpawnSetup spawnSetup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 0);
            wave.AddSpawnDescription(spawnSetup, 15, typeof(ZombieBase), new Microsoft.Xna.Framework.Vector2(-90, 0));
            wave.AddSpawnDescription(spawnSetup, 13, typeof(ZombieBase), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 10 , typeof(ZombieHeavy), new Microsoft.Xna.Framework.Vector2(90, 0));
            wave.AddSpawnDescription(spawnSetup, 10, typeof(ZombieHeavy), new Microsoft.Xna.Framework.Vector2(-90, 0));
            
            m_ZombieWaves.Add(wave);
        }
    }
}
