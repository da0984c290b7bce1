/*
 * Holds one level's data, exposed through read-only properties: its size, its start position, its
 * spawners, placed actors, zombie waves and weapons, and three layer lists. InitLevel has to run
 * before the Add helpers, GetZombieCount or ShutdownLevel, because it creates all seven lists.
 * ShutdownLevel clears and nulls them, so the list properties return null until InitLevel runs
 * again. InitLevel is virtual and the helpers are protected, so derived levels can fill the lists
 * by type.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class Level
    {
        protected string m_levelId;
        protected int m_levelCollision;
        
        protected Vector2 m_levelSize;
        protected Vector2 m_startPosition;

        /// <summary>
        /// Starts at -1; nothing here sets any other value.
        /// </summary>
        protected int m_EndZoneLevel = -1;

        //spawners
        protected List<ZombieSpawner> m_ZombieSpawners;
        protected List<Actor> m_LevelActors;
        protected List<ZombieWave> m_ZombieWaves;

        protected List<Weapon> m_LevelWeapons;
        protected Weapon m_RewardWeapon;

        //background
        protected List<LevelLayerDesc> m_BackgroundLayers;
        protected List<LevelLayerDesc> m_ForegroundLayers;
        protected List<LevelLayerDesc> m_OnTopLayers;

        //support
        protected Type m_BeginScreen;

        public int EndZoneLevel { get { return m_EndZoneLevel; } }
        public String LevelId { get { return m_levelId; } }
        public Vector2 LevelSize { get { return m_levelSize; } }
        public int LevelCollision { get { return m_levelCollision; } }
        public Vector2 StartPosition { get { return m_startPosition; } }
        /// <summary>
        /// The list properties return the level's own lists, so changes made by callers change the
        /// level.
        /// </summary>
        public List<ZombieSpawner> ZombieSpawners { get { return m_ZombieSpawners; } }
        public List<Actor> LevelActors { get { return m_LevelActors; } }
        public List<ZombieWave> ZombieWaves { get { return m_ZombieWaves; } }
        public List<Weapon> LevelWeapons { get { return m_LevelWeapons; } }
        public Weapon RewardWeapon { get { return m_RewardWeapon; } }
        public List<LevelLayerDesc> BackgroundLayers { get { return m_BackgroundLayers; } }
        public List<LevelLayerDesc> ForegroundLayers { get { return m_ForegroundLayers; } }
        public List<LevelLayerDesc> OnTopLayers { get { return m_OnTopLayers; } }
        public Type BeginScreen { get { return m_BeginScreen; } }

        public virtual void InitLevel() 
        {
            m_LevelWeapons = new List<Weapon>();
            m_LevelActors = new List<Actor>();
            m_ZombieSpawners = new List<ZombieSpawner>();
            m_ZombieWaves = new List<ZombieWave>();
            m_BackgroundLayers = new List<LevelLayerDesc>();
            m_ForegroundLayers = new List<LevelLayerDesc>();
            m_OnTopLayers = new List<LevelLayerDesc>();
        }

        public void ShutdownLevel() 
        {
            m_LevelActors.Clear();
            m_LevelActors = null;

            m_ZombieSpawners.Clear();
            m_ZombieSpawners = null;

            m_LevelWeapons.Clear();
            m_LevelWeapons = null;

            m_ZombieWaves.Clear();
            m_ZombieWaves = null;

            m_BackgroundLayers.Clear();
            m_BackgroundLayers = null;

            m_ForegroundLayers.Clear();
            m_ForegroundLayers = null;

            m_OnTopLayers.Clear();
            m_OnTopLayers = null;
        }

        /// <summary>
        /// Adds spawnCount over every spawn description in every wave whose spawn class derives
        /// from Zombie. IsSubclassOf is false for Zombie itself, and m_ZombieSpawners is not read.
        /// For example, descriptions of 5 and 3 for zombie subclasses plus 4 of another type give
        /// 8.
        /// </summary>
        public int GetZombieCount()
        {
            int c = 0;

            //find enemies that are zombies
            foreach (ZombieWave wave in m_ZombieWaves)
            {
                foreach( ZombieSpawner.SpawnSetup setup in wave.spawnSetups)
                {
                    foreach (ZombieSpawner.SpawnDesc desc in setup.spawnDescriptions)
                    {
                        if (desc.spawnClass.IsSubclassOf(typeof(Zombie)))
                            c += desc.spawnCount;
                    }
                }                
            }

            return c;
        }

        protected void AddSpawner(String name, Type spawnerClass, Vector2 spawnPoint)
        {
            // Activator needs a public parameterless constructor, and the cast throws if the
            // created type is not a ZombieSpawner.
            ZombieSpawner spwn = (ZombieSpawner)Activator.CreateInstance(spawnerClass);
            spwn.Name = name;
            spwn.SpawnPoint = spawnPoint;

            m_ZombieSpawners.Add(spwn);
        }

        protected void AddActor(Type actorClass, Vector2 location)
        {
            // Needs the same public parameterless constructor; the actor is placed at its location
            // before it is added.
            Actor act = (Actor)Activator.CreateInstance(actorClass);
            act.Location = location;

            m_LevelActors.Add(act);
        }
    }
}
