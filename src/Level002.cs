/*
 * Configures a level with a grenade as its reward weapon. It uses the same four spawner positions
 * as the other level-1 configurations and queues two waves drawn only from the two elevator
 * spawners. Every description in both waves uses ZombieBase, except one ZombieSoldierUzi on SPW02
 * in the first wave.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class Level002 : Level
	{
		public override void InitLevel()
		{
			base.InitLevel();

			m_levelId = "Level 1 - 3";
			m_levelCollision = 0;
			m_levelSize = new Vector2(1970+0, 1110+0);
			m_startPosition = new Vector2(832-0, 900-0);

			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/sky01", true, Vector2.Zero ) );
			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/city02", true, Vector2.Zero ) );
			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/building01", false, Vector2.Zero ) );

			m_ForegroundLayers.Add( new LevelLayerDesc( "backgrounds/bg01", false, Vector2.Zero ) ); ;

			// This is the only level in these files with a non-null reward weapon.
			m_RewardWeapon = new WeaponGrenade();

			// A fresh list replaces any weapon list left by base.InitLevel, so pistol and Uzi are
			// the only entries.
			m_LevelWeapons = new List<Weapon>();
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
			// (21/3)*1 is 7 base zombies with x = -90.
			wave.AddSpawnDescription(setup, (21/3)*1, typeof(ZombieBase), new Vector2(-90, 0 ));

			// SPW02 starts with 15 as its third argument, while SPW01 starts with 0.
			setup = wave.AddSpawnSetup("SPW02", 1.00f, 15 );
			// A literal 1 is used here instead of a division expression.
			wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0 ));
			wave.AddSpawnDescription(setup, (21/3)*1, typeof(ZombieBase), new Vector2(90, 0 ));

			m_ZombieWaves.Add(wave);
		}

		private void SetupWave02()
		{
			ZombieWave wave = new ZombieWave();
			// 25+10 gives a wave time of 35.
			wave.time = 25+10;

			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW01", 1.00f, 0 );
			wave.AddSpawnDescription(setup, (12/3)*1, typeof(ZombieBase), new Vector2(-90, 0 ));
			// 16/3 truncates to 5 in integer division, so this entry gets 5, not 5.33.
			wave.AddSpawnDescription(setup, (16/3)*1, typeof(ZombieBase), new Vector2(90, 0 ));

			setup = wave.AddSpawnSetup("SPW02", 1.00f, 15 );
			// 9/3 is 3 for each of these two entries, one with x = 90 and one with x = -90.
			wave.AddSpawnDescription(setup, (9/3)*1, typeof(ZombieBase), new Vector2(90, 0 ));
			wave.AddSpawnDescription(setup, (9/3)*1, typeof(ZombieBase), new Vector2(-90, 0 ));
			m_ZombieWaves.Add(wave);
		}
	}
}
