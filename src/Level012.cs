/*
 * Sets up a level as data: its identity, size and player start, layered scenery, the weapon list,
 * six door spawn points and two timed zombie waves. InitLevel lets base.InitLevel run first, then
 * fills the inherited fields and lists, and ends by calling the two wave builders. Each builder
 * creates a ZombieWave, attaches spawn setups to spawners by their string names, adds the zombie
 * entries to each setup and appends the wave to m_ZombieWaves. Because setups find spawners only
 * through those names, a renamed spawner has to be renamed in every wave as well.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP {
    public class Level012 : Level {
        public override void InitLevel() {
            // The layer lists are added to here without being created, so they come from the state
            // base.InitLevel leaves behind.
            base.InitLevel();

            m_levelId = "Level 2 - 4";
            m_levelCollision = 1;
            m_levelSize = new Vector2(2048, 918);
            // The start point sits at the horizontal middle of the 2048-wide level: 2048 / 2 =
            // 1024.
            m_startPosition = new Vector2(1024, 800);

            // Layers are appended in the order listed, so the order of these calls is the order of
            // the entries in each list.
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/city02", true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building02", false, Vector2.Zero));

            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg02", false, Vector2.Zero));

            // No reward weapon is set here, while Level013 sets one on the same layout.
            m_RewardWeapon = null;
            // A new list is assigned rather than appended to, so this level offers only the pistol
            // and the shotgun, whatever the base class put there.
            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());

            // The six spawners form three pairs: SPW01/02 at y 810, SPW03/04 at y 540 and SPW05/06
            // at y 320. In each pair the odd-numbered door is left of the x = 1024 centre and the
            // even-numbered one is right of it.
            AddSpawner("SPW01", typeof(MetalDoorSpawner), new Vector2(390, 810));
            AddSpawner("SPW02", typeof(MetalDoorSpawner), new Vector2(1650, 810));
            AddSpawner("SPW03", typeof(MetalDoorSpawner), new Vector2(300, 540));
            AddSpawner("SPW04", typeof(MetalDoorSpawner), new Vector2(1742, 540));
            AddSpawner("SPW05", typeof(MetalDoorSpawner), new Vector2(450, 320));
            AddSpawner("SPW06", typeof(MetalDoorSpawner), new Vector2(1540, 320));

            SetupWave01();
            SetupWave02();
        }

        /// <summary>
        /// Every setup in this wave adds up to 10 zombies (7 + 1 + 2, or 6 + 1 + 1 + 2 with two
        /// specials), so the wave holds 6 × 10 = 60. The third argument rises by 15 per setup (0,
        /// 15, 30, 45, 60, 75), so the doors open in turn: top pair, then middle pair, then bottom
        /// pair. Doors left of centre get (90, 0) and doors right of centre get (-90, 0).
        /// </summary>
        private void SetupWave01() {
            ZombieWave Wave = new ZombieWave();
            Wave.time = 5; //After Entering

            // Every setup in this file passes 1 as the second argument. Only the third argument
            // differs, and it spaces the setups apart.
            ZombieSpawner.SpawnSetup S05Setup = Wave.AddSpawnSetup("SPW05", 1, 0);
            Wave.AddSpawnDescription(S05Setup, 7, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(S05Setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90, 0));
            Wave.AddSpawnDescription(S05Setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S06Setup = Wave.AddSpawnSetup("SPW06", 1, 15);
            Wave.AddSpawnDescription(S06Setup, 7, typeof(ZombieBase), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S06Setup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S06Setup, 2, typeof(ZombieHeavy), new Vector2(-90, 0));

            ZombieSpawner.SpawnSetup S03Setup = Wave.AddSpawnSetup("SPW03", 1, 30);
            Wave.AddSpawnDescription(S03Setup, 6, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieWorkerBarricade), new Vector2(90, 0));
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            Wave.AddSpawnDescription(S03Setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S04Setup = Wave.AddSpawnSetup("SPW04", 1, 45);
            Wave.AddSpawnDescription(S04Setup, 6, typeof(ZombieBase), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S04Setup, 1, typeof(ZombieSoldierUzi), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S04Setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S04Setup, 2, typeof(ZombieHeavy), new Vector2(-90, 0));

            ZombieSpawner.SpawnSetup S01Setup = Wave.AddSpawnSetup("SPW01", 1, 60);
            Wave.AddSpawnDescription(S01Setup, 7, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(S01Setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            Wave.AddSpawnDescription(S01Setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S02Setup = Wave.AddSpawnSetup("SPW02", 1, 75);
            Wave.AddSpawnDescription(S02Setup, 7, typeof(ZombieBase), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S02Setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S02Setup, 2, typeof(ZombieHeavy), new Vector2(-90, 0));

            m_ZombieWaves.Add(Wave);
        }

        /// <summary>
        /// This wave uses the same six doors and again 10 zombies per door, for 60 in all, with the
        /// same 0 to 75 spacing. The order is shuffled to SPW06, 03, 05, 02, 01, 04. The first and
        /// last doors trade one plain zombie for a third ZombieHeavy: 6 + 1 + 3.
        /// </summary>
        private void SetupWave02() {
            ZombieWave Wave = new ZombieWave();
            Wave.time = 100; //After Entering

            ZombieSpawner.SpawnSetup S06Setup = Wave.AddSpawnSetup("SPW06", 1, 0);
            Wave.AddSpawnDescription(S06Setup, 6, typeof(ZombieBase), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S06Setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S06Setup, 3, typeof(ZombieHeavy), new Vector2(-90, 0));

            ZombieSpawner.SpawnSetup S03Setup = Wave.AddSpawnSetup("SPW03", 1, 15);
            Wave.AddSpawnDescription(S03Setup, 7, typeof(ZombieBase), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S03Setup, 1, typeof(ZombieSoldierUzi), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S03Setup, 2, typeof(ZombieHeavy), new Vector2(-90, 0));

            ZombieSpawner.SpawnSetup S05Setup = Wave.AddSpawnSetup("SPW05", 1, 30);
            Wave.AddSpawnDescription(S05Setup, 7, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(S05Setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90, 0));
            Wave.AddSpawnDescription(S05Setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S02Setup = Wave.AddSpawnSetup("SPW02", 1, 45);
            Wave.AddSpawnDescription(S02Setup, 7, typeof(ZombieBase), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S02Setup, 1, typeof(ZombieSoldierGrenades), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S02Setup, 2, typeof(ZombieHeavy), new Vector2(-90, 0));

            ZombieSpawner.SpawnSetup S01Setup = Wave.AddSpawnSetup("SPW01", 1, 60);
            Wave.AddSpawnDescription(S01Setup, 7, typeof(ZombieBase), new Vector2(90, 0));
            Wave.AddSpawnDescription(S01Setup, 1, typeof(ZombieSoldierUzi), new Vector2(90, 0));
            Wave.AddSpawnDescription(S01Setup, 2, typeof(ZombieHeavy), new Vector2(90, 0));

            ZombieSpawner.SpawnSetup S04Setup = Wave.AddSpawnSetup("SPW04", 1, 75);
            Wave.AddSpawnDescription(S04Setup, 6, typeof(ZombieBase), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S04Setup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90, 0));
            Wave.AddSpawnDescription(S04Setup, 3, typeof(ZombieHeavy), new Vector2(-90, 0));


            // The wave is added after Wave 1, so m_ZombieWaves holds the waves in the order
            // InitLevel calls their builders.
            m_ZombieWaves.Add(Wave);
        }
    }
}
