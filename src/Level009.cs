/*
 * Configures one playable level: after the base setup it fixes the intro screen, id, level size,
 * start point, scenery layers and weapons, registers six named spawners, then builds three zombie
 * waves and appends them to m_ZombieWaves in order. The spawners come in three left/right pairs at
 * heights 810, 540 and 320, roughly mirrored about x = 1024, the middle of the 2048-wide level
 * where the player starts. Waves refer to spawners only through the id strings given to
 * AddSpawner, so a renamed id must change in every AddSpawnSetup call that uses it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Level009 : Level
    {
        public override void InitLevel()
        {
            // Runs first, so every field assigned below replaces any value the base set for it;
            // the Add calls on the layer lists need those lists to exist already, since this
            // method creates only m_LevelWeapons itself.
            base.InitLevel();
            m_BeginScreen = typeof(SecondLevelIntroScreen);
            m_levelId = "Level 2 - 1";
            m_levelCollision = 1;

            m_levelSize = new Vector2(2048, 918);
            m_startPosition = new Vector2(1024, 800);
            
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky02",      true,   Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02",     true,   Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building02",  false,  Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg02",       false,  Vector2.Zero));

            m_RewardWeapon = null;
            // A fresh list replaces any weapon list the base set, so the level offers exactly the
            // pistol and the shotgun.
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());

            AddSpawner("SPW01", typeof(MetalDoorSpawner), new Vector2(390, 810));
            AddSpawner("SPW02", typeof(MetalDoorSpawner), new Vector2(1650, 810));

            AddSpawner("SPW03", typeof(MetalDoorSpawner), new Vector2(300, 540));
            AddSpawner("SPW04", typeof(MetalDoorSpawner), new Vector2(1742, 540));

            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 320));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1540, 320));

            // Waves are appended in call order, so wave 1, 2 and 3 follow each other in
            // m_ZombieWaves, with time values rising 5, 80, 120.
            SetupWave01();
            SetupWave02();
            SetupWave03();
        }

        private void SetupWave01()
        {
            ZombieWave wave1 = new ZombieWave();                
            wave1.time = 5;

            // Every description in these waves gives spawners left of x 1024 the vector (90, 0)
            // and spawners on the right (-90, 0), so its X sign always faces the level centre:
            // SPW05 at x 450 gets +90, SPW06 at x 1540 gets -90.
            ZombieSpawner.SpawnSetup w1r1s1 = wave1.AddSpawnSetup("SPW05", 1, 0);
            wave1.AddSpawnDescription(w1r1s1, 5, typeof(ZombieBase), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup w1r1s2 = wave1.AddSpawnSetup("SPW06", 1, 10);
            wave1.AddSpawnDescription(w1r1s2, 5, typeof(ZombieBase), new Vector2(-90, 0));

            // One setup can carry several descriptions; here ZombieBase and ZombieSoldierShotgun
            // both attach to the SPW03 setup.
            ZombieSpawner.SpawnSetup w1r2s1 = wave1.AddSpawnSetup("SPW03", 1, 20);
            wave1.AddSpawnDescription(w1r2s1, 6, typeof(ZombieBase), new Vector2(90, 0));
            wave1.AddSpawnDescription(w1r2s1, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup w1r2s2 = wave1.AddSpawnSetup("SPW04", 1, 30);
            wave1.AddSpawnDescription(w1r2s2, 6, typeof(ZombieBase), new Vector2(-90, 0));
            wave1.AddSpawnDescription(w1r2s2, 1, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));
            
            ZombieSpawner.SpawnSetup w1r3 = wave1.AddSpawnSetup("SPW01", 1, 45);
            wave1.AddSpawnDescription(w1r3, 10, typeof(ZombieBase), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup w1r4 = wave1.AddSpawnSetup("SPW02", 1, 50);
            wave1.AddSpawnDescription(w1r4, 10, typeof(ZombieBase), new Vector2(-90, 0));
            wave1.AddSpawnDescription(w1r4, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));
            
            m_ZombieWaves.Add(wave1);
        }

        private void SetupWave02()
        {
            ZombieWave wave2 = new ZombieWave();
            wave2.time = 80;

            // The bottom pair SPW01 and SPW02 both get setups with the same arguments, 1 and 0.
            ZombieSpawner.SpawnSetup w2r1a = wave2.AddSpawnSetup("SPW01", 1, 0);
            wave2.AddSpawnDescription(w2r1a, 2, typeof(ZombieBase), new Vector2(90, 0));
            wave2.AddSpawnDescription(w2r1a, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup w2r1b = wave2.AddSpawnSetup("SPW02", 1, 0);
            wave2.AddSpawnDescription(w2r1b, 3, typeof(ZombieBase), new Vector2(-90, 0));

            ZombieSpawner.SpawnSetup w2r2 = wave2.AddSpawnSetup("SPW05", 1, 5);
            wave2.AddSpawnDescription(w2r2, 15, typeof(ZombieBase), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup w2r3 = wave2.AddSpawnSetup("SPW06", 1, 10);
            wave2.AddSpawnDescription(w2r3, 15, typeof(ZombieBase), new Vector2(-90, 0));
            
            m_ZombieWaves.Add(wave2);
        }

        private void SetupWave03()
        {
            ZombieWave wave3 = new ZombieWave();
            wave3.time = 120;

            ZombieSpawner.SpawnSetup w3r1 = wave3.AddSpawnSetup("SPW05", 1, 0);
            wave3.AddSpawnDescription(w3r1, 3, typeof(ZombieBase), new Vector2(90, 0));

            // SPW02 on the bottom right is paired here with SPW05 on the top left rather than with
            // its own partner.
            ZombieSpawner.SpawnSetup w3r2 = wave3.AddSpawnSetup("SPW02", 1, 1);
            wave3.AddSpawnDescription(w3r2, 6, typeof(ZombieBase), new Vector2(-90, 0));
            
            m_ZombieWaves.Add(wave3);
        }
    }
}
