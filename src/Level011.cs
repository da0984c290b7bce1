/*
 * Sets up one level: the base setup runs first, then this class fills in the intro screen type,
 * id, size, player start, parallax layers, allowed weapons, six named spawners and three zombie
 * waves. The waves refer to spawners by the same string ids that InitLevel registers with
 * AddSpawner, so the two must be kept in step. Each SetupWaveNN method builds one ZombieWave. It
 * opens spawn setups on chosen spawners and attaches descriptions that give a count and a zombie
 * type. It then appends the wave to m_ZombieWaves, so the waves land in the list in call order.
 */
namespace ZombieP
{
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;

    public class Level011 : Level
    {
        public override void InitLevel()
        {
            // Runs first because m_BackgroundLayers, m_ForegroundLayers and m_ZombieWaves are only
            // added to in this class, never created.
            base.InitLevel();

            m_BeginScreen = typeof(PunkLevelIntroScreen);

            m_levelId = "Level 2 - 3";
            m_levelCollision = 1;

            m_levelSize = new Vector2(2048, 918);

            // An x of 1024 is the horizontal center of the 2048-wide level, and a y of 800 sits
            // near the bottom of the 918-high area, close to the lowest spawner pair.
            m_startPosition = new Vector2(1024, 800);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building02", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg02", false, Vector2.Zero));

            // m_LevelWeapons is replaced with a new list rather than appended to, so the pistol
            // and shotgun are the only weapons listed here, and no reward weapon is set.
            m_RewardWeapon = null;
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());

            // The spawners form pairs at three heights (810, 540, 320), one left and one right of
            // the x = 1024 center; odd ids are on the left except in the top pair, where SPW05 is
            // the left one.
            AddSpawner("SPW01", typeof(MetalDoorSpawner), new Vector2(390, 810));
            AddSpawner("SPW02", typeof(MetalDoorSpawner), new Vector2(1650, 810));
            AddSpawner("SPW03", typeof(MetalDoorSpawner), new Vector2(300, 540));
            AddSpawner("SPW04", typeof(MetalDoorSpawner), new Vector2(1742, 540));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 320));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1540, 320));
            SetupWave01();
            SetupWave02();
            SetupWave03();
        }

        private void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            // Opening wave of ten zombies, five from each of the middle pair SPW03 and SPW04. The
            // x sign of the Vector2 follows the spawner's side: left spawners use +90 and right
            // ones -90, and this holds in every wave.
            wave.time = 5.0f;
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW03", 1, 0);
            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW04", 1, 0);
            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90, 0));



            m_ZombieWaves.Add(wave);
        }

        private void SetupWave02()
        {
            ZombieWave wave = new ZombieWave();
            // 58 zombies over six setups. The third AddSpawnSetup argument rises 0, 15, 30, 45,
            // then 65 for the top pair SPW05 and SPW06, which carry the bulk at 16 each (for
            // example 14 + 1 + 1 on SPW05).
            wave.time = 25.0f;
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW02", 1, 0);

            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW01", 1, 15);

            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW04", 1, 30);

            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW03", 1, 45);

            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW05", 1, 65);

            wave.AddSpawnDescription(setup, 14, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW06", 1, 65);

            wave.AddSpawnDescription(setup, 13, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave03()
        {
            ZombieWave wave = new ZombieWave();
            // 42 zombies: ten from each of SPW05, SPW06, SPW03 and SPW04, plus a single soldier
            // from each bottom spawner SPW01 and SPW02, which share a third argument of 35.
            wave.time = 140.0f;
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW05", 1, 0);

            wave.AddSpawnDescription(setup, 8, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW06", 1, 1);

            wave.AddSpawnDescription(setup, 8, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW03", 1, 40);

            wave.AddSpawnDescription(setup, 8, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW04", 1, 40);

            wave.AddSpawnDescription(setup, 9, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW01", 1, 35);

            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW02", 1, 35);

            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));
            m_ZombieWaves.Add(wave);
        }
    }
}
