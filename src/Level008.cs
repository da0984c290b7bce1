/*
 * Sets up one level by filling fields inherited from Level: size, start position, layered
 * backgrounds, the weapons on offer, a reward weapon, five named spawners and a single zombie
 * wave. InitLevel calls base.InitLevel first and SetupWave01 last, so the spawner names the wave
 * refers to are registered before the wave is built.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace ZombieP
{
    public class Level008 : Level
    {
        public override void InitLevel()
        {
            // Must run first: the background and foreground lists below are added to, not created,
            // here, so they have to exist already.
            base.InitLevel();

            m_EndZoneLevel = 1;
            m_levelId = "Level 1 - 9";
            m_levelCollision = 0;

            m_levelSize = new Vector2(1970, 1110);
            m_startPosition = new Vector2(832, 900);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky01", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building01", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg01", false, Vector2.Zero));

            m_RewardWeapon = new WeaponShotgun();

            m_LevelWeapons = new List<Weapon>();

            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponUzi());

            // These names are keys; SetupWave01 refers to SPW06, SPW05, SPW02 and HOLE by the same
            // text.
            AddSpawner("SPW01", typeof(ElevatorSpawner), new Vector2(700, 520));
            AddSpawner("SPW02", typeof(ElevatorSpawner), new Vector2(1210, 520));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 744));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1560, 744));
            AddSpawner("HOLE", typeof(WormSpawner), new Vector2(1410, 520));

            SetupWave01();
        }

        void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 5.0f;

            // Only the HOLE setup passes 0.0 as its second argument, and the third argument rises
            // 0, 30, 60, 90 across the four setups.
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("HOLE", 0.0f, 0);
            wave.AddSpawnDescription(setup, 1, typeof(WormHead), new Vector2(-25, 0));

            setup = wave.AddSpawnSetup("SPW06", 1.0f, 30);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW05", 1.0f, 60);
            wave.AddSpawnDescription(setup, 2, typeof(ZombieSoldierGrenades), new Vector2(90, 0));

            // This setup takes two descriptions, so one spawner can release more than one zombie
            // type.
            setup = wave.AddSpawnSetup("SPW02", 1.0f, 90);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));

            m_ZombieWaves.Add(wave);
        }
    }
}
