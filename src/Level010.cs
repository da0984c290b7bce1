/*
 * Builds the level whose id is "Level 2 - 2". InitLevel lets the base class run first, then sets
 * the size, start point, layers and the two weapons offered. It then registers six metal-door
 * spawners and appends four timed zombie waves. Each SetupWave method creates a ZombieWave and
 * binds spawn setups to spawner names passed to AddSpawner, so those names must match exactly.
 * Each method adds one or more spawn descriptions to every setup, then appends the wave to
 * m_ZombieWaves. The waves are appended in ascending time order: 5, 28, 58 and 78.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace ZombieP
{
    //-------------------------------------------------------------------------------
    //
    //  Level 010
    //
    //-------------------------------------------------------------------------------
    public class Level010 : Level
    {

        public override void InitLevel()
        {
            // Called before anything else, so the values assigned below override whatever the base
            // sets.
            base.InitLevel();
            m_levelId = "Level 2 - 2";
            m_levelCollision = 1;
            m_levelSize = new Vector2(2048.0f, 918.0f);
            // The start x of 1024 is the horizontal middle of the 2048-wide level.
            m_startPosition = new Vector2(1024.0f, 800.0f);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky02",   true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02",  true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building02", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg02", false, Vector2.Zero));

            m_RewardWeapon = null;

            // A new list replaces any previous one, so only the pistol and the shotgun end up
            // listed for this level.
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());

            // The spawners form left/right pairs at three heights: 810 (800 plus 10), 540 and 320.
            // Their distances from x = 1024 are close but not identical: 634 and 626, 724 and 718,
            // 574 and 516.
            AddSpawner("SPW01", typeof(MetalDoorSpawner), new Vector2(390.0f, 800.0f + 10.0f));
            AddSpawner("SPW02", typeof(MetalDoorSpawner), new Vector2(1650.0f, 800.0f + 10.0f));
            AddSpawner("SPW03", typeof(MetalDoorSpawner), new Vector2(300.0f, 540.0f));
            AddSpawner("SPW04", typeof(MetalDoorSpawner), new Vector2(1742.0f, 540.0f));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450.0f, 320.0f));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1540.0f, 320.0f));

            SetupWave01();
            SetupWave02();
            SetupWave03();
            SetupWave04();
        }

        void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 5.0f;
            // Throughout this level, spawners left of x = 1024 get a positive X vector (90) and
            // those on the right get a negative one (-90). The sign therefore matches the side the
            // spawner is on, and moving a spawner across the middle means flipping it.
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW01", 1.0f, 2.0f);
            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));
            
            // SPW02 gets 0.0 as its third setup argument, where SPW01 above gets 2.0.
            setup = wave.AddSpawnSetup("SPW02", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90.0f, 0.0f));
            m_ZombieWaves.Add(wave);
        }

        void SetupWave02()
        {
            ZombieWave wave = new ZombieWave();
            // This wave's integer arguments add up to 11+11+6+6+2+2 = 38. All of them are
            // ZombieBase, apart from one ZombieWorkerBarricade on each upper spawner.
            wave.time = 28.0f;
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW03", 1.0f,0.0f);
            wave.AddSpawnDescription(setup,11,typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            setup = wave.AddSpawnSetup("SPW04", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 11, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            setup = wave.AddSpawnSetup("SPW01", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 6, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            setup = wave.AddSpawnSetup("SPW02", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 6, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));

            // The upper pair SPW05/SPW06 get 10.0 as the third argument, while the other setups in
            // this wave use 0.0.
            setup = wave.AddSpawnSetup("SPW05", 1.0f, 10.0f);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));

            setup = wave.AddSpawnSetup("SPW06", 1.0f, 10.0f);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90.0f, 0.0f));

            m_ZombieWaves.Add(wave);
        }

        void SetupWave03()
        {
            ZombieWave wave = new ZombieWave();
            // Only soldier types appear in this wave, and only from the upper pair of spawners.
            wave.time = 58.0f;
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW05", 1.0f,0.0f);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90.0f, 0.0f));

            setup = wave.AddSpawnSetup("SPW06", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90.0f, 0.0f));
            m_ZombieWaves.Add(wave);
        }

        void SetupWave04()
        {
            ZombieWave wave = new ZombieWave();
            // The largest wave: 18 per upper spawner plus 5 per middle spawner, all ZombieBase.
            wave.time = 78.0f;
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW05",1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 18, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            setup = wave.AddSpawnSetup("SPW06", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 18, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            setup = wave.AddSpawnSetup("SPW03",1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            setup = wave.AddSpawnSetup("SPW04", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));
            m_ZombieWaves.Add(wave);
        }
    }
}
