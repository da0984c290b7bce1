/*
 * Runs timed zombie waves. A base spawner turns a setup of per-class quotas into a shuffled,
 * evenly spaced release schedule, then steps through a small integer state machine driven by
 * Update: inactive, delay, warning, releasing, finished. Subclasses override the OnSpawn... hooks
 * to stage the same schedule differently. The roller-coaster version builds the wave's actors
 * early and brings them in on rail cars with an engine cue, the metal-door version holds them gray
 * behind a shaking door, and the helicopter version releases helicopters in place of the scheduled
 * classes. Init must run before Update has any effect, and Reset returns a spawner to the inactive
 * state so it can be reused.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using System;


namespace ZombieP
{
    #region ZombieSpawner classes
    /// <summary>
    /// States held in m_iState are -1 inactive, 0 initial delay, 1 warning, 2 releasing and -2
    /// finished. Only Init leaves the inactive state, and only OnSpawnFinished reaches the finished
    /// state.
    /// </summary>
    public class ZombieSpawner
    {
        #region Constants

        /// <summary>
        /// Length of the warning state in seconds. It is static and writable, so one assignment
        /// changes the warning length for every spawner, including the roller-coaster slow-down
        /// that is measured against it.
        /// </summary>
        public static float WarningTime = 5.0f;

        #endregion

        #region structures

        //==============================================================
        /// <summary>
        /// what the spawign should be about.
        /// </summary>
        public struct SpawnDesc
        {
            public Type spawnClass;
            /// <summary>
            /// Exact number of records of this class that Init puts in the schedule; Init's slot
            /// search relies on this never being negative.
            /// </summary>
            public int spawnCount;
            public Vector2 velocity;
        };

        //==============================================================
        /// <summary>
        /// The actual spawn routine.
        /// </summary>
        public struct SpawnRecord
        {
            /// <summary>
            /// Seconds after the releasing state begins at which this record is due; Init assigns
            /// them in steps of the setup's spawnFrequency.
            /// </summary>
            public float time;
            public Type spawnClass;
            public Vector2 velocity;
        };

        //==============================================================
        /// <summary>
        /// Setup of the spawner.
        /// </summary>
        public struct SpawnSetup
        {
            public string spawner;
            /// <summary>
            /// Init adds this to each successive record's time, so it works as the gap in seconds
            /// between releases.
            /// </summary>
            public float spawnFrequency;
            /// <summary>
            /// Seconds spent in state 0 before the warning begins.
            /// </summary>
            public float initialDelay;
            public List<SpawnDesc> spawnDescriptions;
        };

        #endregion

        #region members

        protected int m_WaveId;
        protected SpawnSetup m_Setup;
        protected Vector2 m_SpawnPoint;
        protected string m_Name;
        /// <summary>
        /// Current state; see the class comment for the meaning of each value.
        /// </summary>
        protected int m_iState;

        /// <summary>
        /// Seconds elapsed in the current state. It is zeroed on each timed transition, so in state
        /// 2 it is measured from the start of the release.
        /// </summary>
        protected float m_fSpawnTime;
        /// <summary>
        /// Index of the next record in m_SpawnList to release; every record before it has already
        /// been handed to OnSpawnZombie.
        /// </summary>
        protected int m_SpawnIndex;
        protected List<SpawnRecord> m_SpawnList;

        #endregion

        #region accessors

        public string Name { get { return m_Name; } set { m_Name = value; } }
        public Vector2 SpawnPoint { get { return m_SpawnPoint; } set { m_SpawnPoint = value; } }
        /// <summary>
        /// True for states 0, 1 and 2; the inactive (-1) and finished (-2) states both count as not
        /// active.
        /// </summary>
        public bool IsActive { get { return m_iState >= 0; } }

        public bool SpawnFinished { get { return m_iState == -2; } }
        public int WaveId { get { return m_WaveId; } }
        public int State { get { return m_iState; } }

        #endregion

        #region methods

        public ZombieSpawner()
        {
            m_WaveId = -1;
            // A new spawner starts inactive with no wave, and Update does nothing until Init is
            // called.
            GotoState(-1);
        }

        /// <summary>
        /// Reset our values, so we can use this spawner again.
        /// </summary>
        public virtual void Reset()
        {
            GotoState(-1);

            m_fSpawnTime = 0.0f;
            m_SpawnIndex = 0;
            m_WaveId = -1;
            // The list is null until the first Init, so a spawner that was never initialised can
            // still be reset.
            if (m_SpawnList != null)
                m_SpawnList.Clear();
        }

        //==============================================================
        /// <summary>
        /// Init the spawner.
        /// </summary>
        /// <param name="setup"></param>
        /// <param name="waveId"></param>
        public void Init(SpawnSetup setup, int waveId)
        {
            // Builds a randomly ordered schedule that holds exactly spawnCount records of each
            // description, spaced spawnFrequency apart, and then enters the delay state. Example:
            // counts 2 and 1 with a frequency of 0.5 give three records at times 0, 0.5 and 1.0,
            // two of the first class and one of the second, in random order.
            m_Setup = setup;
			m_WaveId = waveId;

            //Precalc the spawnlist.
            //First: count the total amount
            int totalCount = 0;
            // Tracks how many records of each description have been placed so far, kept parallel
            // to spawnDescriptions by index.
            List<int> segmentCount = new List<int>();
            foreach ( SpawnDesc sd in setup.spawnDescriptions)            
            {
                segmentCount.Add(0);
                totalCount += sd.spawnCount;
            }


            //second, iterate over that amount
            float time = 0.0f;
            m_SpawnList = new List<SpawnRecord>();
            for (int i = 0; i < totalCount; i++)
            {
                // A random start index is picked for each slot. If that description's quota is
                // already full, the loop walks forward cyclically to the next description that
                // still has room. It always finds one because totalCount is the sum of all quotas.
                // With an empty description list totalCount is 0, this loop never runs, and the
                // schedule stays empty.
                int index = Game1.Instance.Rand.Next(setup.spawnDescriptions.Count);
                while (segmentCount[index] >= setup.spawnDescriptions[index].spawnCount)//segment-count reached, find next valid
                    index = (index + 1) % setup.spawnDescriptions.Count;

                SpawnRecord sr = new SpawnRecord();
                sr.time = time;
                sr.spawnClass = setup.spawnDescriptions[index].spawnClass;
                sr.velocity = setup.spawnDescriptions[index].velocity;
                m_SpawnList.Add(sr);

                segmentCount[index] = segmentCount[index] + 1;


                // Times depend only on the slot position, not on the class chosen, so releases
                // stay evenly spaced whatever the shuffle produces.
                time += setup.spawnFrequency;
            }

            m_SpawnIndex = 0;
            m_fSpawnTime = 0.0f;

            //start releasing those zombies!
            GotoState(0);//delay
        }


        //==============================================================
        /// <summary>
        /// Update our spawner.
        /// </summary>
        /// <param name="fDeltaTime"></param>
        public virtual void Update(float fDeltaTime)
        {
            // Each timed state adds up delta time and moves on once its threshold is reached. Time
            // left over past the threshold is dropped when the counter is zeroed.
            if (m_iState == 0)//delay
            {
                m_fSpawnTime += fDeltaTime;
                if (m_fSpawnTime >= m_Setup.initialDelay)
                {
                    m_fSpawnTime = 0.0f;
                    // The hook is responsible for moving to state 1; subclasses that override it
                    // must still reach the base call, or the spawner stays in the delay state.
                    OnSpawnAboutToStart();
                }
            }
            else if (m_iState == 1)//about to start
            {
                m_fSpawnTime += fDeltaTime;
                if (m_fSpawnTime >= WarningTime)
                {
                    m_fSpawnTime = 0.0f;
                    OnStartSpawn();
                }
            }
            else if (m_iState == 2)//release them!
            {
                m_fSpawnTime += fDeltaTime;

                // Releases every record already due, so a long frame can release several at once.
                // Example: with a 0.5 s frequency and a first frame of 1.2 s, the records at 0,
                // 0.5 and 1.0 all fire in that frame.
                while (m_SpawnIndex < m_SpawnList.Count && m_SpawnList[m_SpawnIndex].time <= m_fSpawnTime)
                {
                    OnSpawnZombie(m_SpawnList[m_SpawnIndex]);
                    m_SpawnIndex++;
                }

                // An empty schedule finishes on the first frame of state 2.
                if (m_SpawnIndex >= m_SpawnList.Count)
                    OnSpawnFinished();
            }


        }

        public virtual void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
        }

        #endregion


        #region spawn control

        /// <summary>
        /// Every state change goes through here; subclasses read m_iState right after base.Update,
        /// so they see the state after any transition made in that frame.
        /// </summary>
        protected void GotoState(int newState)
        {
            m_iState = newState;
        }

        protected virtual void OnSpawnAboutToStart()
        {
            GotoState(1);//about to start
        }
        protected virtual void OnStartSpawn()
        {
            GotoState(2);//release them
        }

        /// <summary>
        /// The record passed in is always the one at m_SpawnIndex; subclasses may ignore it and
        /// release actors they prepared earlier.
        /// </summary>
        protected virtual void OnSpawnZombie(SpawnRecord r)
        {
            Actor a = Spawn(r);            
            Game1.Instance.CurrentGameLevel.AddActor(a);
        }

        protected virtual void OnSpawnFinished()
        {
            GotoState(-2);
        }

        /// <summary>
        /// Creates the record's class through its public parameterless constructor. The cast throws
        /// if that class is not an Actor, and the actor is placed at the spawn point with the
        /// record's velocity.
        /// </summary>
        protected Actor Spawn(SpawnRecord r)
        {

            Actor a = (Actor)Activator.CreateInstance(r.spawnClass);
            a.Location = m_SpawnPoint;
            a.Velocity = r.velocity;

            return a;
        }
        #endregion


        #region [DEBUG]

        /// <summary>
        /// Draw debug stuff
        /// </summary>
        /// <param name="ViewLocation"></param>
        public virtual void DrawDebug(Vector2 ViewLocation)
        {
        }

        #endregion
    }
    #endregion

    #region Roller coaster spawner
    /// <summary>
    /// Shows a decorative five-car roller coaster that is always present. During a wave it adds a
    /// three-car train on its own rail that carries the wave's actors in, stops while they step
    /// off, then speeds away, with an engine cue following the train's speed.
    /// </summary>
    public class RollerCoasterSpawner : ZombieSpawner
    {
        #region constants

        /// <summary>
        /// Cruising speed of the spawn train, also used as the divisor that maps its speed to
        /// engine pitch.
        /// </summary>
        private static float SpawnCarSpeed = 290f;

        #endregion

        #region Sub-classes

        public class RailPoint
        {
            public Vector2 position;
            public float scale;
            public Color color;

            public float offsetAngle;
            public bool bFlipped;
        }
        #endregion

        #region members

        /// <summary>
        /// Rail for the decorative cars, drawn by DrawDebug; the coordinates are fixed in the
        /// constructor.
        /// </summary>
        protected List<RailPoint> m_RailPoints;
        protected List<RollerCoasterCarActor> m_Cars;

        /// <summary>
        /// Separate rail for the spawn train. It is built once in the constructor and reused by
        /// every wave's new cars.
        /// </summary>
        protected List<RailPoint> m_SpawnRailPoints;
        /// <summary>
        /// Non-null only from the warning state until every spawn car has left the level after the
        /// wave finishes; both Update and Draw check for null.
        /// </summary>
        protected List<RollerCoasterCarActor> m_SpawnCars;
        protected int m_PanelLightsId;
        protected PanelLightsActor m_PanelLightsActor;

        /// <summary>
        /// Actors built for the current wave that have not yet been released, in release order.
        /// </summary>
        protected List<Actor> m_Zombies;

        //cue reference
        protected Microsoft.Xna.Framework.Audio.Cue m_EngineSound;
        /// <summary>
        /// Engine cue volume kept in the 0..1 range; Update changes it each frame and writes it to
        /// the cue.
        /// </summary>
        protected float m_fEngineVolume = 1.0f;
        #endregion

        #region methods
        /// <summary>
        /// Must run while a level is current, because it scans that level's actors for the panel
        /// lights it registers with.
        /// </summary>
        public RollerCoasterSpawner()
        {
            m_RailPoints = new List<RailPoint>();
            Color clr = Color.Black;
            Color clrSpawn = Color.White;

            // The first point sits at x 3000 and the last point also returns to x 3000, so the
            // track begins and ends at the same horizontal position.
            AddRailPoint(3000, 100, 0.5f, clr, 0f, false);

            //entry    
            AddRailPoint(2550, 395, 0.5f, clr, 0f, false);
            AddRailPoint(2417, 467, 0.5f, clr, 0f, false);
            AddRailPoint(2326, 513, 0.5f, clr, 0f, false);
            AddRailPoint(2285, 538, 0.5f, clr, 0f, false);
            AddRailPoint(2251, 555, 0.5f, clr, 0f, false);
            AddRailPoint(2213, 570, 0.5f, clr, 0f, false);
            AddRailPoint(2175, 581, 0.5f, clr, 0f, false);
            AddRailPoint(2139, 588, 0.5f, clr, 0f, false);
            AddRailPoint(2101, 593, 0.5f, clr, 0f, false);
            AddRailPoint(2063, 594, 0.5f, clr, 0f, false);
            AddRailPoint(2025, 592, 0.5f, clr, 0f, false);
            AddRailPoint(1989, 586, 0.5f, clr, 0f, false);
            AddRailPoint(1952, 577, 0.5f, clr, 0f, false);
            AddRailPoint(1916, 565, 0.5f, clr, 0f, false);
            AddRailPoint(1881, 549, 0.5f, clr, 0f, false);
            AddRailPoint(1848, 532, 0.5f, clr, 0f, false);
            AddRailPoint(1811, 508, 0.5f, clr, 0f, false);
            AddRailPoint(1786, 486, 0.5f, clr, 0f, false);
            AddRailPoint(1760, 457, 0.5f, clr, 0f, false);
            AddRailPoint(1740, 426, 0.5f, clr, 0f, false);
            AddRailPoint(1723, 392, 0.5f, clr, 0f, false);
            AddRailPoint(1714, 358, 0.5f, clr, 0f, false);
            AddRailPoint(1709, 321, 0.5f, clr, 0f, false);
            AddRailPoint(1711, 287, 0.5f, clr, 0f, false);
            AddRailPoint(1719, 252, 0.5f, clr, 0f, false);
            AddRailPoint(1731, 222, 0.5f, clr, 0f, false);
            AddRailPoint(1752, 187, 0.5f, clr, 0f, false);

            AddRailPoint(1778, 159, 0.5f, clr, 0f, false);
            AddRailPoint(1806, 137, 0.5f, clr, 0f, false);
            AddRailPoint(1838, 120, 0.5f, clr, 0f, false);
            AddRailPoint(1872, 108, 0.5f, clr, 0f, false);
            AddRailPoint(1907, 102, 0.5f, clr, 0f, false);
            AddRailPoint(1945, 103, 0.5f, clr, 0f, false);
            AddRailPoint(1980, 109, 0.5f, clr, 0f, false);
            AddRailPoint(2014, 121, 0.5f, clr, 0f, false);
            AddRailPoint(2048, 141, 0.5f, clr, 0f, false);
            AddRailPoint(2096, 188, 0.5f, clr, 0f, false);
            AddRailPoint(2117, 223, 0.5f, clr, 0f, false);
            AddRailPoint(2129, 257, 0.5f, clr, 0f, false);

            AddRailPoint(2136, 294, 0.5f, clr, 0f, false);
            AddRailPoint(2136, 334, 0.5f, clr, 0f, false);
            AddRailPoint(2129, 373, 0.5f, clr, 0f, false);
            AddRailPoint(2115, 411, 0.5f, clr, 0f, false);
            AddRailPoint(2096, 443, 0.5f, clr, 0f, false);
            AddRailPoint(2072, 473, 0.5f, clr, 0f, false);
            AddRailPoint(2050, 497, 0.5f, clr, 0f, false);
            AddRailPoint(2018, 522, 0.5f, clr, 0f, false);
            AddRailPoint(1984, 543, 0.5f, clr, 0f, false);
            AddRailPoint(1943, 563, 0.5f, clr, 0f, false);
            AddRailPoint(1897, 577, 0.5f, clr, 0f, false);
            AddRailPoint(1850, 588, 0.5f, clr, 0f, false);
            AddRailPoint(1800, 595, 0.5f, clr, 0f, false);
            AddRailPoint(1760, 595, 0.5f, clr, 0f, false);

            //tunnel
            AddRailPoint(1719, 592, 0.5f, clr, 0f, false);
            AddRailPoint(1626, 578, 0.5f, clr, 0f, false);
            AddRailPoint(1533, 559, 0.5f, clr, 0f, false);
            AddRailPoint(1418, 537, 0.5f, clr, 0f, false);
            AddRailPoint(1257, 504, 0.5f, clr, 0f, false);
            // The last two points are the only ones in this list that use a nonzero offset angle
            // and the flipped flag.
            AddRailPoint(1257, 1024f, 0.5f, clr, (float)System.Math.PI, true);

            AddRailPoint(3000, 1024, 0.5f, clr, (float)System.Math.PI, true);

            //spawn cars
            float carwidth = RollerCoasterCarActor.CarWidth;
            float railinc = 256f;
            // The cars sit along the rail at one car width apart, starting 256 units in. car5 is
            // the farthest along and is the only one built with the true flag.
            RollerCoasterCarActor car5 = new RollerCoasterCarActor(this, true, carwidth * 4f + railinc, m_RailPoints);
            RollerCoasterCarActor car4 = new RollerCoasterCarActor(this, false, carwidth * 3f + railinc, m_RailPoints);
            RollerCoasterCarActor car3 = new RollerCoasterCarActor(this, false, carwidth * 2f + railinc, m_RailPoints);
            RollerCoasterCarActor car2 = new RollerCoasterCarActor(this, false, carwidth * 1f + railinc, m_RailPoints);
            RollerCoasterCarActor car1 = new RollerCoasterCarActor(this, false, carwidth * 0f + railinc, m_RailPoints);

            m_Cars = new List<RollerCoasterCarActor>();
            m_Cars.Add(car5);
            m_Cars.Add(car4);
            m_Cars.Add(car3);
            m_Cars.Add(car2);
            m_Cars.Add(car1);

            //zombies            
            List<Zombie> zombies = new List<Zombie>();
            zombies.Add(new ZombieBase());
            zombies.Add(new ZombieHeavy());
            zombies.Add(new ZombieHeavy());
            zombies.Add(new ZombieWorker());
            zombies.Add(new ZombieBase());
            zombies.Add(new ZombieBase());
            zombies.Add(new ZombieBase());
            zombies.Add(new ZombieHeavy());
            zombies.Add(new ZombieBase());
            zombies.Add(new ZombieHeavy());

            // Decorative passengers are kept silent; they are never released into the level.
            foreach (Zombie z in zombies)
            {
                z.PlayTalkSound = false;
            }
            car5.AddPassenger(zombies[0]);
            car5.AddPassenger(zombies[1]);
            car4.AddPassenger(zombies[2]);
            car4.AddPassenger(zombies[3]);
            car3.AddPassenger(zombies[4]);
            car3.AddPassenger(zombies[5]);
            car2.AddPassenger(zombies[6]);
            car2.AddPassenger(zombies[7]);
            car1.AddPassenger(zombies[8]);
            car1.AddPassenger(zombies[9]);

            car5.SetColor(clr);
            car4.SetColor(clr);
            car3.SetColor(clr);
            car2.SetColor(clr);
            car1.SetColor(clr);

            //spawn zombie cars rail        
            m_SpawnRailPoints = new List<RailPoint>();
            // The spawn rail runs from x 3512 to its last point at y -1024, a separate path from
            // the decorative track.
            AddSpawnRailPoint(3512, 397, 1.0f, clrSpawn, 0.0f, false);
            AddSpawnRailPoint(1649, 397, 1.0f, clrSpawn, 0.0f, false);
            AddSpawnRailPoint(1557, 386, 1.0f, clrSpawn, 0.0f, false);
            AddSpawnRailPoint(1516, 375, 1.0f, clrSpawn, 0.0f, false);
            AddSpawnRailPoint(1466, 357, 1.0f, clrSpawn, 0.0f, false);
            AddSpawnRailPoint(1415, 331, 1.0f, clrSpawn, 0.0f, false);
            AddSpawnRailPoint(1359, 290, 1.0f, clrSpawn, 0.0f, false);
            AddSpawnRailPoint(1325, 255, 1.0f, clrSpawn, 0.0f, false);
            AddSpawnRailPoint(1286, 202, 1.0f, clrSpawn, 0.0f, false);
            AddSpawnRailPoint(1257, 145, 1.0f, clrSpawn, 0.0f, false);
            AddSpawnRailPoint(1234, 71, 1.0f, clrSpawn, 0f, false);
            AddSpawnRailPoint(1226, 18, 1.0f, clrSpawn, 0f, false);
            AddSpawnRailPoint(1225, 0, 1.0f, clrSpawn, 0f, false);
            AddSpawnRailPoint(1225, -1024, 1.0f, clrSpawn, 0f, false);

            //find the panellights            
            foreach (Actor actor in Game1.Instance.CurrentGameLevel.LevelDesc.LevelActors)
            {
                // If several PanelLightsActor instances exist, the last one found wins. Update
                // calls into this actor every frame, so the level must contain one.
                if (actor is PanelLightsActor)
                {
                    m_PanelLightsActor = (PanelLightsActor)actor;
                    m_PanelLightsId = m_PanelLightsActor.RegisterLight(new Vector2(1547, 581), Game1.Instance.SpriteDict.GetSprDef(SpriteDict.PanelLight02), "ROLLERCOASTER");
                }
            }
        }

        #region Public overrides

        /// <summary>
        /// Reset function
        /// </summary>
        public override void Reset()
        {
            // Stops the engine cue at once and drops the spawn train and any unreleased actors, so
            // the next wave builds fresh ones.
            if (m_EngineSound != null)
            {
                m_EngineSound.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.Immediate);
                m_EngineSound = null;
            }

            if (m_SpawnCars != null)
            {
                m_SpawnCars.Clear();
                m_SpawnCars = null;
            }

            if (m_Zombies != null)
                m_Zombies.Clear();

            base.Reset();
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="fDeltaTime"></param>
        public override void Update(float fDeltaTime)
        {
            // Runs the base state machine first so the light, train and sound logic below react to
            // this frame's state.
            base.Update(fDeltaTime);

            //update lights
            if (m_iState == 1)//about to start
            {
                // The light value depends on the state: 7 while warning, -1 while releasing and 0
                // otherwise.
                m_PanelLightsActor.EnableLight(m_PanelLightsId, 7.0f);
            }
            else if (m_iState == 2)//spawn
            {
                m_PanelLightsActor.EnableLight(m_PanelLightsId, -1.0f);
            }
            else//we're inacive
            {
                m_PanelLightsActor.EnableLight(m_PanelLightsId, 0.0f);
            }

            //move cars
            foreach (RollerCoasterCarActor a in m_Cars)
            {
                a.Update(fDeltaTime);
            }

            //move the spawner cars
            if (m_SpawnCars != null)
            {
                //determine if the spawncars be shut down!
                bool bDeactivate = m_iState == -2;

                foreach (RollerCoasterCarActor a in m_SpawnCars)
                {
                    if (m_iState == 1)//about to start
                    {
                        // In the last second of the warning the train slows linearly to a stop.
                        // Example: with 0.5 s remaining its speed is 0.5 × 290 = 145. OnStartSpawn
                        // then sets it to zero outright.
                        if (WarningTime - m_fSpawnTime <= 1f)
                            a.Speed = Microsoft.Xna.Framework.MathHelper.Clamp(WarningTime - m_fSpawnTime, 0, 1) * SpawnCarSpeed;
                    }
                    else if (m_iState == -2)//finish!
                    {
                        //accellerate like hell
                        a.Speed = a.Speed + 100f * fDeltaTime;

                        //if any car is within level-view, we can't deactivate!
                        Microsoft.Xna.Framework.Rectangle rct = new Microsoft.Xna.Framework.Rectangle(0, 0, (int)Game1.Instance.CurrentGameLevel.LevelSize.X, (int)Game1.Instance.CurrentGameLevel.LevelSize.Y);
                        // The train is removed only once every car is outside the level rectangle;
                        // a single car still inside keeps all of them.
                        bDeactivate = bDeactivate && !rct.Contains(new Microsoft.Xna.Framework.Point((int)a.Location.X, (int)a.Location.Y));
                    }

                    a.Update(fDeltaTime);
                }

                //check disable
                if (bDeactivate)
                {
                    m_SpawnCars.Clear();
                    m_SpawnCars = null;
                }
            }

            //cacllerate/decellerate rollercoaster
            if (m_EngineSound != null)//sound playing?
            {
                if (m_SpawnCars != null)//Spawncars active? increase volume
                {
                    // Fades the volume in at 0.5 per second, so it goes from 0 to full in two
                    // seconds.
                    m_fEngineVolume = Microsoft.Xna.Framework.MathHelper.Clamp(m_fEngineVolume + 0.5f * fDeltaTime, 0f, 1f);

                    //calculate the pitch 
                    float fPitch = Microsoft.Xna.Framework.MathHelper.Clamp(m_SpawnCars[0].Speed / SpawnCarSpeed, 0.0f, 1.0f);
                    if (m_iState == -2)//spawn-finish...
                        fPitch = Math.Max(0.5f, fPitch);

                    m_EngineSound.SetVariable("Pitch", fPitch);

                    //disable
                    if (m_SpawnCars[0].Speed <= 0f)
                        m_fEngineVolume = 0f;
                }
                else//decrease volume
                {
                    // After the train is gone the cue fades out at 0.5 per second and is stopped
                    // and released when it reaches zero.
                    m_fEngineVolume -= 0.5f * fDeltaTime;
                    if (m_fEngineVolume <= 0f)
                    {
                        m_fEngineVolume = 0f;
                        m_EngineSound.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.Immediate);
                        m_EngineSound = null;
                    }
                }

                if (m_EngineSound != null)
                    m_EngineSound.SetVariable("Volume", m_fEngineVolume);
            }

        }

        /// <summary>
        /// Draw debug
        /// </summary>
        /// <param name="ViewLocation"></param>
        public override void DrawDebug(Vector2 ViewLocation)
        {
            //vis     
            for (int i = 0; i < m_RailPoints.Count - 1; i++)
            {
                // Draws one yellow segment between each consecutive pair of decorative rail
                // points, in screen space.
                Vector2 v1 = m_RailPoints[i].position - ViewLocation;
                Vector2 v2 = m_RailPoints[i + 1].position - ViewLocation;

                Game1.Instance.LineDrawer.AddLine(v1, v2, Color.Yellow);
            }
        }

        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            // Decorative cars are drawn first and the spawn train after them, so the train appears
            // on top.
            foreach (RollerCoasterCarActor car in m_Cars)
            {
                car.Draw(batch, ViewLocation);
            }


            if (m_SpawnCars != null)
            {
                foreach (RollerCoasterCarActor car in m_SpawnCars)
                {
                    car.Draw(batch, ViewLocation);
                }
            }
        }

        #endregion

        /// <summary>
        /// Walks the cars from the last list entry (car1) to the first (car5). Each car is given
        /// the car processed just before it, and the first one processed gets null.
        /// </summary>
        public void ScaleRollerCoaster(float scale)
        {
            RollerCoasterCarActor front = null;
            for (int i = m_Cars.Count - 1; i >= 0; --i)
            {
                m_Cars[i].ScaleCar(scale, front);
                front = m_Cars[i];
            }
        }
        #endregion


        #region private functions

        /// <summary>
        /// AddRailPoint fills m_RailPoints and AddSpawnRailPoint fills m_SpawnRailPoints; each list
        /// must be created before its method is called.
        /// </summary>
        private void AddRailPoint(float x, float y, float scale, Color color, float offsetAngle, bool bFlipped)
        {
            RailPoint p = new RailPoint();
            p.position = new Vector2(x, y);
            p.scale = scale;
            p.color = color;
            p.offsetAngle = offsetAngle;
            p.bFlipped = bFlipped;
            m_RailPoints.Add(p);
        }
        private void AddSpawnRailPoint(float x, float y, float scale, Color color, float offsetAngle, bool bFlipped)
        {
            RailPoint p = new RailPoint();
            p.position = new Vector2(x, y);
            p.scale = scale;
            p.color = color;
            p.offsetAngle = offsetAngle;
            p.bFlipped = bFlipped;
            m_SpawnRailPoints.Add(p);
        }
        #endregion


        #region spawn control



        //==============================================================
        /// <summary>
        /// Prepare the spawn, initialize everything
        /// </summary>
        protected override void OnSpawnAboutToStart()
        {
            //create the cars.
            float size = RollerCoasterCarActor.CarWidth - 10f;

            // The train cars are spaced ten units less than a car width apart, starting at the
            // beginning of the spawn rail, and all move at cruising speed.
            RollerCoasterCarActor car3 = new RollerCoasterCarActor(this, false, size * 2f + 0f, m_SpawnRailPoints);
            RollerCoasterCarActor car2 = new RollerCoasterCarActor(this, false, size * 1f + 0f, m_SpawnRailPoints);
            RollerCoasterCarActor car1 = new RollerCoasterCarActor(this, false, size * 0f + 0f, m_SpawnRailPoints);

            car3.Speed = SpawnCarSpeed;
            car2.Speed = SpawnCarSpeed;
            car1.Speed = SpawnCarSpeed;

            car3.ScaleCar(1.0f, null);
            car2.ScaleCar(1.0f, null);
            car1.ScaleCar(1.0f, null);

            m_SpawnCars = new List<RollerCoasterCarActor>();
            m_SpawnCars.Add(car3);
            m_SpawnCars.Add(car2);
            m_SpawnCars.Add(car1);

            //add the spawned zombies
            int car3Index = m_SpawnCars.Count - 1;
            m_Zombies = new List<Actor>();
            foreach (SpawnRecord r in m_SpawnList)
            {
                Actor a = Spawn(r);
                if (a is Zombie)
                    ((Zombie)a).PlayTalkSound = false;
                m_Zombies.Add(a);


                //put them in the cars
                m_SpawnCars[car3Index].AddPassenger(a);
                --car3Index;
                if (car3Index < 0)
                    car3Index = m_SpawnCars.Count - 1;
            }

            // After reversing, the actor built from the last record is released first. Releases
            // follow the schedule's times, but the classes come out in reverse order.
            m_Zombies.Reverse();

            //cleanup old engine sound
            if (m_EngineSound != null)
            {
                m_EngineSound.Stop(Microsoft.Xna.Framework.Audio.AudioStopOptions.Immediate);
                m_EngineSound = null;
            }

            //start the sound!
            m_EngineSound = Game1.Instance.Audio.GetCue("RollerCoster");
            // If no cue is returned, the wave runs silently and Update skips all sound handling.
            if (m_EngineSound != null)
            {
                m_fEngineVolume = 0f;
                m_EngineSound.Play();
            }

            // Called last, so the train and actors already exist when Update first sees state 1.
            base.OnSpawnAboutToStart();
        }


        /// <summary>
        /// Release zombies!
        /// </summary>
        protected override void OnStartSpawn()
        {
            //set car velocity to zero!
            foreach (RollerCoasterCarActor a in m_SpawnCars)
            {
                // The train stays stopped through the release because Update only changes car
                // speed in the warning and finished states.
                a.Speed = 0.0f;
            }
            base.OnStartSpawn();
        }

        /// <summary>
        /// release the next zombie!
        /// </summary>
        protected override void OnSpawnZombie(SpawnRecord r)
        {
            //pull out the zombie
            Actor a = m_Zombies[0];
            if (a is Zombie)
                ((Zombie)a).PlayTalkSound = true;
            m_Zombies.RemoveAt(0);
            foreach (RollerCoasterCarActor ca in m_SpawnCars)
            {
                if (ca.HasPassenger(a))
                    ca.RemovePassenger(a);
            }

            //add it to the scene
            a.Rotation = 0f;

            Game1.Instance.CurrentGameLevel.Actors.Add(a);
        }


        #endregion
    }
    #endregion

    #region MetalDoorSpawner
    /// <summary>
    /// Stages a wave behind a metal door sprite. The door shakes with knocking sounds during the
    /// warning, opens to show the waiting actors in gray, releases them in full color at the spawn
    /// point, and closes when the wave finishes.
    /// </summary>
    public class MetalDoorSpawner : ZombieSpawner
    {
        #region members
        protected Texture2D m_Texture;

        protected Rectangle m_FrameRect;
        protected Rectangle m_ClosedRect;
        protected Rectangle m_OpenRect;
        protected Rectangle m_BackgroundRect;

        protected float m_fDoorSizeSinOffset;
        protected float m_fTimeToHitSound;

        protected List<Actor> m_Zombies;
        #endregion

        #region methods

        public MetalDoorSpawner()
        {
            // The door artwork comes from the first spawner texture, using fixed source rectangles
            // for the frame, background, closed door and open door.
            m_Texture = Game1.SpawnerTextures[0];

            m_FrameRect = new Rectangle(0, 231, 147, 169);
            m_BackgroundRect = new Rectangle(154, 236, 125, 158);
            m_ClosedRect = new Rectangle(284, 231, 147, 169);
            m_OpenRect = new Rectangle(438, 242, 126, 158);
        }

        /// <summary>
        /// Reset
        /// </summary>
        public override void Reset()
        {
            if (m_Zombies != null)
                m_Zombies.Clear();

            base.Reset();
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="fDeltaTime"></param>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);


            if (m_iState == 1)//about to start
            {
                // Plays a knock every 0.25 to 0.75 s at random. The timer starts at zero, so the
                // first warning frame knocks at once; Reset does not clear it, so later waves
                // continue from the leftover value.
                m_fTimeToHitSound -= fDeltaTime;
                if (m_fTimeToHitSound <= 0f)
                {
                    m_fTimeToHitSound = 0.25f + (float)Game1.Instance.Rand.NextDouble() * 0.5f;
                    Game1.Instance.Audio.PlayCue("DoorHit");
                }

                // Advances the shake phase at 20 radians per second; Draw turns it into a scale.
                m_fDoorSizeSinOffset += fDeltaTime * 20f;

            }

        }

        /// <summary>
        /// Draw
        /// </summary>
        /// <param name="batch"></param>
        /// <param name="ViewLocation"></param>
        public override void Draw(SpriteBatch batch, Vector2 ViewLocation)
        {
            // Screen position of the spawn point raised one pixel. The door's bottom center is
            // placed there, so origLoc is the top-left corner; with the 147×169 closed rectangle
            // that is 73 to the left and 169 up.
            Vector2 loc = new Vector2(m_SpawnPoint.X - ViewLocation.X, m_SpawnPoint.Y - 1 - ViewLocation.Y);
            Vector2 origLoc = loc - new Vector2(m_ClosedRect.Width >> 1, m_ClosedRect.Height);

            if (m_iState == 2)//draw open
            {
                {
                    Vector2 loc0 = loc - new Vector2(m_ClosedRect.Width >> 1, m_ClosedRect.Height);

                    //draw background
                    Vector2 offset = new Vector2(11, 11);
                    batch.Draw(m_Texture, loc0 + offset, m_BackgroundRect, Color.White);

                    //draw guys
                    if (m_Zombies != null)
                    {
                        // Unreleased actors are drawn after the background and before the frame,
                        // so the frame overlaps them. Actors already released have left this list
                        // and are drawn by the level.
                        foreach (Actor z in m_Zombies)
                        {
                            z.Draw(batch, ViewLocation);
                        }
                    }

                    //draw frame                       
                    batch.Draw(m_Texture, loc0, m_FrameRect, Color.White);

                    //draw dooooooooor
                    {
                        Vector2 offset2 = new Vector2(-110, 12);
                        batch.Draw(m_Texture, loc0 + offset2, m_OpenRect, Color.White);
                    }
                }
            }
            else
            {
                if (m_iState == 1)//about to start
                {
                    // Scale oscillates between 0.985 and 1.015 around the sprite center. The
                    // half-height correction keeps the bottom edge nearly fixed. Example: at a
                    // scale of 1.015 the offset is 169 × -0.015 = -2.5, so the sprite shifts up
                    // about 1.3 pixels.
                    float doorBrinkScale = (float)System.Math.Sin(m_fDoorSizeSinOffset) * 0.015f + 1.0f;
                    float offCenterOffset = m_ClosedRect.Height * (1 - doorBrinkScale);
                    Vector2 offScreenOffset = new Vector2(m_ClosedRect.Width >> 1, m_ClosedRect.Height >> 1);
                    batch.Draw(m_Texture, origLoc + offScreenOffset + new Vector2(0, offCenterOffset * 0.5f),
                        m_ClosedRect, Color.White, 0f, offScreenOffset, doorBrinkScale, SpriteEffects.None, 0f);
                }
                else
                {
                    batch.Draw(m_Texture, origLoc, m_ClosedRect, Color.White);
                }
            }

        }

        #endregion


        #region spawn control



        //==============================================================
        /// <summary>
        /// Prepare the spawn, initialize everything
        /// </summary>
        protected override void OnSpawnAboutToStart()
        {            

            // Unlike the roller coaster, the base call comes first, and the actors are built right
            // after the state changes to warning.
            base.OnSpawnAboutToStart();

            //add the spawned zombies
            m_Zombies = new List<Actor>();
            foreach (SpawnRecord r in m_SpawnList)
            {
                Actor a = Spawn(r);                
                // Each waiting actor gets a horizontal offset from -15 to +14 and a random facing,
                // and is tinted gray until it is released.
                a.Location = m_SpawnPoint + new Vector2(Game1.Instance.Rand.Next(30) - 15, 0);                
                a.Flipped = Game1.Instance.Rand.Next(100) < 50;
                m_Zombies.Add(a);

                //recursively color them...
                foreach (ActorPart p in a.ActorParts)
                {
                    p.ChangeColorRecursive(Color.Gray);
                }
            }

            // Reversed so the actor built from the last record is released first, as in the roller
            // coaster.
            m_Zombies.Reverse();
        }


        //==============================================================
        /// <summary>
        /// Release zombies!
        /// </summary>
        protected override void OnStartSpawn()
        {
            base.OnStartSpawn();
            Game1.Instance.Audio.PlayCue("DoorOpen");
        }

        protected override void OnSpawnZombie(SpawnRecord r)
        {
            //pull out the zombie
            Actor a = m_Zombies[0];
            // Takes the next waiting actor instead of creating one from the record, moves it onto
            // the exact spawn point, restores white coloring and adds it to the level.
            m_Zombies.RemoveAt(0);

            //add it to the scene
            a.Location = m_SpawnPoint;

            //remove color
            foreach (ActorPart p in a.ActorParts)
            {
                p.ChangeColorRecursive(Color.White);
            }

            Game1.Instance.CurrentGameLevel.AddActor(a);
        }

        protected override void OnSpawnFinished()
        {
            base.OnSpawnFinished();
            // The close sound plays after the state is already set to finished.
            Game1.Instance.Audio.PlayCue("DoorClose");
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Uses the base schedule only for timing and velocity: every record, whatever its class,
    /// releases a Helicopter at the spawn point.
    /// </summary>
    public class HelicopterSpawner : ZombieSpawner
    {
        #region spawn control

        protected override void OnSpawnZombie(SpawnRecord r)
        {
            Helicopter h = new Helicopter();
            h.Location = m_SpawnPoint;
            h.Velocity = r.velocity;
            Game1.Instance.CurrentGameLevel.AddActor(h);
        }

        #endregion
    } 
}
