/*
 * Holds one wave: a start time and a list of spawn setups, each with its own spawn descriptions. A
 * helper reports when the wave's earliest warning-adjusted spawn is due.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class ZombieWave
    {
        public float time;
        public List<ZombieSpawner.SpawnSetup> spawnSetups;

        public ZombieWave()
        {
            spawnSetups = new List<ZombieSpawner.SpawnSetup>();
        }

        public ZombieSpawner.SpawnSetup AddSpawnSetup(string spawner, float spawnFrequency, float initialDelay)
        {
            // The setup is built as a value, and the list stores a copy. Later changes to the
            // returned value's plain fields do not reach the stored entry; only the
            // spawnDescriptions list is shared by both, so AddSpawnDescription on the returned
            // value fills the stored setup.
            ZombieSpawner.SpawnSetup newSetup = default(ZombieSpawner.SpawnSetup);
            newSetup.spawner = spawner;
            newSetup.spawnFrequency = spawnFrequency;
            newSetup.initialDelay = initialDelay;
            newSetup.spawnDescriptions = new List <ZombieSpawner.SpawnDesc>();
            
            spawnSetups.Add(newSetup);
            return newSetup;
        }

        public void AddSpawnDescription(
            ZombieSpawner.SpawnSetup setup,
            int spawnCount,
            Type spawnClass,
            Vector2 velocity)
        {
            ZombieSpawner.SpawnDesc newDesc = default(ZombieSpawner.SpawnDesc);
            newDesc.spawnClass = spawnClass;
            newDesc.spawnCount = spawnCount;
            newDesc.velocity = velocity;

            setup.spawnDescriptions.Add(newDesc);
        }

        public float TimeToWave()
        {
            // Adds the smallest initialDelay plus WarningTime across all setups to time. For
            // example, time 10 with delays 5 and 2 gives 12 + WarningTime. With no setups it
            // returns time unchanged.
            float retTime = time;
            bool bSet = false;
            float fMaxDelay = 0.0f;
            foreach (ZombieSpawner.SpawnSetup setup in spawnSetups)
            {
                float fDelay = setup.initialDelay + ZombieSpawner.WarningTime;
                // bSet lets the first setup seed the minimum instead of comparing it against the
                // starting 0.
                if (bSet == false || fDelay < fMaxDelay)
                {
                    bSet = true;
                    fMaxDelay = fDelay;
                }
            }

            retTime += fMaxDelay;
            return retTime;
        }
    }
}
