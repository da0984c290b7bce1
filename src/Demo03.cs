/*
 * Configures a level: after the base setup it sets the intro screen, id, collision index, size,
 * start point, backdrop layers, reward weapon and available weapons. It then registers four named
 * spawners and builds two zombie waves. Each wave refers to spawners only by the string ids given
 * to AddSpawner, so the two must match.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class Demo03 : Level
	{
		public override void InitLevel()
		{
			// Runs first, so every field assigned below overrides whatever the base setup left
			// there.
			base.InitLevel ();
			
			m_BeginScreen = typeof(WorkerLevelIntroScreen);
			
			m_levelId = "Demo 1 - 3";
			
			m_levelCollision = 0;
			
			m_levelSize = new Vector2(1970.0f, 1110.0f);
			
			m_startPosition = new Vector2(832, 900);
			
			m_BackgroundLayers.Add ( new LevelLayerDesc( "backgrounds/sky01", true, Vector2.Zero ) );
			m_BackgroundLayers.Add ( new LevelLayerDesc( "backgrounds/city02", true, Vector2.Zero ) );
			m_BackgroundLayers.Add ( new LevelLayerDesc( "backgrounds/building01", false, Vector2.Zero ) );
			m_ForegroundLayers.Add ( new LevelLayerDesc( "backgrounds/bg01", false, Vector2.Zero ) );
			
			m_RewardWeapon = new WeaponShotgun();
			
			m_LevelWeapons = new List<Weapon>();
			m_LevelWeapons.Add ( new WeaponPistol() );
			m_LevelWeapons.Add ( new WeaponUzi() );
			
			// Spawners left of the level's centre (x 700, 450) get +90 x in their spawn
			// descriptions, and those right of it (1210, 1560) get -90. These ids are the only
			// ones the waves may use.
			AddSpawner ( "SPW01", typeof(ElevatorSpawner), new Vector2 ( 700, 520) );
			AddSpawner ( "SPW02", typeof(ElevatorSpawner), new Vector2 (1210, 520) );
			AddSpawner ( "SPW05", typeof(MetalDoorSpawner), new Vector2 (  450, 744) );
			AddSpawner ( "SPW06", typeof(MetalDoorSpawner), new Vector2 ( 1560,744) );
			
			// Waves are appended in call order, so wave 1 (time 5) precedes wave 2 (time 26) in
			// the list.
			SetupWave01();
			SetupWave02();
		}
		
	
		private void SetupWave01()
		{
			ZombieWave wave = new ZombieWave();
			wave.time = 5.0f;
			// Each setup collects the descriptions added with it until the variable is reassigned
			// to the next spawner's setup.
			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup( "SPW01", 1.5f, 0.0f );
			wave.AddSpawnDescription( setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));
			wave.AddSpawnDescription( setup, 2, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));
			
			// Unlike SPW01's setup, this one passes 10 as its third argument.
			setup = wave.AddSpawnSetup( "SPW06", 1.5f, 10f );
			wave.AddSpawnDescription( setup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90.0f, 0.0f));
			wave.AddSpawnDescription( setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90.0f, 0.0f));
		    
			m_ZombieWaves.Add ( wave );
		}
		
		private void SetupWave02()
		{
			ZombieWave wave = new ZombieWave();
			wave.time = 26.0f;
			// Wave 2 spawns only ZombieBase, drawn from three spawners. SPW06's setup differs from
			// the other two, with 2.0 and 50 instead of 1.0 and 10 or 0.
			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup( "SPW02", 1.0f, 0.0f );
			wave.AddSpawnDescription( setup, 31, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
			
			setup = wave.AddSpawnSetup( "SPW05", 1.0f, 10.0f );
			wave.AddSpawnDescription( setup, 31, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
			
			setup = wave.AddSpawnSetup( "SPW06", 2.0f, 50.0f );
			wave.AddSpawnDescription( setup, 3, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
			
			m_ZombieWaves.Add ( wave );
		}
	}
}
