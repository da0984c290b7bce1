/*
 * Configures a demo level: its id, collision set, world size, start point, three background layers
 * and one foreground layer, and a pistol and shotgun. It places six metal-door spawners and one
 * helicopter spawner, then queues a single wave in which only the helicopter spawner is used, for
 * one Helicopter.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
	public class Demo06 : Level
	{
		public override void InitLevel()
		{
			base.InitLevel();

			m_levelId = "Demo 2 - 3";
			m_levelCollision = 1;
			// Both vertical values subtract 362, so the level is 2048 by 918 and the start point
			// is (1024, 800).
			m_levelSize = new Vector2(2048-0, 1280-362);
			m_startPosition = new Vector2(1024-0, 1162-362);

			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/sky02", true, Vector2.Zero ) );
			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/city02", true, Vector2.Zero ) );
			m_BackgroundLayers.Add( new LevelLayerDesc( "backgrounds/building02", false, Vector2.Zero ) );

			m_ForegroundLayers.Add( new LevelLayerDesc( "backgrounds/bg02", false, Vector2.Zero ) ); ;

			m_RewardWeapon = null;

			// A new list replaces any weapon list left by base.InitLevel, so only these two
			// weapons are offered.
			m_LevelWeapons = new List<Weapon>();
			m_LevelWeapons.Add( new WeaponPistol() );
			m_LevelWeapons.Add( new WeaponShotgun() );

			AddSpawner( "SPW01", typeof(MetalDoorSpawner), new Vector2(390, 1148-338 ) );
			AddSpawner( "SPW02", typeof(MetalDoorSpawner), new Vector2(1650, 1148-338 ) );
			AddSpawner( "SPW03", typeof(MetalDoorSpawner), new Vector2(300, 1148-608 ) );
			AddSpawner( "SPW04", typeof(MetalDoorSpawner), new Vector2(1742, 1148-608 ) );
			AddSpawner( "SPW05", typeof(MetalDoorSpawner), new Vector2(450, 1148-828 ) );
			AddSpawner( "SPW06", typeof(MetalDoorSpawner), new Vector2(1540, 1148-828 ) );

			// The helicopter spawner's x of -512 lies left of the level's 0 to 2048 width.
			AddSpawner( "HELICOPTER", typeof(HelicopterSpawner), new Vector2(-512, 1148-828));

			SetupWave01();
		}

		private void SetupWave01()
		{
			ZombieWave wave = new ZombieWave();
			wave.time = 5;

			ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("HELICOPTER", 1.00f, 0 );
			// (5/5)*1 is integer arithmetic and evaluates to 1.
			wave.AddSpawnDescription(setup, (5/5)*1, typeof(Helicopter), new Vector2(10, 0 ));


			m_ZombieWaves.Add(wave);
		}
	}
}
