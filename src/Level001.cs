/*
 * Configures a level that opens with the soldier intro screen. It uses two elevator spawners and
 * two metal-door spawners and queues two waves. Only the elevator spawners SPW01 and SPW02 are
 * used by those waves.
 */
using Microsoft.Xna.Framework;


namespace ZombieP
{
	public class Level001 : Level
	{
		public override void InitLevel()
		{
			base.InitLevel();

			m_BeginScreen = typeof(SoldierLevelIntroScreen);

			m_levelId = "Level 1 - 2";
			m_levelCollision = 0;
			m_levelSize = new Vector2(1970+0, 1110+0);
			// Level size is 1970 by 1110; the +0 and -0 terms leave every value unchanged.
			m_startPosition = new Vector2(832-0, 900-0);

			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/sky01", true, Vector2.Zero ) );
			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/city02", true, Vector2.Zero ) );
			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/building01", false, Vector2.Zero ) );

			m_ForegroundLayers.Add( new LevelLayerDesc( "backgrounds/bg01", false, Vector2.Zero ) ); ;

			m_RewardWeapon = null;

			// Weapons are appended to the existing list instead of a new one, so anything
			// base.InitLevel placed in it is kept.
			m_LevelWeapons.Add( new WeaponPistol() );
			m_LevelWeapons.Add( new WeaponUzi() );

			AddSpawner("SPW01", typeof(ElevatorSpawner), new Vector2(700, 520) );
			AddSpawner("SPW02", typeof(ElevatorSpawner), new Vector2(1210, 520) );
			AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 744) );
			AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1560, 744) );

			SetupWave01();
			SetupWave02();
		}

		private void SetupWave01()
		{
			ZombieWave wave = new ZombieWave();
			wave.time = 5;

			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW01", 1.00f, 0 );
			// (20/4)*1 is 5. This entry passes -90 on x, where the SPW02 entries pass 90.
			wave.AddSpawnDescription(setup, (20/4)*1, typeof(ZombieBase), new Vector2(-90, 0 ));

			// SPW02 gets 10 as its third argument, while SPW01 gets 0.
			setup = wave.AddSpawnSetup("SPW02", 1.00f, 10 );
			wave.AddSpawnDescription(setup, (20/4)*1, typeof(ZombieBase), new Vector2(90, 0 ));
			wave.AddSpawnDescription(setup, (4/4)*1, typeof(ZombieSoldierUzi), new Vector2(90, 0 ));

			m_ZombieWaves.Add(wave);
		}

		private void SetupWave02()
		{
			ZombieWave wave = new ZombieWave();
			// Second wave time is 30, after the first wave's 5.
			wave.time = 30;

			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW01", 1.00f, 0 );
			wave.AddSpawnDescription(setup, (20/4)*1, typeof(ZombieBase), new Vector2(90, 0 ));

			setup = wave.AddSpawnSetup("SPW02", 1.00f, 10 );
			// (16/4)*1 is 4 base zombies from SPW02 in this wave.
			wave.AddSpawnDescription(setup, (16/4)*1, typeof(ZombieBase), new Vector2(90, 0 ));
			m_ZombieWaves.Add(wave);
		}
	}
}
