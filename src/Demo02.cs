/*
 * Fills in the inherited Level settings for one stage: intro screen type, identifier, collision
 * index, size, start position, scenery layers, reward and available weapons, four named spawners
 * and two zombie waves. Each wave's AddSpawnSetup refers to a spawner by the same string given to
 * AddSpawner, so renaming only one side breaks the link. Waves are appended to m_ZombieWaves in
 * the order the setup methods run.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Demo02 : Level
    {
        public override void InitLevel()
        {
            // Runs first so the assignments below override whatever the base setup put in these
            // fields.
            base.InitLevel();

            m_BeginScreen = typeof(GrenadeIntroScreen);
            m_levelId = "Demo 1 - 2";
            m_levelCollision = 0;
            m_levelSize = new Vector2(1970.0f, 1110.0f);

            m_startPosition = new Vector2(832.0f, 900.0f);

            //
            // FONDO Y FOREGROUND
            //
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky01", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building01", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg01", false, Vector2.Zero));


            m_RewardWeapon = new WeaponBarricade();

            //
            // LEVEL WEAPONS
            //
            m_LevelWeapons = new List<Weapon>();
            // The list is created fresh just above, so any list left by the base class is
            // discarded and only these two weapons are offered.
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());

            //
            // PORTAS / ELEVADORES
            //
            AddSpawner("SPW01", typeof(ElevatorSpawner), new Vector2(700.0f, 520.0f));
            AddSpawner("SPW02", typeof(ElevatorSpawner), new Vector2(1210.0f, 520.0f));

            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450.0f, 744.0f));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1560.0f, 744.0f));


            SetupWave01();
            SetupWave02();
        }

        private void SetupWave01()
        {
            // Summing the count arguments gives 1 + 5 + 6 = 12 entries from SPW01 and 1 + 6 + 6 =
            // 13 from SPW02; the paired descriptions differ only in the sign of the vector's X.
            ZombieWave wave = new ZombieWave();
            wave.time = 5.0f;

            ZombieSpawner.SpawnSetup setup1 = wave.AddSpawnSetup("SPW01", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup1, 1, typeof(ZombieSoldierGrenades), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup1, 5, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup1, 6, typeof(ZombieBase), new Vector2(90.0f, 0.0f));

            // Same second argument as setup1, but 5.0 instead of 0.0 as the third argument.
            ZombieSpawner.SpawnSetup setup2 = wave.AddSpawnSetup("SPW02", 1.0f, 5.0f);
            wave.AddSpawnDescription(setup2, 1, typeof(ZombieSoldierUzi), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup2, 6, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup2, 6, typeof(ZombieBase), new Vector2(90.0f, 0.0f));


            m_ZombieWaves.Add(wave);
        }

        
        private void SetupWave02()
        {
            // Reuses both ElevatorSpawner points with 13 and 12 entries, passing 0.0 as the third
            // setup argument for both.
            ZombieWave wave = new ZombieWave();
            wave.time = 45.0f;

            ZombieSpawner.SpawnSetup setup1 = wave.AddSpawnSetup("SPW01", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup1, 1, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup1, 6, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup1, 6, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));


            ZombieSpawner.SpawnSetup setup2 = wave.AddSpawnSetup("SPW02", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup2, 6, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup2, 6, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));

            m_ZombieWaves.Add(wave);
        }
    }
}
