/*
 * Sets up a level 2560 wide that opens with an intro screen. It uses three-part scenery split into
 * two halves, animated actors, four spawners of different kinds and three timed waves. InitLevel
 * runs base.InitLevel first, then sets fields, layers, weapons, actors and spawners, and finally
 * calls the wave builders. The waves draw only on the WINDOW and DOOR spawners, by name.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using ZombieP;

namespace ZombieP {
    public class Level018 : Level {
        public override void InitLevel() {
            base.InitLevel();

            // This stores a Type, not an instance. Only the screen's type is kept here.
            m_BeginScreen = typeof(ThirdLevelIntroScreen);

            m_levelId = "Level 3 - 1";
            m_levelCollision = 2;
            // The width is 2 × 1280, which is why the second half of each split layer below is
            // placed at x = 1280.
            m_levelSize = new Vector2(2560, 918);
            m_startPosition = new Vector2(1024, 800);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky03", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_a", false, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_b", false, new Vector2(1280, 0)));

            // Assigning a new list discards any foreground layers base.InitLevel may have added,
            // unlike the background list, which is appended to.
            m_ForegroundLayers = new List<LevelLayerDesc>();
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_a", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_b", false, new Vector2(1280, 0)));

            m_OnTopLayers.Add(new LevelLayerDesc("backgrounds/bg03_fence", false, new Vector2(10, 243)));

            //Rewards
            m_RewardWeapon = null;

            //Weapons ready
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());

            //Create the actors
            this.AddActor(typeof(FerriWheelActor), new Vector2(1024, 812) + new Vector2(64, 0));
            this.AddActor(typeof(BumperCarsLightsActor), Vector2.Zero);
            this.AddActor(typeof(PanelLightsActor), Vector2.Zero);

            //Spawner points
            this.AddSpawner("WINDOW", typeof(WindowSpawner), new Vector2(200, 250));
            this.AddSpawner("DOOR", typeof(WoodDoorSpawner), new Vector2(268, 810));
            this.AddSpawner("ROLLERCOASTER", typeof(RollerCoasterSpawner), new Vector2(0, 0));
            this.AddSpawner("BUMPERCARS", typeof(BumperCarsSpawner), new Vector2(0, 0));

            SetupWave01();
            SetupWave02();
            SetupWave03();
        }

        /// <summary>
        /// This wave holds 60 zombies: 50 plain ones through the window starting at offset 0, and
        /// 10 through the door from offset 10. The window setup passes .75f as the second argument
        /// where every door setup passes 1.
        /// </summary>
        private void SetupWave01() {
            ZombieWave Wave = new ZombieWave();
            Wave.time = 5; //After Entering

            ZombieSpawner.SpawnSetup WindowSetup = Wave.AddSpawnSetup("WINDOW", .75f, 0);
            Wave.AddSpawnDescription(WindowSetup, 50, typeof(ZombieBase), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup DoorSetup = Wave.AddSpawnSetup("DOOR", 1, 10);
            Wave.AddSpawnDescription(DoorSetup, 9, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(DoorSetup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));

            m_ZombieWaves.Add(Wave);
        }

        /// <summary>
        /// This wave holds 60 zombies again, split the other way. The door opens at 0 with 5
        /// specials mixed in, including a ZombieRamboGatling, and the window follows at 15 with 55
        /// plain zombies.
        /// </summary>
        private void SetupWave02() {
            ZombieWave Wave = new ZombieWave();
            Wave.time = 50; //After Entering

            ZombieSpawner.SpawnSetup DoorSetup = Wave.AddSpawnSetup("DOOR", 1, 0);
            Wave.AddSpawnDescription(DoorSetup, 2, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(DoorSetup, 1, typeof(ZombieRamboGatling), new Vector2(90, 0));
            Wave.AddSpawnDescription(DoorSetup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            Wave.AddSpawnDescription(DoorSetup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup WindowSetup = Wave.AddSpawnSetup("WINDOW", .75f, 15);
            Wave.AddSpawnDescription(WindowSetup, 55, typeof(ZombieBase), new Vector2(90, 0));

            m_ZombieWaves.Add(Wave);
        }

        /// <summary>
        /// The last wave shifts weight to the door: 15 zombies there, including 5 ZombieHeavy and a
        /// second ZombieRamboGatling. The window adds just 5. Both start at offset 0.
        /// </summary>
        private void SetupWave03() {
            ZombieWave Wave = new ZombieWave();
            Wave.time = 115; //After Entering

            ZombieSpawner.SpawnSetup DoorSetup = Wave.AddSpawnSetup("DOOR", 1, 0);
            Wave.AddSpawnDescription(DoorSetup, 9, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(DoorSetup, 5, typeof(ZombieHeavy), new Vector2(90, 0));
            Wave.AddSpawnDescription(DoorSetup, 1, typeof(ZombieRamboGatling), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup WindowSetup = Wave.AddSpawnSetup("WINDOW", .75f, 0);
            Wave.AddSpawnDescription(WindowSetup, 5, typeof(ZombieBase), new Vector2(90, 0));

            m_ZombieWaves.Add(Wave);
        }

    }
}
