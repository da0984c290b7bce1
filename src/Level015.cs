/*
 * Configures a stage with six MetalDoorSpawner points, placed in pairs at three heights, and two
 * waves that refer to them by name. Unlike Demo02, it sets collision index 1, offers a pistol and
 * a shotgun, and explicitly clears the reward weapon. The first wave starts on SPW02 and then
 * feeds the four doors at y 540 and 320 in turn, each with nine ZombieBase and one other type. The
 * second wave sends groups led by ZombieHeavy from SPW05 and SPW06.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Level015 : Level
    {
        public override void InitLevel()
        {
            base.InitLevel();

            m_BeginScreen = typeof(SurvivorsLevelIntroScreen);
            m_levelId = "Level 2 - 7";
            m_levelCollision = 1;
            m_levelSize = new Vector2(2048.0f, 918.0f);

            m_startPosition = new Vector2(1024.0f, 800.0f);

            //
            // FONDO Y FOREGROUND
            //
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building02", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg02", false, Vector2.Zero));


            // Explicitly null, overriding any value from base.InitLevel.
            m_RewardWeapon = null;

            //
            // LEVEL WEAPONS
            //
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());


            //
            // PORTAS / ELEVADORES
            //
            AddSpawner("SPW01", typeof(MetalDoorSpawner), new Vector2(390.0f, 810.0f));
            AddSpawner("SPW02", typeof(MetalDoorSpawner), new Vector2(1650.0f, 810.0f));
            AddSpawner("SPW03", typeof(MetalDoorSpawner), new Vector2(300.0f, 540.0f));
            AddSpawner("SPW04", typeof(MetalDoorSpawner), new Vector2(1742.0f, 540.0f));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450.0f, 320.0f));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1540.0f, 320.0f));


            SetupWave01();
            SetupWave02();
        }

        private void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 5.0f;

            // Across both waves, the vector's X is positive for spawners left of x 1024 and
            // negative for those right of it.
            ZombieSpawner.SpawnSetup setup1 = wave.AddSpawnSetup("SPW02", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup1, 1, typeof(HumanBrun), new Vector2(-55.0f, 0.0f));

            // The third arguments rise 0, 10, 30, 50 and 70 over setups one to five, while the
            // second argument stays 1.0.
            ZombieSpawner.SpawnSetup setup2 = wave.AddSpawnSetup("SPW05", 1.0f, 10.0f);
            wave.AddSpawnDescription(setup2, 9, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup2, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));

            ZombieSpawner.SpawnSetup setup3 = wave.AddSpawnSetup("SPW06", 1.0f, 30.0f);
            wave.AddSpawnDescription(setup3, 9, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup3, 1, typeof(ZombieSoldierUzi), new Vector2(-90.0f, 0.0f));

            ZombieSpawner.SpawnSetup setup4 = wave.AddSpawnSetup("SPW03", 1.0f, 50.0f);
            wave.AddSpawnDescription(setup4, 9, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup4, 1, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));

            ZombieSpawner.SpawnSetup setup5 = wave.AddSpawnSetup("SPW04", 1.0f, 70.0f);
            wave.AddSpawnDescription(setup5, 9, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup5, 1, typeof(ZombieRamboRocketLauncher), new Vector2(-90.0f, 0.0f));


            m_ZombieWaves.Add(wave);
        }

        
        private void SetupWave02()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 105.0f;

            // Each setup lists five entries: 2 ZombieHeavy and 3 ZombieBase from SPW06, and 3 and
            // 2 from SPW05.
            ZombieSpawner.SpawnSetup setup1 = wave.AddSpawnSetup("SPW06", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup1, 2, typeof(ZombieHeavy), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup1, 3, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));


            ZombieSpawner.SpawnSetup setup2 = wave.AddSpawnSetup("SPW05", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup2, 3, typeof(ZombieHeavy), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup2, 2, typeof(ZombieBase), new Vector2(90.0f, 0.0f));

            m_ZombieWaves.Add(wave);
        }
    }
}
