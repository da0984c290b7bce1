/*
 * Configures a level that opens with the grenade intro screen and queues three waves from the two
 * elevator spawners. ZombieSoldierGrenades, the ZombieSoldier subclass carrying a grenade weapon
 * reward with 2 ammo, appears once in the first wave and once in the third. The metal-door
 * spawners are placed but not used by any wave.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class Level003 : Level
	{
		public override void InitLevel()
		{
			base.InitLevel();

			// The begin screen is stored as a Type, not an instance.
			m_BeginScreen = typeof(GrenadeIntroScreen);

			m_levelId = "Level 1 - 4";
			m_levelCollision = 0;
			m_levelSize = new Vector2(1970+0, 1110+0);
			// Size and start point are the same values as the other level-1 configurations: 1970
			// by 1110, starting at (832, 900).
			m_startPosition = new Vector2(832-0, 900-0);

			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/sky01", true, Vector2.Zero ) );
			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/city02", true, Vector2.Zero ) );
			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/building01", false, Vector2.Zero ) );

			m_ForegroundLayers.Add( new LevelLayerDesc( "backgrounds/bg01", false, Vector2.Zero ) ); ;

			m_RewardWeapon = null;

			m_LevelWeapons = new List<Weapon>();
			m_LevelWeapons.Add( new WeaponPistol() );
			m_LevelWeapons.Add( new WeaponUzi() );

			AddSpawner("SPW01", typeof(ElevatorSpawner), new Vector2(700, 520) );
			AddSpawner("SPW02", typeof(ElevatorSpawner), new Vector2(1210, 520) );
			AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 744) );
			AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1560, 744) );

			SetupWave01();
			SetupWave02();
			SetupWave03();
		}

		private void SetupWave01()
		{
			ZombieWave wave = new ZombieWave();
			wave.time = 5;

			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW01", 1.00f, 0 );
			wave.AddSpawnDescription(setup, (16/4)*1, typeof(ZombieBase), new Vector2(-90, 0 ));
			// (4/4)*1 is 1 grenade soldier, added to SPW01 after its 4 base zombies.
			wave.AddSpawnDescription(setup, (4/4)*1, typeof(ZombieSoldierGrenades), new Vector2(90, 0 ));
			// SPW02 gets 5 as its third argument in this wave.
			setup = wave.AddSpawnSetup("SPW02", 1.00f, 5 );
			wave.AddSpawnDescription(setup, (20/4)*1, typeof(ZombieBase), new Vector2(90, 0 ));

			m_ZombieWaves.Add(wave);
		}

		private void SetupWave02()
		{
			ZombieWave wave = new ZombieWave();
			wave.time = 25;

			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW01", 1.00f, 0 );
			// (4/4)*1 is 1 Uzi soldier, listed first on SPW01, ahead of 5 + 4 base zombies.
			wave.AddSpawnDescription(setup, (4/4)*1, typeof(ZombieSoldierUzi), new Vector2(90, 0 ));
			wave.AddSpawnDescription(setup, (20/4)*1, typeof(ZombieBase), new Vector2(-90, 0 ));
			wave.AddSpawnDescription(setup, (16/4)*1, typeof(ZombieBase), new Vector2(90, 0 ));
			// 5+3 gives 8 as the third argument.
			setup = wave.AddSpawnSetup("SPW02", 1.00f, 5+3 );
			wave.AddSpawnDescription(setup, (20/4)*1, typeof(ZombieBase), new Vector2(90, 0 ));
			wave.AddSpawnDescription(setup, (20/4)*1, typeof(ZombieBase), new Vector2(-90, 0 ));
			m_ZombieWaves.Add(wave);
		}

		private void SetupWave03()
		{
			ZombieWave wave = new ZombieWave();
			// 30+25 gives a wave time of 55, after 5 and 25.
			wave.time = 30+25;

			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW01", 1.00f, 0 );
			// (12/4) is 3 and (8/4) is 2, so SPW01 lists 5 base zombies in this wave.
			wave.AddSpawnDescription(setup, (12/4)*1, typeof(ZombieBase), new Vector2(-90, 0 ));
			wave.AddSpawnDescription(setup, (8/4)*1, typeof(ZombieBase), new Vector2(90, 0 ));

			setup = wave.AddSpawnSetup("SPW02", 1.00f, 0 );
			// Here the grenade soldier uses x = -90, while in the first wave it used 90.
			wave.AddSpawnDescription(setup, (4/4)*1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0 ));
			wave.AddSpawnDescription(setup, (8/4)*1, typeof(ZombieBase), new Vector2(90, 0 ));
			wave.AddSpawnDescription(setup, (8/4)*1, typeof(ZombieBase), new Vector2(-90, 0 ));

			m_ZombieWaves.Add(wave);
		}
	}
}
