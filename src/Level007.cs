/*
 * Sets up one playable level by overriding InitLevel. After the base setup runs, it sets the
 * level's name, collision value, size and start position. It then lists three backdrop layers and
 * one foreground layer, fills the weapon list with a pistol and an Uzi, and registers four named
 * spawners. Last it builds three timed zombie waves. Each SetupWave method creates a ZombieWave,
 * sets its time, attaches spawn descriptions to spawner names and appends the wave to
 * m_ZombieWaves, so the waves sit in the list in call order: 5, 40, then 90.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace ZombieP
{
    public class Level007 : Level
    {
        public override void InitLevel() 
        {
            base.InitLevel();

            m_levelId = "Level 1 - 8";
            m_levelCollision = 0;
            m_levelSize = new Vector2(1970.0f, 1110.0f);
            m_startPosition = new Vector2(832.0f, 900.0f);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky01", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building01", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg01", false, Vector2.Zero));

            m_RewardWeapon = null;

            // A new list replaces the weapon list instead of adding to it, so it holds only these
            // two weapons afterwards.
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());
            
           //
            // Level Spawners
            //

            AddSpawner("SPW01", typeof(ElevatorSpawner), new Vector2(700.0f,  520.0f));
            // The setups in the wave methods refer to spawners by these string names through
            // AddSpawnSetup, so renaming a spawner here means renaming it in every wave that uses
            // it.
            AddSpawner("SPW02", typeof(ElevatorSpawner), new Vector2(1210.0f, 520.0f));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450.0f,  744.0f));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1560.0f, 744.0f));
            
            //
            // Level Zombie Waves
            //

            // Wave 01 < 5 s
            SetupWave01();

            //Wave 02 < 40 s
            SetupWave02();

            // Wave 03 < 90 s
            SetupWave03();
        }

        /// <summary>
        /// SPW05 gets two ZombieBase descriptions, each with the number 10, which differ only in
        /// the sign of the vector's x (90 and -90). SPW01 gets one ZombieSoldierGrenades
        /// description with the number 2.
        /// </summary>
        void SetupWave01()
        {
            ZombieWave zw = new ZombieWave();
            zw.time = 5.0f;

            ZombieSpawner.SpawnSetup ss = zw.AddSpawnSetup("SPW05", 1, 0);
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));

            // Reassigning ss moves every later description to the SPW01 setup, so a line moved
            // above this one would attach to SPW05 instead.
            ss = zw.AddSpawnSetup("SPW01", 1, 10);
            zw.AddSpawnDescription(ss, 2, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));
            m_ZombieWaves.Add(zw);
        }

        /// <summary>
        /// Follows wave 1 on the other pair of spawners, SPW06 and SPW02, with the soldier's x set
        /// to -90, and adds one ZombieWorkerBarricade on SPW01.
        /// </summary>
        void SetupWave02()
        {
            ZombieWave zw = new ZombieWave();
            zw.time = 40.0f;

            ZombieSpawner.SpawnSetup ss = zw.AddSpawnSetup("SPW06", 1, 0);
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 10, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));

            ss = zw.AddSpawnSetup("SPW02", 1, 10);
            zw.AddSpawnDescription(ss, 2, typeof(ZombieSoldierGrenades), new Vector2(-90.0f, 0.0f));

            ss = zw.AddSpawnSetup("SPW01", 1, 10);
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));

            m_ZombieWaves.Add(zw);
        }

        /// <summary>
        /// Uses all four spawners. The door spawners get ZombieBase numbers 8 and 9 on SPW06 and 8
        /// and 8 on SPW05, and each elevator gets one single special type.
        /// </summary>
        void SetupWave03()
        {
            ZombieWave zw = new ZombieWave();
            zw.time = 90.0f;

            ZombieSpawner.SpawnSetup ss = zw.AddSpawnSetup("SPW06", 1, 0);
            zw.AddSpawnDescription(ss, 8, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 9, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));

            ss = zw.AddSpawnSetup("SPW05", 1, 0);
            zw.AddSpawnDescription(ss, 8, typeof(ZombieBase), new Vector2(90.0f, 0.0f));
            zw.AddSpawnDescription(ss, 8, typeof(ZombieBase), new Vector2(-90.0f, 0.0f));

            ss = zw.AddSpawnSetup("SPW01", 1, 10);
            zw.AddSpawnDescription(ss, 1, typeof(ZombieWorkerBarricade), new Vector2(90.0f, 0.0f));

            ss = zw.AddSpawnSetup("SPW02", 1, 10);
            zw.AddSpawnDescription(ss, 1, typeof(ZombieSoldierUzi), new Vector2(90.0f, 0.0f));

            m_ZombieWaves.Add(zw);
        }
    }
}
