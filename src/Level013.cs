/*
 * Sets up another level on the same map as Level012, with the same scenery and six door spawners,
 * plus a reward weapon and five timed waves. After base.InitLevel it fills the inherited fields,
 * then calls five wave builders in order. Each builder appends one ZombieWave to m_ZombieWaves. A
 * small zombie subclass follows, which carries the same rocket-launcher weapon type that the level
 * names as its reward.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP {
    public class Level013 : Level {
        public override void InitLevel() {
            base.InitLevel();

            // Apart from the ID, the reward weapon and the waves, every value down to the spawners
            // matches Level012.
            m_levelId = "Level 2 - 5";
            m_levelCollision = 1;
            m_levelSize = new Vector2(2048, 918);
            m_startPosition = new Vector2(1024, 800);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building02", false, Vector2.Zero));

            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg02", false, Vector2.Zero));

            // The reward is the same weapon type that ZombieRamboRocketLauncher below assigns to
            // m_weaponReward.
            m_RewardWeapon = new WeaponRocketLauncher();
            // A new list is assigned, so only the pistol and the shotgun are offered here,
            // whatever base.InitLevel set.
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());

            AddSpawner("SPW01", typeof(MetalDoorSpawner), new Vector2(390, 810));
            AddSpawner("SPW02", typeof(MetalDoorSpawner), new Vector2(1650, 810));
            AddSpawner("SPW03", typeof(MetalDoorSpawner), new Vector2(300, 540));
            AddSpawner("SPW04", typeof(MetalDoorSpawner), new Vector2(1742, 540));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 320));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1540, 320));

            // The waves are appended in call order with start times 5, 40, 85, 157 and 185. The
            // list therefore ends up in ascending time order.
            SetupWave01();
            SetupWave02();
            SetupWave03();
            SetupWave04();
            SetupWave05();
        }

        /// <summary>
        /// This wave holds 20 zombies: 5 per spawner across four spawners. The top pair (SPW05/06)
        /// uses offset 0 and the middle pair (SPW03/04) uses offset 15. The bottom doors SPW01/02
        /// get nothing in this wave.
        /// </summary>
        private void SetupWave01() {
            ZombieWave Wave = new ZombieWave();
            Wave.time = 5; //After Entering

            ZombieSpawner.SpawnSetup S05Setup = Wave.AddSpawnSetup("SPW05", 1, 0);
            Wave.AddSpawnDescription(S05Setup, 4, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(S05Setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S06Setup = Wave.AddSpawnSetup("SPW06", 1, 0);
            Wave.AddSpawnDescription(S06Setup, 5, typeof(ZombieBase), new Vector2(-90, 0));

            ZombieSpawner.SpawnSetup S03Setup = Wave.AddSpawnSetup("SPW03", 1, 15);
            Wave.AddSpawnDescription(S03Setup, 3, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S04Setup = Wave.AddSpawnSetup("SPW04", 1, 15);
            Wave.AddSpawnDescription(S04Setup, 4, typeof(ZombieBase), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S04Setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));

            m_ZombieWaves.Add(Wave);
        }

        /// <summary>
        /// This wave holds 30 zombies. The middle doors start at offset 0 with 5 each, including a
        /// ZombieWorkerBarricade on both sides. The top doors follow at offset 10 with 10 plain
        /// ZombieBase each. The setups are declared top pair first, yet the offsets decide which
        /// pair starts first.
        /// </summary>
        private void SetupWave02() {
            ZombieWave Wave = new ZombieWave();
            Wave.time = 40; //After Entering

            ZombieSpawner.SpawnSetup S05Setup = Wave.AddSpawnSetup("SPW05", 1, 10);
            Wave.AddSpawnDescription(S05Setup, 10, typeof(ZombieBase), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S06Setup = Wave.AddSpawnSetup("SPW06", 1, 10);
            Wave.AddSpawnDescription(S06Setup, 10, typeof(ZombieBase), new Vector2(-90, 0));
            
            ZombieSpawner.SpawnSetup S03Setup = Wave.AddSpawnSetup("SPW03", 1, 0);
            Wave.AddSpawnDescription(S03Setup, 3, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            
            ZombieSpawner.SpawnSetup S04Setup = Wave.AddSpawnSetup("SPW04", 1, 0);
            Wave.AddSpawnDescription(S04Setup, 3, typeof(ZombieBase), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S04Setup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S04Setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));

            m_ZombieWaves.Add(Wave);
        }

        /// <summary>
        /// The largest wave holds 56 zombies. The top pair starts at 0 with 13 each (9 + 3 + 1 and
        /// 9 + 2 + 1 + 1). The middle pair starts at 37 with 15 each (13 + 1 + 1 and 12 + 3).
        /// </summary>
        private void SetupWave03() {
            ZombieWave Wave = new ZombieWave();
            Wave.time = 85; //After Entering

            ZombieSpawner.SpawnSetup S05Setup = Wave.AddSpawnSetup("SPW05", 1, 0);
            Wave.AddSpawnDescription(S05Setup, 9, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(S05Setup, 3, typeof(ZombieHeavy), new Vector2(90, 0));
            Wave.AddSpawnDescription(S05Setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S06Setup = Wave.AddSpawnSetup("SPW06", 1, 0);
            Wave.AddSpawnDescription(S06Setup, 9, typeof(ZombieBase), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S06Setup, 2, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S06Setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S06Setup, 1, typeof(ZombieWorkerBarricade), new Vector2(-90, 0));
            
            ZombieSpawner.SpawnSetup S03Setup = Wave.AddSpawnSetup("SPW03", 1, 37);
            Wave.AddSpawnDescription(S03Setup, 13, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            
            ZombieSpawner.SpawnSetup S04Setup = Wave.AddSpawnSetup("SPW04", 1, 37);
            Wave.AddSpawnDescription(S04Setup, 12, typeof(ZombieBase), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S04Setup, 3, typeof(ZombieHeavy), new Vector2(-90, 0));

            m_ZombieWaves.Add(Wave);
        }

        /// <summary>
        /// All six doors start together at offset 0. Each upper door sends one ZombieHeavy and one
        /// soldier, and each bottom door sends 5 plain zombies: 4 × 2 + 2 × 5 = 18 zombies.
        /// </summary>
        private void SetupWave04() {
            ZombieWave Wave = new ZombieWave();
            Wave.time = 157; //After Entering

            ZombieSpawner.SpawnSetup S05Setup = Wave.AddSpawnSetup("SPW05", 1, 0);
            Wave.AddSpawnDescription(S05Setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));
            Wave.AddSpawnDescription(S05Setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S03Setup = Wave.AddSpawnSetup("SPW03", 1, 0);
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S06Setup = Wave.AddSpawnSetup("SPW06", 1, 0);
            Wave.AddSpawnDescription(S06Setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S06Setup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));


            ZombieSpawner.SpawnSetup S04Setup = Wave.AddSpawnSetup("SPW04", 1, 0);
            Wave.AddSpawnDescription(S04Setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S04Setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));


            ZombieSpawner.SpawnSetup S01Setup = Wave.AddSpawnSetup("SPW01", 1, 0);
            Wave.AddSpawnDescription(S01Setup, 5, typeof(ZombieBase), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S02Setup = Wave.AddSpawnSetup("SPW02", 1, 0);
            Wave.AddSpawnDescription(S02Setup, 5, typeof(ZombieBase), new Vector2(-90, 0));

            m_ZombieWaves.Add(Wave);
        }

        /// <summary>
        /// The closing wave holds only 6 ZombieHeavy: 2 from each top door and 1 from each middle
        /// door. It uses no bottom door.
        /// </summary>
        private void SetupWave05() {
            ZombieWave Wave = new ZombieWave();
            Wave.time = 185; //After Entering

            ZombieSpawner.SpawnSetup S05Setup = Wave.AddSpawnSetup("SPW05", 1, 0);
            Wave.AddSpawnDescription(S05Setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S06Setup = Wave.AddSpawnSetup("SPW06", 1, 0);
            Wave.AddSpawnDescription(S06Setup, 2, typeof(ZombieHeavy), new Vector2(-90, 0));

            ZombieSpawner.SpawnSetup S04Setup = Wave.AddSpawnSetup("SPW04", 1, 0);
            Wave.AddSpawnDescription(S04Setup, 1, typeof(ZombieHeavy), new Vector2(-90, 0));

            ZombieSpawner.SpawnSetup S03Setup = Wave.AddSpawnSetup("SPW03", 1, 0);
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieHeavy), new Vector2(90, 0));

            m_ZombieWaves.Add(Wave);
        }
    }

    /// <summary>
    /// A ZombieRambo variant that changes only its weapon reward and the sprite frame of its body.
    /// </summary>
    public class ZombieRamboRocketLauncher : ZombieRambo {
        public ZombieRamboRocketLauncher()
            : base() {
            // These assignments run after base(), so they replace any values the ZombieRambo
            // constructor gave to m_weaponReward and m_Body.
            m_weaponReward = new WeaponRocketLauncher();
            
            // The frame is 94 × 97 pixels starting at (0, 86) in the texture. The pivot (33, 79)
            // lies inside that frame.
            m_Body.SourceRectangle = new Rectangle(0, 86, 94, 97);
            m_Body.Pivot= new Vector2(33, 79);
        }
    }
}
