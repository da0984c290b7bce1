/*
 * Configures a level 2560 wide whose background and foreground are each split into an _a half and
 * a _b half, with a fence layer drawn on top. Three decorative actors and four spawners are added.
 * Three waves are then queued. Each wave ties AddSpawnSetup calls, keyed by spawner name, to
 * AddSpawnDescription entries that pair an integer with a zombie type.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class Demo07 : Level
	{
		public override void InitLevel()
		{
			base.InitLevel();

			m_levelId = "Demo 3 - 1";
			m_levelCollision = 2;
			m_levelSize = new Vector2(2560-0, 1280-362);
			m_startPosition = new Vector2(1024-0, 1162-362);

			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/sky03", true, Vector2.Zero ) );
			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/building03_a", false, Vector2.Zero ) );
			// The _b half is placed at x = 1280, half of the 2560 level width, so the halves do
			// not overlap.
			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/building03_b", false, new Vector2(1280-0, 0) ) );

			// The foreground list is replaced here, dropping any layers base.InitLevel put in it.
			// The background and on-top lists are appended to instead.
			m_ForegroundLayers = new List<LevelLayerDesc>();
			m_ForegroundLayers.Add( new LevelLayerDesc( "backgrounds/bg03_a", false, Vector2.Zero ) );
			m_ForegroundLayers.Add( new LevelLayerDesc( "backgrounds/bg03_b", false, new Vector2(1280-0, 0) ) );
			m_OnTopLayers.Add( new LevelLayerDesc( "backgrounds/bg03_fence", false, new Vector2(10, 243 ) ) );

			m_RewardWeapon = null;

			m_LevelWeapons = new List<Weapon>();
			m_LevelWeapons.Add( new WeaponPistol() );
			m_LevelWeapons.Add( new WeaponUzi() );

			AddActor(typeof(FerriWheelActor), new Vector2(1024+64, 812 ));
			AddActor(typeof(BumperCarsLightsActor), Vector2.Zero);
			AddActor(typeof(PanelLightsActor), Vector2.Zero);

			AddSpawner( "WINDOW", typeof(WindowSpawner), new Vector2(120*1+80, 250 ) );
			AddSpawner( "DOOR", typeof(WoodDoorSpawner), new Vector2(268, 1148-338 ) );
			// The roller coaster and bumper car spawners sit at the origin, and no wave below uses
			// them.
			AddSpawner( "ROLLERCOASTER", typeof(RollerCoasterSpawner), new Vector2(0, 0) );
			AddSpawner( "BUMPERCARS", typeof(BumperCarsSpawner), new Vector2(0, 0 ) ); ;

			SetupWave01();
			SetupWave02();
			SetupWave03();
		}

		private void SetupWave01()
		{
			ZombieWave wave = new ZombieWave();
			wave.time = 5;

			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("WINDOW", 0.75f, 0 );
			// (16/4)*12+2 evaluates to 4*12+2 = 50 in integer arithmetic.
			wave.AddSpawnDescription(setup, (16/4)*12+2, typeof(ZombieBase), new Vector2(90, 0 ));

			// This DOOR setup passes 1.00f and 10 where the WINDOW setup above passes 0.75f and 0.
			setup = wave.AddSpawnSetup("DOOR", 1.00f, 10 );
			wave.AddSpawnDescription(setup, (2/2)*9, typeof(ZombieBase), new Vector2(90, 0 ));
			wave.AddSpawnDescription(setup, (2/2)*1, typeof(ZombieSoldierShotgun), new Vector2(90, 0 ));

			m_ZombieWaves.Add(wave);
		}

		private void SetupWave02()
		{
			ZombieWave wave = new ZombieWave();
			// Wave times run 5, 50 and 115 across the three waves.
			wave.time = 50;

			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("DOOR", 1.00f, 0 );
			wave.AddSpawnDescription(setup, (2/2)*2, typeof(ZombieBase), new Vector2(90, 0 ));
			wave.AddSpawnDescription(setup, (1/1)*1, typeof(ZombieRamboGatling), new Vector2(90, 0 ));
			wave.AddSpawnDescription(setup, (2/2)*1, typeof(ZombieSoldierShotgun), new Vector2(90, 0 ));
			wave.AddSpawnDescription(setup, (2/2)*1, typeof(ZombieWorkerBarricade), new Vector2(90, 0 ));

			setup = wave.AddSpawnSetup("WINDOW", 0.75f, 15 );
			// (16/4)*13+3 evaluates to 4*13+3 = 55.
			wave.AddSpawnDescription(setup, (16/4)*13+3, typeof(ZombieBase), new Vector2(90, 0 ));

			m_ZombieWaves.Add(wave);
		}

		private void SetupWave03()
		{
			ZombieWave wave = new ZombieWave();
			// 50+65 gives 115.
			wave.time = 50+65;

			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("DOOR", 1.00f, 0 );
			wave.AddSpawnDescription(setup, (2/2)*9, typeof(ZombieBase), new Vector2(90, 0 ));
			// (2/2)*5 is 5 ZombieHeavy entries on the DOOR setup, next to 9 base zombies and 1
			// gatling zombie.
			wave.AddSpawnDescription(setup, (2/2)*5, typeof(ZombieHeavy), new Vector2(90, 0 ));
			wave.AddSpawnDescription(setup, (2/2)*1, typeof(ZombieRamboGatling), new Vector2(90, 0 ));

			setup = wave.AddSpawnSetup("WINDOW", 0.75f, 0 );
			// (20/4)*1 evaluates to 5.
			wave.AddSpawnDescription(setup, (20/4)*1, typeof(ZombieBase), new Vector2(90, 0 ));

			m_ZombieWaves.Add(wave);
		}
	}
}
