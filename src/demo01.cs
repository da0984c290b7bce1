/*
 * Describes the first demo level. InitLevel fills the fields inherited from Level with the id,
 * collision index, size, player start, layers, weapons, spawners and zombie waves. Each wave names
 * spawners by the strings registered with AddSpawner, so those names must match.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Demo01 : Level
    {
        public override void InitLevel()
        {
            // Called first so that the values set afterwards are the ones that remain.
            base.InitLevel();

            m_BeginScreen = typeof(DemoFirstLevel);

            m_levelId = "Demo 1 - 1";
            m_levelCollision = 0;
            m_levelSize = new Vector2(1970.0f, 1110.0f);
            m_startPosition = new Vector2(832.0f, 900.0f);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky01", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building01", false, Vector2.Zero));

            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg01", false, Vector2.Zero));

            m_RewardWeapon = new WeaponGrenade();
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());

            // Two elevator spawners higher up and two metal-door spawners lower down, each pair
            // with one spawner left and one right of the start x of 832.
            AddSpawner("SPW01", typeof (ElevatorSpawner), new Vector2(700.0f, 520.0f));
            AddSpawner("SPW02", typeof (ElevatorSpawner), new Vector2(1210.0f, 520.0f));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450.0f, 744.0f));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1560.0f, 744.0f));

            SetupWave01();
            SetupWave02();
        }

        private void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            // Waves are added in order with increasing time values, 5 here and 40 for the second
            // wave.
            wave.time = 5.0f;
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW01", 1.0f, 0);

            // Seven base zombies from SPW01, then one Uzi soldier plus seven base zombies from
            // SPW02, fifteen in this wave.
            wave.AddSpawnDescription(setup, 7, typeof(ZombieBase), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW02", 1.0f, 15.0f);

            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 7, typeof(ZombieBase), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }

        private void SetupWave02()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 40.0f; 
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW01", 1.0f, 0);

            // Nine from SPW01 and six from SPW02, fifteen in all, each setup split between -90 and
            // +90 x offsets.
            wave.AddSpawnDescription(setup, 4, typeof(ZombieBase), new Vector2(-90, 0));
            wave.AddSpawnDescription(setup, 5, typeof(ZombieBase), new Vector2(90, 0));

            setup = wave.AddSpawnSetup("SPW02", 1.0f, 20.0f);

            wave.AddSpawnDescription(setup, 3, typeof(ZombieBase), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 3, typeof(ZombieBase), new Vector2(-90, 0));
            m_ZombieWaves.Add(wave);
        }
    }
}
