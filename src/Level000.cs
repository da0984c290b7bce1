/*
 * Configures the first level when InitLevel runs. After base setup it sets the intro screen type,
 * id, size, start point and layers, the reward and usable weapons, four named spawners, and one
 * zombie wave that uses two of them.
 */
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class Level000 : Level
    {

        public override void InitLevel()
        {
            // Base setup runs first, and the fields below then overwrite it. m_LevelWeapons is
            // appended to rather than replaced, so the list must already exist here.
            base.InitLevel();

            // Add a screen to show the level info

            m_BeginScreen = typeof(FirstLevelIntroScreen);
            m_levelId = "Level 1 - 1";
            m_levelCollision = 0;
            m_levelSize = new Vector2(1970,1110);
            m_startPosition = new Vector2(832, 900);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky01", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building01", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg01", false, Vector2.Zero));


            // Level reward
            m_RewardWeapon = new WeaponUzi();

            m_LevelWeapons.Add(new WeaponPistol());


            // Spawners
            AddSpawner("SPW01", typeof(ElevatorSpawner), new Vector2(700, 520));
            AddSpawner("SPW02", typeof(ElevatorSpawner), new Vector2(1210, 520));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 744));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1560, 744));


            SetupWave01();
        }

        void SetupWave01()
        {
            // Both setups place spawns mirrored at X offsets of -90 and +90. They differ only in
            // the last AddSpawnSetup argument, 0 versus 15.
            ZombieWave wave = new ZombieWave();
            wave.time = 5.0f;
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("SPW01", 1.0f, 0);
            wave.AddSpawnDescription(setup, 3, typeof(ZombieBase), new Vector2(-90, 0));

            setup = wave.AddSpawnSetup("SPW02", 1.0f, 15.0f);
            wave.AddSpawnDescription(setup, 3, typeof(ZombieBase), new Vector2(90, 0));
            m_ZombieWaves.Add(wave);
        }
    }
}
