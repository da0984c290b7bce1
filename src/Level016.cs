/*
 * Configures a level with six metal-door spawners in left/right pairs at three heights. It also
 * sets a start point at the horizontal centre, no reward weapon, and four zombie waves at times 5,
 * 20, 50 and 80. The waves name spawners by the ids registered here. Every setup uses 1.0 and 0.0
 * for its other two arguments, so the waves differ only in spawners, counts and zombie types.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class Level016 : Level
	{
		public override void InitLevel ()
		{
			base.InitLevel ();
			
			m_levelId = "Level 2 - 8";
			
			// Demo03 uses 0 here.
			m_levelCollision = 1;
			
			m_levelSize = new Vector2(2048.0f, 918.0f);
			
			// The x value is exactly half the 2048 level width.
			m_startPosition = new Vector2(1024.0f, 800.0f);
			
			m_BackgroundLayers.Add ( new LevelLayerDesc( "backgrounds/sky02", true, Vector2.Zero ) );
			m_BackgroundLayers.Add ( new LevelLayerDesc( "backgrounds/city02", true, Vector2.Zero ) );
			m_BackgroundLayers.Add ( new LevelLayerDesc( "backgrounds/building02", false, Vector2.Zero ) );
			m_ForegroundLayers.Add ( new LevelLayerDesc( "backgrounds/bg02", false, Vector2.Zero ) );

			// Set to null explicitly, where Demo03 assigns a shotgun.
			m_RewardWeapon = null;
			
			m_LevelWeapons = new List<Weapon>();
			m_LevelWeapons.Add ( new WeaponPistol() );
			m_LevelWeapons.Add ( new WeaponUzi() );
			
			// The pairs sit at y 810, 540 and 320: SPW01/02, SPW03/04 and SPW05/06. Odd-numbered
			// ids are on the left and even on the right.
			AddSpawner ( "SPW01", typeof(MetalDoorSpawner), new Vector2 ( 390, 810) );
			AddSpawner ( "SPW02", typeof(MetalDoorSpawner), new Vector2 (1650, 810) );
			AddSpawner ( "SPW03", typeof(MetalDoorSpawner), new Vector2 ( 300, 540) );
			AddSpawner ( "SPW04", typeof(MetalDoorSpawner), new Vector2 (1742, 540) );
			AddSpawner ( "SPW05", typeof(MetalDoorSpawner), new Vector2 (  450, 320) );
			AddSpawner ( "SPW06", typeof(MetalDoorSpawner), new Vector2 ( 1540,320) );
			
			// Waves are appended in this order, matching their ascending times.
			SetupWave01();
			SetupWave02();
			SetupWave03();
			SetupWave04();
		}
		
		private void SetupWave01()
		{
			ZombieWave wave = new ZombieWave();
			wave.time = 5.0f;
			// Only wave 1 uses the bottom pair SPW01/SPW02, with one ZombieRamboRocketLauncher at
			// each.
			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup( "SPW02", 1.0f, 0.0f );
			// As in every wave here, right-side spawners get -90 x and left-side ones +90.
			wave.AddSpawnDescription( setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(-90.0f, 0.0f));
			
			setup = wave.AddSpawnSetup( "SPW01", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90.0f, 0.0f));
		    
			m_ZombieWaves.Add ( wave );
		}
		
		private void SetupWave02()
		{
			ZombieWave wave = new ZombieWave();
			wave.time = 20.0f;
			// Wave 2 uses only the top pair, and its two sides differ. The right side adds a
			// ZombieSoldierUzi. The left has one fewer ZombieBase but adds a ZombieWorkerBarricade
			// and a ZombieRamboRocketLauncher.
			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup( "SPW06", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
			wave.AddSpawnDescription( setup, 5, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
			wave.AddSpawnDescription( setup, 1, typeof(ZombieSoldierUzi), new Vector2(-90.0f, 0.0f));
			
			setup = wave.AddSpawnSetup( "SPW05", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f) );
			wave.AddSpawnDescription( setup, 4, typeof(ZombieBase), new Vector2(90.0f, 0.0f) );
			wave.AddSpawnDescription( setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));
			wave.AddSpawnDescription( setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90.0f, 0.0f));
		    
			m_ZombieWaves.Add ( wave );
		}
		
		
		private void SetupWave03()
		{
			// Wave 3 adds the middle pair SPW03/SPW04 to the top pair. A ZombieRamboRocketLauncher
			// appears only at SPW06 and SPW03.
			ZombieWave wave = new ZombieWave();
			wave.time = 50.0f;
			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup( "SPW06", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
			wave.AddSpawnDescription( setup, 5, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
			wave.AddSpawnDescription( setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(-90.0f, 0.0f));
			
			setup = wave.AddSpawnSetup( "SPW05", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f) );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieBase), new Vector2(90.0f, 0.0f) );
		    
			setup = wave.AddSpawnSetup( "SPW03", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f) );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieBase), new Vector2(90.0f, 0.0f) );
			wave.AddSpawnDescription( setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90.0f, 0.0f));
			
			setup = wave.AddSpawnSetup( "SPW04", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
			wave.AddSpawnDescription( setup, 5, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
			
			m_ZombieWaves.Add ( wave );
		}
		
		private void SetupWave04()
		{
			// Matches wave 3 except that SPW03 and SPW04 each get 6 ZombieHeavy instead of 5.
			ZombieWave wave = new ZombieWave();
			wave.time = 80.0f;
			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup( "SPW06", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
			wave.AddSpawnDescription( setup, 5, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
			wave.AddSpawnDescription( setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(-90.0f, 0.0f));
			setup = wave.AddSpawnSetup( "SPW05", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f) );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieBase), new Vector2(90.0f, 0.0f) );
			
			setup = wave.AddSpawnSetup( "SPW03", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 6, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f) );
			wave.AddSpawnDescription( setup, 5, typeof(ZombieBase), new Vector2(90.0f, 0.0f) );
			wave.AddSpawnDescription( setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(90.0f, 0.0f));
			
			setup = wave.AddSpawnSetup( "SPW04", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 6, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
			wave.AddSpawnDescription( setup, 5, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
			
			
			m_ZombieWaves.Add ( wave );
		}
	}
}
