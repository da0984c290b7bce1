/*
 * Runs one playable level: Start builds per-level state from a Level description and the player's
 * persistent data, Update advances it each frame, and Draw renders it back to front. Update reads
 * input first. Unless the game is paused, it then merges queued actors, prunes removed ones, fires
 * zombie waves through named spawners, updates actors and effects, resolves player contact with
 * zombies and items, and checks for completion. Actors call back in through the intersection,
 * closest-actor, shooting, explosion and kill-reporting methods, all of which scan the shared
 * actor and barricade lists. Kills pile up into a combo that pays out 0.1 s after the last one,
 * and money and kill counts reach persistent data only in LevelCompleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ZombieP
{
    public class GameLevel
    {

        /// <summary>
        /// Level description passed to Start; supplies layers, spawners, waves, weapons, start
        /// position and size, and is shut down when a different level starts.
        /// </summary>
        protected Level         m_LevelDesc;

        /// <summary>
        /// Gates both Update and Draw; set only at the end of Start's setup and cleared by
        /// ClearLevel.
        /// </summary>
        protected bool          m_bGameStarted;

        /// <summary>
        /// Shared collision object looked up from Game1.LevelCollisions by the level's collision
        /// key and re-initialised on every Start.
        /// </summary>
        protected LevelCollision m_collision;
      
        protected Veldetor       m_player;

        protected Texture2D     m_Background;
        /// <summary>
        /// Top-left corner of the visible area in world coordinates; every Draw call subtracts it
        /// to get screen positions.
        /// </summary>
        protected Vector2       m_viewLocation;

        /// <summary>
        /// Index of the next wave in LevelDesc.ZombieWaves that has not yet been handed to its
        /// spawners.
        /// </summary>
        protected int           m_WaveIndex;

        /// <summary>
        /// Seconds since Start, advanced only while unpaused; wave times and the fade-in are
        /// measured against it.
        /// </summary>
        protected float         m_fLevelTime;

        /// <summary>
        /// Money earned in this run, kept apart from persistent money until LevelCompleted adds it.
        /// </summary>
        protected int           m_iLevelMoney;
        protected int           m_iLevelZombiesKilled;

        /// <summary>
        /// Seconds since the last reported kill; when it passes 0.1 with a non-zero combo count,
        /// the combo is paid out.
        /// </summary>
        protected float         m_fLastZombieKilledTime;
        protected int           m_iKilledZombiesComboCount;
        protected int           m_iKilledZombiesMoneyReward;
        /// <summary>
        /// Sum of kill positions during the current combo, divided by the combo count at payout to
        /// place the reward text.
        /// </summary>
        protected Vector2       m_KilledZombiesCenter;

        protected bool          m_bLevelCompleted;
        /// <summary>
        /// Accumulates time while every completion condition holds; LevelCompleted runs once it
        /// reaches 2 seconds.
        /// </summary>
        protected float         m_fLevelCompletedTime;

        protected bool          m_bPlayerDead;

        protected bool          m_bPause;

        /// <summary>
        /// Denominator of the progress bar and of the all-zombies-killed checks; starts at the
        /// level's count and grows with each AddSpawnedZombie.
        /// </summary>
        protected int           m_ZombieCount;

        /// <summary>
        /// Whether the HUD shows the wave countdown and incoming counts; turned off once the last
        /// wave's spawns have all passed.
        /// </summary>
        protected bool          m_bShowZombiesTime;
        /// <summary>
        /// Seconds until the next spawn the HUD counts down to, recalculated each frame in
        /// UpdateZombieWaves.
        /// </summary>
        protected float         m_fTimeToWave;
        protected int           m_iIncomingZombies;
        protected int           m_iIncomingHumans;

        /// <summary>
        /// Wave the countdown currently tracks, separate from m_WaveIndex, which tracks waves
        /// already triggered; null when there are no waves or the level is complete.
        /// </summary>
        protected ZombieWave    m_currentWave;
        protected bool          m_bFirstZombiesTime;
        /// <summary>
        /// Phase fed to Math.Sin for the pulsing countdown colours; it advances faster when a wave
        /// is close.
        /// </summary>
        protected float         m_fZombiesTimeSinOffset;

        protected BulletCaseMgr m_BulletCaseMgr;

        /// <summary>
        /// Ensure each warning text is added only once; the survivor flag is re-armed whenever no
        /// humans are incoming.
        /// </summary>
        protected bool          m_bWarningTextShown;
        protected bool          m_bSurvivorWarningShown;

        /// <summary>
        /// Human whose death ended the run; while set, the camera follows it instead of the player.
        /// </summary>
        protected Actor         m_HumanKilled;
        
        /// <summary>
        /// Money figure the HUD shows, which climbs towards the real total instead of jumping.
        /// </summary>
        protected float         m_fCurrentHUDMoney;

        /// <summary>
        /// Throttles the nearby-barricade search to every 0.25 s and drives the grab icon's pulsing
        /// scale.
        /// </summary>
        protected float         m_fGrabBarricadeCheckTime;
        protected float         m_fGrabBarricadeIconSinOffset;
        protected Barricade     m_BarricadeToGrab;

        /// <summary>
        /// Actors in update and draw order: earlier entries are drawn first, so they appear beneath
        /// later ones.
        /// </summary>
        protected List<Actor>                   m_Actors;
        /// <summary>
        /// Actors queued by AddActor and merged into m_Actors at the start of the next unpaused
        /// Update.
        /// </summary>
        protected List<Actor>                   m_NewActors;
        protected List<Barricade>               m_Barricades;
        protected List<FXEffect>                m_Effects;
        protected List<FXEffect>                m_Splatters;
        protected List<BaseText>                m_Texts;
        /// <summary>
        /// Spawners keyed by their Name, so wave spawn setups can refer to them by string.
        /// </summary>
        protected Dictionary<string, ZombieSpawner> m_Spawners;
        /// <summary>
        /// Kill counts per class for this run, merged into persistent kill stats on completion.
        /// </summary>
        protected Dictionary<Type, int>         m_KillStats;

        /// <summary>
        /// Layer instances built from the level's layer descriptions; background layers are drawn
        /// before actors, foreground layers just before them, and on-top layers after them.
        /// </summary>
        protected List<LevelLayer>              m_BackgroundLayers;
        protected List<LevelLayer>              m_ForegroundLayers;
        protected List<LevelLayer>              m_OnTopLayers;

        /// <summary>
        /// Button and key states from the previous frame, compared with the current state to detect
        /// the frame a button is first pressed.
        /// </summary>
        protected bool          m_bDPadLeftDown;
        protected bool          m_bDPadRightDown;
        protected bool          m_bStartDown;
        protected bool          m_bCycleWeaponDown;

        protected bool          m_bButtonADown;
        /// <summary>
        /// Last scroll wheel value; the difference from the current value gives the wheel movement
        /// since the previous frame.
        /// </summary>
        protected int           m_iMouseWheel;

        protected Vector2       m_FreeCamPos;

        protected SpriteDef     m_Crosshair;

        /// <summary>
        /// Mouse position in viewport units, clamped to the viewport; it sets the crosshair
        /// position and, plus m_viewLocation, the world aim point.
        /// </summary>
        protected Vector2       m_ScreenMouse;

        protected bool          m_bButtonXDown;
        protected bool          m_bButtonBDown;

        protected bool          m_bMouseLeftButtonDisabled; //Mouse left button disabled until is released after pausing the game.

        protected bool          m_bMsgShown = false;

        public LevelCollision Collision
        {
          get { return m_collision; }
        }

        public Veldetor Player
        {
            get { return m_player; }
        }

        public List<Actor> Actors
        {
            get { return m_Actors; }
        }

        public List<Barricade> Barricades
        {
            get { return m_Barricades; }
        }

        public BulletCaseMgr BulletCaseMgr
        {
            get { return m_BulletCaseMgr; }
        }

        public Vector2 LevelSize
        {
            get { return m_LevelDesc.LevelSize; }
        }

        public Level LevelDesc
        {
            get { return m_LevelDesc; }
        }

        public bool IsLevelCompleted
        {
            get { return m_bLevelCompleted; }
        }

        public bool IsPlayerDead
        {
            get { return m_bPlayerDead; }
        }
        public int LevelMoney
        {
            get { return m_iLevelMoney; }
        }

        public Dictionary<Type, int> KillStats
        {
            get { return m_KillStats; }
        }

        public Vector2 ScreenMouse
        {
            get { return m_ScreenMouse; }
        }

        /// <summary>
        /// Only fetches the crosshair sprite; all level state stays unset until Start runs.
        /// </summary>
        public GameLevel()
        {
            m_bGameStarted      = false;
            m_Crosshair         = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Crosshair01);
        }

        /// <summary>
        /// Tears down the running level: stops every actor's sounds and resets spawners before the
        /// lists are emptied and released. The null checks let it run before any Start. Lists other
        /// than actors and spawners are left for Start to replace.
        /// </summary>
        public void ClearLevel()
        {
            if (m_Actors != null)
            {
                foreach (Actor actor in m_Actors)
                {
                    actor.StopSounds();
                }
            }

            if (m_Spawners != null)
            {
                foreach (ZombieSpawner spawner in m_Spawners.Values)
                {
                    spawner.Reset();
                }
            }
            
            if (m_Actors != null)
                m_Actors.Clear();
            if (m_Spawners != null)
                m_Spawners.Clear();
            m_bGameStarted = false;
            m_Actors = null;
            m_Spawners = null;

            m_BarricadeToGrab = null;
        }

        /// <summary>
        /// Sets up a fresh run of the level. ClearLevel must come first so the previous actors and
        /// spawners are silenced and released before new collections replace them. When bIsRestart
        /// is false and the level has a begin screen, that screen opens and the game starts paused;
        /// otherwise gameplay audio fades in immediately.
        /// </summary>
        public void Start(Level level, bool bIsRestart)
        {
            ClearLevel();

            Game1.Instance.Audio.StopMusic();

            m_Actors = new List<Actor>();
            m_NewActors = new List<Actor>();
            m_Effects = new List<FXEffect>();
            m_Splatters = new List<FXEffect>();
            m_Barricades = new List<Barricade>();
            m_Texts = new List<BaseText>();
            m_Spawners = new Dictionary<string, ZombieSpawner>();

            // Shuts down the previous description before the new one initialises; if the same
            // level is restarted, it is shut down and then initialised again.
            if (m_LevelDesc != null)
            {
                m_LevelDesc.ShutdownLevel();
            }

            m_LevelDesc = level;
            m_LevelDesc.InitLevel();

            m_BackgroundLayers = new List<LevelLayer>();
            if (m_LevelDesc.BackgroundLayers != null)
            {
                foreach (LevelLayerDesc layer in m_LevelDesc.BackgroundLayers)
                {
                    m_BackgroundLayers.Add(new LevelLayer(layer));
                }
            }
            m_ForegroundLayers = new List<LevelLayer>();
            if (m_LevelDesc.ForegroundLayers != null)
            {
                foreach (LevelLayerDesc layer in m_LevelDesc.ForegroundLayers)
                {
                    m_ForegroundLayers.Add(new LevelLayer(layer));
                }
            }
            m_OnTopLayers = new List<LevelLayer>();
            if (m_LevelDesc.OnTopLayers != null)
            {
                foreach (LevelLayerDesc layer in m_LevelDesc.OnTopLayers)
                {
                    m_OnTopLayers.Add(new LevelLayer(layer));
                }
            }
            // The collision set is shared between levels through the static dictionary, so Init
            // resets it for this run.
            m_collision = Game1.LevelCollisions[m_LevelDesc.LevelCollision];

            m_collision.Init();

            // Each spawner is reset and stored under its name; a second spawner with the same name
            // replaces the first in the dictionary.
            foreach (ZombieSpawner spawner in m_LevelDesc.ZombieSpawners)
            {
                spawner.Reset();
                m_Spawners[spawner.Name] = spawner;
            }
            // Level actors go in before the player, so the player is appended last and drawn above
            // them.
            foreach (Actor actor in m_LevelDesc.LevelActors)
            {
                m_Actors.Add(actor);
            }

            m_BulletCaseMgr = new BulletCaseMgr();

            m_viewLocation  = m_LevelDesc.StartPosition;

            m_player = new Veldetor(Game1.Instance.PersistentData);
            m_player.Location = m_viewLocation;
            m_Actors.Add(m_player);


            // After the inventory is cleared, each level weapon either adds its ammo to a weapon
            // of the same class already added in this loop or creates a new instance with
            // Activator. A new instance's ammo comes from its own constructor, not from the listed
            // weapon.
            m_player.ClearWeapons();
            Weapon weapon = null;
            foreach (Weapon wea in m_LevelDesc.LevelWeapons)
            {

                Weapon _weapon = m_player.GetWeaponByClass(wea.GetType());
                if (_weapon != null)
                {
                    _weapon.Ammo += wea.Ammo;
                }
                else
                {
                    _weapon = (Weapon)Activator.CreateInstance(wea.GetType());
                    m_player.AddWeapon(_weapon);
                }

                weapon = _weapon;
            }
            // The last weapon in the level list becomes current; with an empty list, the player's
            // first weapon is used.
            m_player.SetCurrentWeapon(weapon == null ? m_player.GetFirstWeapon() : weapon);

            m_bGameStarted      = true;
            m_WaveIndex         = 0;
            m_fLevelTime        = 0.0f;
            m_iLevelMoney       = 0;
            m_iLevelZombiesKilled = 0;
            m_fLastZombieKilledTime = 0.0f;
            m_iKilledZombiesComboCount = 0;
            m_iKilledZombiesMoneyReward = 0;
            m_KilledZombiesCenter = Vector2.Zero;
            m_bLevelCompleted   = false;
            m_bPlayerDead       = false;
            // Initial total, which AddSpawnedZombie raises as more zombies appear.
            m_ZombieCount       = m_LevelDesc.GetZombieCount();
            m_bShowZombiesTime  = true;
            m_bFirstZombiesTime = true;
            m_fLevelCompletedTime = 0.0f;

            m_bWarningTextShown = false;
            m_bSurvivorWarningShown = false;

            m_HumanKilled               = null;
            // The HUD counter starts at persistent money, so the level's earnings are counted up
            // on screen from there.
            m_fCurrentHUDMoney          = Game1.Instance.PersistentData.Money;

            m_KillStats = new Dictionary<Type, int>();

            m_bMsgShown = false;
        
            m_BarricadeToGrab = null;

            m_bMouseLeftButtonDisabled = false;

            // Countdown tracking starts at the first wave; with no waves the countdown block in
            // UpdateZombieWaves is skipped entirely.
            if (m_LevelDesc.ZombieWaves.Count > 0)
            {
                m_currentWave       = m_LevelDesc.ZombieWaves[0];
            }
            else
            {
                m_currentWave       = null;
            }

            m_Texts.Add(new LevelText(m_LevelDesc.LevelId));

            m_bPause            = false;

            if (!bIsRestart && m_LevelDesc.BeginScreen != null)
            {
                // The begin screen type is created through its parameterless constructor, and the
                // level stays paused until that screen unpauses it.
                Screen _screen = (Screen)Activator.CreateInstance(m_LevelDesc.BeginScreen);
                Game1.Instance.OpenScreen(_screen);
                Pause();
            }
            else
            {
                Game1.Instance.Audio.FadeInGameCategory();
                Game1.Instance.Audio.FadeOutMenuCategory();
                PlayLevelMusic();
            }
        }

        public void PlayLevelMusic()
        {
        }

        public void Update(float fDeltaTime)
        {
            // Caps a long frame at 0.1 s so a stall does not move actors or timers in one large
            // step; a 0.5 s hitch advances only 0.1 s.
            fDeltaTime = Math.Min(fDeltaTime, 0.1f);

            if (m_bGameStarted)
            {
                // Input is read even while paused so the previous-frame button states stay
                // current; the input methods return before gameplay actions when paused.
                UpdateInput(fDeltaTime);

                if (!m_bPause)
                {
                    // Losing window focus opens the pause menu; the menu is expected to set the
                    // pause flag so this does not repeat every frame.
                    if (!Game1.Instance.IsActive)
                    {
                        //Locates App Focus
                        OpenPauseScreen();
                    }

                    m_fLevelTime += fDeltaTime;

                    //Barricade grabbing
                    m_fGrabBarricadeCheckTime           += fDeltaTime;
                    // The grab icon pulses at 5 radians per second, and its phase is reset to zero
                    // whenever no barricade is in range.
                    m_fGrabBarricadeIconSinOffset       += fDeltaTime * 5.0f;
                    // The barricade search runs in test mode, which only finds the nearest
                    // barricade within reach and takes nothing.
                    if (m_fGrabBarricadeCheckTime >= 0.25f)
                    {
                        m_BarricadeToGrab               = GrabBarricade(true);
                        m_fGrabBarricadeCheckTime       = 0.0f;
                        if (m_BarricadeToGrab == null)
                            m_fGrabBarricadeIconSinOffset   = 0.0f;
                    }
                    //End Barricade grabbing

                    Vector2 targetviewlocation = m_player.Location - new Vector2(0, 128);
                    // After a human's death, the camera target moves to that human so the death is
                    // in view.
                    if (m_HumanKilled != null)
                        targetviewlocation = m_HumanKilled.Location - new Vector2(0, 128);

                    // Centres the target 128 units above the feet by subtracting half the viewport
                    // and moves a fraction 5×dt of the way each frame; at 60 fps that is about 8%
                    // of the remaining distance.
                    m_viewLocation = Vector2.Lerp(m_viewLocation, new Vector2(targetviewlocation.X - (Game1.ViewportWidth >> 1), targetviewlocation.Y - (Game1.ViewportHeight >> 1)), 5.0f * fDeltaTime);

                    // Keeps the view inside the level so nothing past the level edges is shown.
                    m_viewLocation.X = MathHelper.Clamp(m_viewLocation.X, 0.0f, m_LevelDesc.LevelSize.X - Game1.ViewportWidth);
                    m_viewLocation.Y = MathHelper.Clamp(m_viewLocation.Y, 0.0f, m_LevelDesc.LevelSize.Y - Game1.ViewportHeight);

                    // Queued actors are merged here rather than added while m_Actors is being
                    // iterated. An item is inserted before the first player, zombie, barricade,
                    // grenade, mine or human, so it is drawn beneath them; if none exist, it is
                    // appended.
                    foreach (Actor actor in m_NewActors)
                    {
                        if (actor is Item)
                        {
                            bool bOk = false;
                            for (int i=0; i<m_Actors.Count; i++)
                            {
                                Actor a = m_Actors[i];
                                if (a is Veldetor || a is Zombie || a is Barricade || a is Grenade || a is Mine || a is Human)
                                {
                                    bOk = true;
                                    m_Actors.Insert(i, actor);
                                    break;
                                }
                            }
                            if (!bOk)
                                m_Actors.Add(actor);
                        }
                        else
                        {
                            m_Actors.Add(actor);
                        }
                    }
                    m_NewActors.Clear();

                    // Removes actors flagged RemoveFromWorld, advancing the index only when
                    // nothing is removed. A zombie removed this frame still sets the zombie flag,
                    // so completion cannot be detected on the frame it leaves.
                    int a2 = 0;
                    bool bHaveZombiesActors = false;
                    while (a2 < m_Actors.Count)
                    {
                        if (m_Actors[a2] is Zombie)
                            bHaveZombiesActors = true;

                        if (m_Actors[a2].RemoveFromWorld)
                            m_Actors.RemoveAt(a2);
                        else
                            a2++;
                    }
                    a2 = 0;
                    // Barricades with no health left are dropped from the list; this is also how
                    // BlockIntersection's destroyed barricades disappear.
                    while (a2 < m_Barricades.Count)
                    {
                        if (m_Barricades[a2].Health <= 0.0f)
                            m_Barricades.RemoveAt(a2);
                        else
                            a2++;
                    }

                    // Waves are triggered before spawners update, so a wave that falls due this
                    // frame starts its spawners in the same frame.
                    UpdateZombieWaves(fDeltaTime);

                    bool bSpawningZombies = false;
                    foreach (ZombieSpawner spawner in m_Spawners.Values)
                    {
                        spawner.Update( fDeltaTime);
                        if (spawner.IsActive)
                            bSpawningZombies = true;
                    }
                    foreach (Barricade barricade in m_Barricades)
                    {
                        barricade.Update(fDeltaTime);
                    }

                    // Nearest unpicked item and nearest touching zombie are gathered in the same
                    // pass that updates the actors; the comparisons use squared distances to avoid
                    // square roots.
                    Item closestitem = null;
                    float sqritemdist = 0.0f;

                    Zombie closestzombietotouch = null;
                    float sqrzombietouchdist = 0.0f;

                    foreach (Actor actor in m_Actors)
                    {
                        actor.Update(fDeltaTime);

                        if (actor is Item)
                        {
                            Item item = (Item)actor;
                            if (!item.Picked)
                            {
                                float sqrDist = Vector2.DistanceSquared(m_player.Location, actor.Location);

                                if (closestitem == null || sqrDist < sqritemdist)
                                {
                                    closestitem  = item;
                                    sqritemdist = sqrDist;
                                }
                            }
                        }
                        else if (actor is Zombie)
                        {
                            Zombie zombie = (Zombie)actor;
                            if (zombie.TouchKill && zombie.Health > 0.0f)
                            {
                                // Contact is measured from the middle of the player's body, half
                                // the collision height above the feet.
                                Vector2 center = m_player.Location - new Vector2(0,m_player.CollisionHeight*0.5f);
                                // Ordinary zombies are measured centre to centre against their
                                // bounding sphere. Clowns are measured against their vertical body
                                // segment and replace any earlier candidate whenever within range
                                // (50 units when flying, 100 otherwise), without comparing to the
                                // current best.
                                if (!(zombie is ZombieClown))
                                {
                                    Vector2 zombienode = zombie.Location + zombie.BSphereOrigin;
                                    float sqrdist = Vector2.DistanceSquared(center, zombienode);

                                    if (closestzombietotouch == null || sqrdist < sqrzombietouchdist)
                                    {
                                        closestzombietotouch    = zombie;
                                        sqrzombietouchdist      = sqrdist;
                                    }
                                }
                                else
                                {
                                    Vector2 zombiepos = zombie.Location;
                                    Vector2 zombipos2 = zombiepos - new Vector2(0, zombie.CollisionHeight);

                                    float sqrdist = MathUtils.SqDistPointSegment(zombiepos, zombipos2, center);

                                    if (((ZombieClown)zombie).IsFlying())
                                    {
                                        if (sqrdist < 50.0f*50.0f)
                                        {
                                            closestzombietotouch    = zombie;
                                            sqrzombietouchdist      = sqrdist;
                                        }
                                    }
                                    else
                                    {
                                        if (sqrdist < 100.0f*100.0f)
                                        {
                                            closestzombietotouch    = zombie;
                                            sqrzombietouchdist      = sqrdist;
                                        }
                                    }
                                }

                            }
                        }
                    }
                    // Every candidate must also lie inside the zombie's own bounding sphere radius
                    // before contact counts.
                    if (closestzombietotouch != null && sqrzombietouchdist < closestzombietotouch.BSphereRadius * closestzombietotouch.BSphereRadius)
                    {
                        // Bumper cars hurt only inside 80% of their radius; with radius 50 the
                        // threshold is 40, i.e. a squared distance under 1600. Bumper cars and
                        // clowns deal radial damage instead of killing outright.
                        if (closestzombietotouch is ZombieBumperCar)
                        {
                            float safedistance = closestzombietotouch.BSphereRadius * 0.8f;
                            if (!m_bPlayerDead && sqrzombietouchdist < safedistance * safedistance)
                            {
                                m_player.ApplyRadialDamage(100.0f, 100.0f, m_player.Location);
                            }
                        }
                        else if (closestzombietotouch is ZombieClown)
                        {
                            if (!m_bPlayerDead)
                            {
                                m_player.ApplyRadialDamage(100.0f, 100.0f, m_player.Location);
                            }

                        }
                        else
                        {
                            // Any other zombie kills the player at once, and the player is moved
                            // to the end of the actor list so the death is drawn above everything
                            // else.
                            PlayerDead(PlayerDeadScreen.EDeadCause.DEAD_ZOMBIE, closestzombietotouch, m_player);
                            PutActorOnTop(m_player);
                        }
                    }

                    // Only one item can be picked per frame: the nearest one, and only when the
                    // player is inside its bounding radius.
                    if (!m_bPlayerDead && closestitem != null && sqritemdist < closestitem.BSphereRadius * closestitem.BSphereRadius)
                    {
                        closestitem.PickItem(m_player);
                    }


                    m_BulletCaseMgr.Update(fDeltaTime);


                    // Effects, splatters and texts return false from Update when finished and are
                    // removed in place; the index advances only when an element stays.
                    int e = 0;
                    while (e < m_Effects.Count)
                    {
                        if (m_Effects[e].Update(fDeltaTime))
                        {
                            e++;
                        }
                        else
                        {
                            m_Effects.RemoveAt(e);
                        }
                    }

                    e = 0;
                    while (e < m_Splatters.Count)
                    {
                        if (m_Splatters[e].Update(fDeltaTime))
                        {
                            e++;
                        }
                        else
                        {
                            m_Splatters.RemoveAt(e);
                        }
                    }

                    e = 0;
                    while (e < m_Texts.Count)
                    {
                        if (m_Texts[e].Update(fDeltaTime))
                        {
                            e++;
                        }
                        else
                        {
                            m_Texts.RemoveAt(e);
                        }
                    }

                    // The level completes only when no combo is waiting for payout, no zombie
                    // actors remain, no spawner is active and every wave has been triggered. The
                    // 2-second timer adds up over frames where this holds and is not reset when
                    // the conditions lapse.
                    if (!m_bLevelCompleted && m_iKilledZombiesComboCount == 0 && !bHaveZombiesActors && !bSpawningZombies)
                    {
                        if (m_WaveIndex >= m_LevelDesc.ZombieWaves.Count)
                        {
                            m_fLevelCompletedTime += fDeltaTime;
                            if (m_fLevelCompletedTime >= 2.0f)
                            {
                                LevelCompleted();
                            }
                        }
                    }


                    // The HUD money never lags more than 1000 behind the real total and otherwise
                    // climbs at 250 per second; with a total of 5000 and 3000 shown, it jumps to
                    // 4000 and reaches 5000 in 4 s. The clamp also snaps it down when the total is
                    // lower.
                    int tMoney = Game1.Instance.PersistentData.Money + m_iLevelMoney;
                    if (tMoney - m_fCurrentHUDMoney > 1000)
                        m_fCurrentHUDMoney = tMoney - 1000;

                    m_fCurrentHUDMoney = MathHelper.Clamp(m_fCurrentHUDMoney + fDeltaTime * 250, 0, tMoney);
                }

                // This runs outside the pause check, so a combo still pays out 0.1 s after the
                // last kill even if the game pauses in between.
                m_fLastZombieKilledTime += fDeltaTime;
                if (m_fLastZombieKilledTime >= 0.1f && m_iKilledZombiesComboCount > 0)
                    ProcessKilledZombies();
            }
        }

        /// <summary>
        /// Draws in layer order: background layers, splatters, spawners, foreground layers, actors,
        /// barricades, actors' foreground passes, bullet cases, on-top layers, then effects. The
        /// fade or HUD and the floating texts come last.
        /// </summary>
        public void Draw(SpriteBatch batch)
        {
            if (m_bGameStarted)
            {
                List<Actor> foregrounddrawnpcs = new List<Actor>();

                foreach (LevelLayer layer in m_BackgroundLayers)
                {
                    layer.Draw(batch, m_viewLocation);
                }

                foreach (FXEffect splatter in m_Splatters)
                {
                    splatter.Draw(batch, m_viewLocation);
                }
                foreach (ZombieSpawner spawner in m_Spawners.Values)
                {
                    spawner.Draw(batch, m_viewLocation);
                }

                foreach (LevelLayer layer in m_ForegroundLayers)
                {
                    layer.Draw(batch, m_viewLocation);
                }

                foreach (Actor actor in m_Actors)
                {
                    // Actors with a DrawCoordinator are skipped here; their drawing is left to
                    // that coordinator. Actors with a foreground pass are collected so that pass
                    // runs after all barricades.
                    if (actor.Visible && actor.DrawCoordinator == null)
                    {
                        actor.Draw(batch, m_viewLocation);

                        if (actor.HasForegroundDraw)
                            foregrounddrawnpcs.Add(actor);
                    }

                }

                foreach (Barricade barricade in m_Barricades)
                {
                    // Grabbed barricades are left out because the player is carrying them.
                    if (!barricade.IsGrabbed && barricade.DrawCoordinator == null)
                    {
                        barricade.Draw(batch, m_viewLocation);
                    }
                }

                foreach (Actor actor in foregrounddrawnpcs)
                {
                    actor.ForegroundDraw(batch, m_viewLocation);
                }

                m_BulletCaseMgr.Draw(batch, m_viewLocation);

                foreach (LevelLayer layer in m_OnTopLayers)
                {
                    layer.Draw(batch, m_viewLocation);
                }
                foreach (FXEffect effect in m_Effects)
                {
                    effect.Draw(batch, m_viewLocation);
                }

                // The fade holds full black for the first second and then fades linearly to clear
                // by 2 s; at 1.5 s the black alpha is 0.5. The HUD appears only after the fade,
                // and not once the player is dead or the level is complete.
                if (!m_bPlayerDead)
                {
                    //Draw Fade In
                    if (m_fLevelTime < 2)
                    {
                        float fFade = (1.0f - Math.Max(m_fLevelTime - 1.0f, 0.0f));
                        Game1.Instance.DrawFade(MathUtils.CreateColor(Color.Black, fFade), batch);
                    }
                    else if (!m_bLevelCompleted)
                    {
                        DrawHUD(batch);
                    }
                }
                // Floating texts are hidden while paused, so they do not draw over the menu.
                if (!m_bPause)
                {
                    foreach (BaseText text in m_Texts)
                    {
                        text.Draw(m_viewLocation);
                    }
                }
            }
        }

        /// <summary>
        /// Humans and clowns are inserted directly just before the player so they are drawn under
        /// the player. Other actors wait in m_NewActors until the next unpaused Update. A direct
        /// insert assumes the player is in the list; IndexOf returns -1 otherwise.
        /// </summary>
        public void AddActor(Actor actor)
        {
            if (actor is Human)
            {
                int index = m_Actors.IndexOf(m_player);
                m_Actors.Insert(index, actor);
            }
            else if (actor is ZombieClown)
            {
                int index = m_Actors.IndexOf(m_player);
                m_Actors.Insert(index, actor);
            }
            else
            {
                m_NewActors.Add(actor);
            }
        }

        /// <summary>
        /// Raises the kill target together with the actor, so the progress bar and completion
        /// checks include zombies spawned during play.
        /// </summary>
        public void AddSpawnedZombie(Actor actor)
        {
            AddActor(actor);
            m_ZombieCount++;
        }
        /// <summary>
        /// Moves an actor to the end of the list so it is drawn last, above all others.
        /// </summary>
        private void PutActorOnTop(Actor actor)
        {
            m_Actors.Remove(actor);
            m_Actors.Add(actor);
        }
        public void AddBarricade(Barricade barricade)
        {
            m_Barricades.Add(barricade);
        }

        public void AddSplatterEffect(FXEffect effect)
        {
            m_Splatters.Add(effect);
        }

        public void AddEffect(FXEffect effect)
        {
            m_Effects.Add(effect);
        }

        public void AddText(BaseText text)
        {
            m_Texts.Add(text);
        }


        /// <summary>
        /// Casts a 10000-unit ray and returns the world point where it stops, or the far end if
        /// nothing is hit. The nearest hit is found among world geometry and the body parts of
        /// visible, living zombies, humans, mines and grenades. A cheap sphere-to-segment test
        /// filters actors before the per-part intersection. Once every zombie has been killed,
        /// bullets still stop at targets but deal no damage.
        /// </summary>
        public Vector2 ShotBullet(Vector2 origin, Vector2 direction, float fDamageMultiplier, int impactParticles)
        {
            bool AllZombiesKilled       = m_iLevelZombiesKilled >= m_ZombieCount;

            float t                     = 0.0f;
            Vector2 p                   = Vector2.Zero;

            float mint                  = 0.0f;
            Vector2 minp                = Vector2.Zero;
            
            Vector2 segend              = origin + direction * 10000.0f;

            Vector2 normal              = Vector2.Zero;
            
            // The world hit, if any, becomes the starting best; an actor part replaces it only
            // with a smaller t.
            bool bHit = BulletIntersection(origin, segend, out t, out p, out normal);
            if (bHit)
            {
                mint = t;
                minp = p;
            }

            ActorPart minpart = null;

            foreach (Actor actor in m_Actors)
            {
                if (!((actor is Zombie) || (actor is Human) || (actor is Mine) || (actor is Grenade)))
                    continue;

                if (!actor.Visible)
                    continue;

                if (actor.Health <= 0.0f)
                    continue;

                Vector2 bspheroff = actor.BSphereOrigin;
                Vector2 actorpos  = actor.Location + bspheroff;

                if (MathUtils.SqDistPointSegment(origin, segend, actorpos) <= actor.BSphereRadius * actor.BSphereRadius)
                {
                    ActorPart part = actor.SegmentIntersection(origin, segend, out t, out p);
                    if (part != null)
                    {
                        if (!bHit || t < mint)
                        {
                            mint = t;
                            minp = p;
                            bHit = true;
                            minpart = part;
                        }
                    }
                }
            }

            if (bHit)
            {
                segend = minp;

                if (minpart != null && !AllZombiesKilled)
                {
                    minpart.Owner.ApplyBulletHit(minpart, segend, direction, fDamageMultiplier);
                }

                // Ricochet sound and debris only play when the bullet stopped on world geometry;
                // that is the only case where the surface normal comes from the hit.
                if (minpart == null)
                {
                    Game1.Instance.Audio.PlayCue("Ricochet");
                    AddEffect(new BullectImpactEffect(impactParticles, segend, normal, 0.6f, new Color(0,0,0), 1.0f, 200.0f, 300.0f, 3.0f));
                }
            }


            return segend;
        }

        /// <summary>
        /// Spawns the explosion's sound and visuals, then applies radial damage. The three extra
        /// blasts sit at a random angle, up to 64 units to the side and 0 to 128 units above the
        /// centre, because the sine term is forced negative. They start at delays of 0.075, 0.15
        /// and 0.225 s.
        /// </summary>
        public void Explosion(Vector2 location, float fCriticalDamageRadius, float fDamageRadius)
        {
            Game1.Instance.Audio.PlayCue("Explosion");

            AddSplatterEffect(new ExplosionDecal(location, 1.0f));
            AddEffect(new SmokeGrenadeEffect(location));
            AddEffect(new StoneExplosion(location, 60));
            AddEffect(new SparkEffect(location, null, 25, 100, Color.WhiteSmoke ));
           
            AddEffect(new Explosion( location, 0.0f));
            for (int i = 0; i < 3; i++)
            {
                float fRand = (float)(Game1.Instance.Rand.NextDouble() * (Math.PI*2.0) );
                AddEffect(new Explosion(location + new Vector2((float)Math.Cos(fRand)*64, -Math.Abs((float)Math.Sin(fRand)*128)), 0.075f * (i+1)));
            }
            AddEffect(new BullectImpactEffect(90, location, new Vector2(0, -1), 1.5f, Color.LightGoldenrodYellow, 1.0f, 200.0f, 600.0f, 2.0f ));

            // No damage is dealt once all zombies are killed. Within that check, actors whose feet
            // are inside fDamageRadius are damaged, and Ferris wheel actors and clowns are always
            // passed to ApplyRadialDamage whatever their distance, which leaves the range test to
            // them.
            bool AllZombiesKilled = m_iLevelZombiesKilled >= m_ZombieCount;

            if (!AllZombiesKilled)
            {
                foreach (Actor actor in m_Actors)
                {
                    float fDist = Vector2.DistanceSquared(location, actor.Location);
                    if (fDist < fDamageRadius * fDamageRadius || actor is FerriWheelActor || actor is ZombieClown)
                    {
                        actor.ApplyRadialDamage(fCriticalDamageRadius, fDamageRadius, location);
                    }
                }
            }
        }

        /// <summary>
        /// Movement test along v1 to v2. World blocking geometry is combined with barricades, each
        /// modelled as a 56-unit vertical segment rising from its location, and the nearest hit is
        /// kept. The moving barricade itself is ignored, and the player ignores barricades they are
        /// carrying. Zombies and humans also collide with the extra zombie-only geometry when
        /// nothing else was hit.
        /// </summary>
        public bool BlockIntersection(Actor owner, Vector2 v1, Vector2 v2, out float t, out Vector2 p, out Actor obstacle)
        { 
            t           = -1.0f;
            p           = Vector2.Zero;
            obstacle    = null;

            bool bHit = m_collision.BlockIntersection(v1, v2, out t, out p);

            float mindist = 0.0f;
            Vector2 minpoint = Vector2.Zero;
            Barricade closestbarricade = null;

            foreach (Barricade barricade in m_Barricades)
            {
                if (barricade == owner)
                    continue;

                if (owner is Veldetor && barricade.IsGrabbed)
                    continue;

                float t2            = 0.0f;
                Vector2 p2          = Vector2.Zero;

                Vector2 baseloc     = barricade.Location;
                Vector2 baseloc2    = baseloc - new Vector2(0, 56);
                if (MathUtils.SegmentIntersection(v1, v2, baseloc, baseloc2, out t2, out p2))
                {
                    if (closestbarricade == null || t2 < mindist)
                    {
                        mindist             = t2;
                        minpoint            = p2;
                        closestbarricade    = barricade;
                    }
                }
            }
            // A barricade counts only if it is closer than the world hit or there was none. A
            // zombie that destroys barricades takes away all of the barricade's health instead of
            // being stopped, and the destroyed barricade is removed in the next Update.
            if (closestbarricade != null)
            {
                if (!bHit || mindist < t)
                {
                    if (owner is Zombie && ((Zombie)owner).DestroyBarricades)
                    {
                        closestbarricade.TakeDamage(closestbarricade.Health);
                    }
                    else
                    {
                        bHit = true;
                        t = mindist;
                        p = minpoint;
                        obstacle = closestbarricade;
                    }
                }
            }

            if (!bHit)
            {
                if (owner is Zombie || owner is Human)
                    bHit = m_collision.ZombieBlockIntersection(v1, v2, out t, out p);
            }

            return bHit;
        }

        /// <summary>
        /// Thin pass-through to the level collision; only world geometry is tested, not actors or
        /// barricades.
        /// </summary>
        public bool BulletIntersection(Vector2 v1, Vector2 v2, out float t, out Vector2 p, out Vector2 n)
        {
            t = -1.0f;
            p = Vector2.Zero;

            bool bHit = m_collision.BulletIntersection(v1, v2, out t, out p, out n);

            return bHit;
        }

        /// <summary>
        /// Grenades collide with the same geometry as bullets. owner is not used, obstacle is
        /// always null, and the surface normal is discarded.
        /// </summary>
        public bool GrenadeIntersection(Actor owner, Vector2 v1, Vector2 v2, out float t, out Vector2 p, out Actor obstacle)
        {
            t = -1.0f;
            p = Vector2.Zero;
            obstacle = null;

            Vector2 v = Vector2.Zero;

            bool bHit = m_collision.BulletIntersection(v1, v2, out t, out p, out v);

            return bHit;
        }

        /// <summary>
        /// Rockets use exactly the grenade test.
        /// </summary>
        public bool RocketIntersection(Actor owner, Vector2 v1, Vector2 v2, out float t, out Vector2 p, out Actor obstacle)
        {
            return GrenadeIntersection(owner, v1, v2, out t, out p, out obstacle);
        }

        /// <summary>
        /// Finds the nearest living zombie or human, other than owner, whose body segment from feet
        /// up by CollisionHeight crosses v1 to v2. For grenades, mines and barricades, a SWAT
        /// zombie's segment is moved 48 units along its current velocity direction.
        /// </summary>
        public bool ZombieHumanIntersection(Actor owner, Vector2 v1, Vector2 v2, out float t, out Vector2 p, out Actor obstacle)
        {
            t = -1.0f;
            p = Vector2.Zero;
            obstacle = null;

            bool bhit = false;

            bool bIsGrenade = owner is Grenade || owner is Mine || owner is Barricade;

            foreach (Actor actor in m_Actors)
            {
                if (actor == owner || actor.Health <= 0.0f)
                    continue;

                if (!((actor is Zombie) || (actor is Human)))
                    continue;

                float t2 = 0.0f;
                Vector2 p2 = Vector2.Zero;

                Vector2 loc1 = actor.Location;

                if (bIsGrenade && actor is ZombieSwat)
                {
                    Vector2 V = actor.Velocity;
                    V.Normalize();
                    loc1 += V * 48.0f;
                }

                Vector2 loc2 = loc1 - new Vector2(0, actor.CollisionHeight);
                if (MathUtils.SegmentIntersection(v1, v2, loc1, loc2, out t2, out p2))
                {
                    if (!bhit || t2 < t)
                    {
                        t           = t2;
                        p           = p2;
                        bhit        = true;
                        obstacle    = actor;
                    }
                }
            }

            return bhit;
        }

        /// <summary>
        /// Returns the squared distance from location to the nearest human body segment, or -1 with
        /// closest null when there is none. Unlike ClosestZombie, no health check is made here.
        /// </summary>
        public float ClosestHuman(Actor owner, Vector2 location, out Actor closest)
        {
            closest = null;

            float mindist = -1.0f;

            foreach (Actor actor in m_Actors)
            {
                if (actor == owner || !(actor is Human))
                    continue;

                Vector2 x = actor.Location;
                Vector2 y = x - new Vector2(0, actor.CollisionHeight);

                float dist = MathUtils.SqDistPointSegment(x, y, location);

                if (closest == null || dist < mindist)
                {
                    mindist = dist;
                    closest = actor;
                }
            }

            return mindist;
        }

        /// <summary>
        /// Same search as ClosestHuman, limited to living zombies; callers must treat -1 as no
        /// zombie found.
        /// </summary>
        public float ClosestZombie(Actor owner, Vector2 location, out Actor closest)
        {
            closest = null;

            float mindist = -1.0f;

            foreach (Actor actor in m_Actors)
            {
                if (actor == owner || !(actor is Zombie) || actor.Health <= 0.0f)
                    continue;

                Vector2 x = actor.Location;
                Vector2 y = x - new Vector2(0, actor.CollisionHeight);

                float dist = MathUtils.SqDistPointSegment(x, y, location);

                if (closest == null || dist < mindist)
                {
                    mindist = dist;
                    closest = actor;
                }
            }

            return mindist;
        }

        /// <summary>
        /// Nearest rocket target among humans, zombies, the player and helicopters, as a squared
        /// distance, or -1 when none. A helicopter counts only if the point lies in one of its part
        /// rectangles and then reports distance 0. Since no squared distance is below 0, that
        /// helicopter wins against every other candidate.
        /// </summary>
        public float ClosestRocketObstable(Actor owner, Vector2 location, out Actor closest)
        {
            closest     = null;

            float mindist = -1.0f;

            foreach (Actor actor in m_Actors)
            {
                if (actor == owner)
                    continue;

                if (!(actor is Human || actor is Zombie || actor is Veldetor || actor is Helicopter))
                    continue;

                if (actor is Helicopter)
                {
                    foreach (ActorPart part in actor.ActorParts)
                    {
                        if(CheckRocketAgainstActorPart(part, location))
                        {
                            mindist = 0.0f;
                            closest = actor;
                            // This break leaves only the part loop; the continue below skips the
                            // segment test for helicopters.
                            break;
                        }
                    }
                    continue;
                }


                Vector2 x           = actor.Location;
                Vector2 y           = x - new Vector2(0, actor.CollisionHeight);

                float dist = MathUtils.SqDistPointSegment(x, y, location);

                if (closest == null || dist < mindist)
                {
                    mindist = dist;
                    closest = actor;
                }
            }

            return mindist;
        }

        /// <summary>
        /// Depth-first test of a part and all its children. Each collision rectangle's X and Y are
        /// taken as its centre in the part's local space, moved to world space, and rebuilt as an
        /// axis-aligned box of the same size. The rocket point is truncated to integers before the
        /// containment test.
        /// </summary>
        private bool CheckRocketAgainstActorPart(ActorPart part, Vector2 rocketLocation)
        {
            foreach (Rectangle col in part.Collision)
            {
                Vector2 hitLoc = part.LocalToWorld(new Vector2(col.X, col.Y));

                Rectangle colw = new Rectangle((int)hitLoc.X - (col.Width >> 1), (int)hitLoc.Y - (col.Height >> 1), col.Width, col.Height);

                if (colw.Contains(new Point((int)rocketLocation.X, (int)rocketLocation.Y)))
                {
                    return true;
                }
            }

            foreach (ActorPart child in part.Childs)
            {
                if(CheckRocketAgainstActorPart(child, rocketLocation))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports a kill for the combo. Kills after the player's death are ignored. Each zombie's
        /// reward is scaled by the global multiplier and truncated to an integer on its own, and
        /// its position 90% of the way up its body is added to the centre sum.
        /// </summary>
        public void ZombieKilled(Zombie zombie)
        {
            if (!m_bPlayerDead )
            {
                m_iLevelZombiesKilled++;
                m_fLastZombieKilledTime = 0.0f;
                m_KilledZombiesCenter   += zombie.Location - new Vector2(0, zombie.CollisionHeight * 0.9f);
                m_iKilledZombiesComboCount++;
                m_iKilledZombiesMoneyReward += (int)(zombie.MoneyReward * Game1.Instance.MoneyMultiplier);

                Type zombieclass = zombie.GetKillClass();
                if (zombieclass != null)
                {
                    // Classes are counted under the type the zombie reports through GetKillClass;
                    // a null type is not counted.
                    if (!m_KillStats.Keys.Contains(zombieclass))
                        m_KillStats[zombieclass] = 1;
                    else
                        m_KillStats[zombieclass]++;
                }
            }
        }

        /// <summary>
        /// Pays out the combo that ZombieKilled built up. The reward is multiplied by the integer
        /// part of half the combo count, at least 1: 1 to 3 kills give ×1, 4 or 5 give ×2, 6 give
        /// ×3. Four kills worth 10 each pay 40×2 = 80.
        /// </summary>
        private void ProcessKilledZombies()
        {
            if (m_iKilledZombiesMoneyReward > 0)
            {
                m_iKilledZombiesMoneyReward *= (int)Math.Max(1, m_iKilledZombiesComboCount * 0.5f);

                // Turns the summed positions into their average so the reward text appears amid
                // the kills.
                m_KilledZombiesCenter /= m_iKilledZombiesComboCount;

                if (m_iKilledZombiesComboCount == 1)
                    m_Texts.Add(new MoneyRewardText(m_iKilledZombiesMoneyReward, m_KilledZombiesCenter));
                else
                    m_Texts.Add(new MultiZombieRewardText(m_iKilledZombiesComboCount, m_iKilledZombiesMoneyReward, m_KilledZombiesCenter)); 
            }
            
            // The combo money is always added, and all combo state is cleared so the next kill
            // starts a new combo.
            m_iLevelMoney               += m_iKilledZombiesMoneyReward;
            m_KilledZombiesCenter       =  Vector2.Zero;
            m_iKilledZombiesComboCount  = 0;
            m_iKilledZombiesMoneyReward = 0;
        }

        /// <summary>
        /// Pausing is refused once the level is complete, so the completion screen keeps menu audio
        /// without the pause flag being set.
        /// </summary>
        public void Pause()
        {
            if (!m_bLevelCompleted)
            {
                m_bPause = true;
                Game1.Instance.Audio.FadeOutGameCategory();
                Game1.Instance.Audio.FadeInMenuCategory();
            }
        }

        public void UnPause()
        {
            m_bPause = false;

            Game1.Instance.Audio.FadeInGameCategory();
            Game1.Instance.Audio.FadeOutMenuCategory();
        }

        /// <summary>
        /// Ends the run only once and only while zombies remain; after the last zombie dies, the
        /// player can no longer die. For a human's death with a known killer, the killed actor must
        /// be a Human, and the camera switches to it.
        /// </summary>
        public void PlayerDead(PlayerDeadScreen.EDeadCause cause, Actor killer, Actor killed)
        {
            bool AllZombiesKilled       = m_iLevelZombiesKilled >= m_ZombieCount;

            if (!m_bPlayerDead && !AllZombiesKilled)
            {
                m_bPlayerDead = true;
                Game1.Instance.OpenScreen(new PlayerDeadScreen(cause));
                Game1.Instance.Audio.PlayCue("HumanScream");
                if (cause == PlayerDeadScreen.EDeadCause.DEAD_ZOMBIE)
                {
                    m_player.SetKillerZombie(killer);
                }
                else if (cause == PlayerDeadScreen.EDeadCause.DEAD_HUMANDIE)
                {
                    if (killer != null)
                    {
                        Human human = (Human) killed;
                        human.SetKillerZombie(killer);
                        m_HumanKilled = killed;
                    }
                }
            }
        }

        /// <summary>
        /// Player movement and arm speed are cleared every frame before input is read, so the
        /// player stops unless a control is held; a dead player stays still.
        /// </summary>
        private void UpdateInput(float fDeltaTime)
        {
            m_player.Velocity = Vector2.Zero;
            m_player.WeaponVel = 0.0f;

            if(m_bPlayerDead)
                return;

            if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                UpdateInputGamePadX360(fDeltaTime);
            }
            else if (Game1.Instance.InputMethod == Game1.EInputMethod.KEYB_MOUSE)
            {
                UpdateInputKeybMouse(fDeltaTime);
            }

        }

        /// <summary>
        /// Keyboard and mouse controls. Each toggle-style button stores its current state and
        /// compares it with the previous one to get a pressed-this-frame flag. That tracking runs
        /// before the pause check, so a key held through the pause menu does not fire again on
        /// return.
        /// </summary>
        private void UpdateInputKeybMouse(float fDeltaTime)
        {
            PersistentData pData = Game1.Instance.PersistentData;

            MouseState mouseState = Mouse.GetState();
            KeyboardState keyboardState = Keyboard.GetState();

            // The left-button state shares the field that gamepad input uses for the A button.
            bool bMouseBtnDown = m_bButtonADown;
            m_bButtonADown = mouseState.LeftButton == ButtonState.Pressed;
            bMouseBtnDown = !bMouseBtnDown && m_bButtonADown;

            bool bStartDown = m_bStartDown;
            m_bStartDown = keyboardState.IsKeyDown(Keys.Pause) || keyboardState.IsKeyDown(Keys.Escape);
            bStartDown = !bStartDown && m_bStartDown;

            bool bCycleWeapon = m_bCycleWeaponDown;
            m_bCycleWeaponDown = mouseState.RightButton == ButtonState.Pressed;
            bCycleWeapon = !bCycleWeapon && m_bCycleWeaponDown;

            int mouseWheeelDelta = mouseState.ScrollWheelValue - m_iMouseWheel;
            m_iMouseWheel = mouseState.ScrollWheelValue;

            bool bButtonX = m_bButtonXDown;
            m_bButtonXDown = keyboardState.IsKeyDown(pData.KeyMapLaserGuide);
            bButtonX = !bButtonX && m_bButtonXDown;

            if (m_bPause)
                return;

            if (!m_bLevelCompleted)
            {

                bool bAllZombiesKilled = m_iLevelZombiesKilled >= m_ZombieCount;
                
                //WALK        
                if (keyboardState.IsKeyDown(pData.KeyMapWalkRight))
                    m_player.Velocity = new Vector2(Veldetor.Speed, 0);
                // When both walk keys are held, left is assigned last and wins. Jump is called on
                // every frame the key is down, not just on the press.
                if (keyboardState.IsKeyDown(pData.KeyMapWalkLeft))
                    m_player.Velocity = new Vector2(-Veldetor.Speed, 0);

                //JUMP
                if (keyboardState.IsKeyDown(pData.KeyMapJump))
                    m_player.Jump();

                //CHANGE WEAPON
                if (mouseWheeelDelta > 0)
                    m_player.PrevWeapon();

                // Scrolling up selects the previous weapon and scrolling down the next; a
                // right-click also selects the next.
                if (mouseWheeelDelta < 0)
                    m_player.NextWeapon();

                if (bCycleWeapon)
                    m_player.NextWeapon();

                // Weapon hotkey i equips the class of WeaponTable entry i, so the table needs at
                // least as many entries as the key map.
                for (int i = 0; i < pData.KeyMapWeapons.Count; i++)
                {
                    if (keyboardState.IsKeyDown(pData.KeyMapWeapons[i]))
                    {
                        m_player.EquipWeapon(Game1.Instance.WeaponTable[i].Instance.GetType());
                    }
                }


                //TARGET
                Vector2 mousePos = new Vector2((float)mouseState.X * Game1.ViewportWidth / Game1.ResolutionWidth, (float)mouseState.Y * Game1.ViewportHeight / Game1.ResolutionHeight);

                m_ScreenMouse = mousePos;
                m_ScreenMouse.X = MathHelper.Clamp(m_ScreenMouse.X, 0, Game1.ViewportWidth);
                m_ScreenMouse.Y = MathHelper.Clamp(m_ScreenMouse.Y, 0, Game1.ViewportHeight);


                Vector2 targetpos = m_ScreenMouse + m_viewLocation;

                Vector2 origin = m_player.Location - new Vector2(0, m_player.CollisionHeight * 0.5f);

                // A target within about 1.22 times (√1.5) the distance from mid-body to the shoot
                // origin is pushed out to 512 units in the same direction, so the arm angle is
                // taken from a far point.
                if (Vector2.DistanceSquared(origin, targetpos) <= Vector2.DistanceSquared(origin, m_player.ShootOrigin) * 1.5f)
                {
                    Vector2 v = targetpos - origin;
                    v.Normalize();
                    targetpos = origin + v * 512.0f;
                }

                // The player faces left when the target is at or left of their feet.
                m_player.Flipped = (targetpos.X <= m_player.Location.X);

                float fArmRot = m_player.RightArm.Rotation;

                // When facing left, the target is mirrored across the player's X and ShootOrigin
                // is read with Flipped briefly false, so the angle is always worked out as if
                // facing right before the flip is restored.
                if (m_player.Flipped)
                {
                    m_player.Flipped = false;
                    Vector2 target = new Vector2(m_player.Location.X + (m_player.Location.X - targetpos.X), targetpos.Y);

                    Vector2 Dir = target - m_player.ShootOrigin;
                    Dir.Normalize();
                    fArmRot = MathHelper.WrapAngle((float)Math.Atan2(Dir.Y, Dir.X));

                    m_player.Flipped = true;

                }
                else
                {
                    Vector2 Dir = targetpos - m_player.ShootOrigin;
                    Dir.Normalize();
                    fArmRot = MathHelper.WrapAngle((float)Math.Atan2(Dir.Y, Dir.X));
                }
                // Atan2 in screen space gives negative angles for upward aim; 45° up and to the
                // right is about -0.785. The arm eases towards the angle at 15×dt per frame and
                // stays between -1.5 and 0.25 radians.
                m_player.RightArm.Rotation = MathHelper.Clamp(MathHelper.Lerp(m_player.RightArm.Rotation, fArmRot, 15.0f * fDeltaTime), -1.5f, 0.25f);

                //FIRE
                if (!m_bMouseLeftButtonDisabled && mouseState.LeftButton == ButtonState.Pressed)
                {
                    // Holding the button shoots on every frame while zombies remain. In launch
                    // mode, only the frame the button is first pressed launches.
                    if (!m_player.IsLaunching)
                    {
                        if (!bAllZombiesKilled)
                            m_player.Shoot();
                    }
                    else if (bMouseBtnDown)
                    {
                        m_player.Launch();
                    }
                }
                else if (m_player.IsLaunching)
                {
                    // While aiming a launch with the button up, launch strength is the distance to
                    // the target over three quarters of the viewport height; with a 720-unit
                    // viewport that is 540, so a target 270 away gives 0.5.
                    float fdist = (targetpos - m_player.Location).Length();
                    m_player.SetLaunchStatus((fdist / (Game1.ViewportHeight*0.75f)));
                }

                // Shooting stays disabled after the pause menu opens until the button is seen
                // released, so the click that closed the menu does not fire.
                if (!m_bPause && mouseState.LeftButton == ButtonState.Released)
                {
                    m_bMouseLeftButtonDisabled = false;
                }

                // Grabbing is checked on every frame the key is held; GrabBarricade does nothing
                // when no barricade is within reach.
                if (keyboardState.IsKeyDown(pData.KeyMapGrabBarricade))
                    GrabBarricade(false);


                //LASER GUIDE
                if (bButtonX)
                {
                    // The laser guide setting flips only on the frame the key is first pressed.
                    Game1.Instance.PersistentData.LaserGuide = !pData.LaserGuide;
                }
            }

            // The pause key is handled outside the completion check; OpenPauseScreen itself
            // ignores it once the level is complete.
            if (bStartDown)
            {
                OpenPauseScreen();
            }
        }

        /// <summary>
        /// Gamepad controls, using the same pressed-this-frame detection as the keyboard. The
        /// shoulder buttons cycle weapons, DPadUp launches, A jumps (only on the press), X toggles
        /// the laser guide and Y grabs barricades.
        /// </summary>
        private void UpdateInputGamePadX360(float fDeltaTime)
        {
            GamePadState state = GamePad.GetState(Game1.Instance.ControllingPlayer);

            bool bDPadLeftDown      = m_bDPadLeftDown;
            m_bDPadLeftDown = state.IsButtonDown(Buttons.LeftShoulder);
            bDPadLeftDown = !bDPadLeftDown && m_bDPadLeftDown;

            bool bDPadRightDown = m_bDPadRightDown;
            m_bDPadRightDown = state.IsButtonDown(Buttons.RightShoulder);
            bDPadRightDown = !bDPadRightDown && m_bDPadRightDown;

            bool bButtonADown   = m_bButtonADown;
            m_bButtonADown      = state.IsButtonDown(Buttons.A);
            bButtonADown = !bButtonADown && m_bButtonADown;

            bool bButtonBDown   = m_bButtonBDown;
            m_bButtonBDown      = state.IsButtonDown(Buttons.DPadUp);
            bButtonBDown        = !bButtonBDown && m_bButtonBDown;

            bool bButtonXDown   = m_bButtonXDown;
            m_bButtonXDown      = state.IsButtonDown(Buttons.X);
            bButtonXDown        = !bButtonXDown && m_bButtonXDown;

            bool bStartDown = m_bStartDown;
            m_bStartDown = state.IsButtonDown(Buttons.Start);
            bStartDown = !bStartDown && m_bStartDown;

            if (m_bPause)
                return;

            if (!m_bLevelCompleted)
            {
                bool bAllZombiesKilled = m_iLevelZombiesKilled >= m_ZombieCount;

                //WALK
                if (state.ThumbSticks.Left.X > 0.25f)
                    m_player.Velocity = new Vector2(Veldetor.Speed, 0);
                // Horizontal stick values inside ±0.25 are a dead zone; past it, the player moves
                // at full speed in that direction.
                if (state.ThumbSticks.Left.X < -0.25f)
                    m_player.Velocity = new Vector2(-Veldetor.Speed, 0);

                //JUMP
                if (bButtonADown)
                    m_player.Jump();

                //CHANGE WEAPON
                if (bDPadLeftDown)
                    m_player.PrevWeapon();

                if (bDPadRightDown)
                    m_player.NextWeapon();

                //TARGET
                Vector2 TargetDir = new Vector2(state.ThumbSticks.Right.X, -MathHelper.Clamp(state.ThumbSticks.Right.Y, 0, 1));
                if (TargetDir.Length() > 0.45f)
                {
                    TargetDir.Normalize();

                    Vector2 Target = m_player.Location + TargetDir * 256;
                    m_player.Flipped = (Target.X <= m_player.Location.X);

                    float fArmRot = m_player.RightArm.Rotation;

                    // Unlike mouse aiming, a left-facing target is mirrored but ShootPivot is read
                    // without changing Flipped.
                    if (m_player.Flipped)
                    {
                        Vector2 target = new Vector2(m_player.Location.X + (m_player.Location.X - Target.X), Target.Y);

                        Vector2 Dir = target - m_player.ShootPivot;
                        Dir.Normalize();
                        fArmRot = MathHelper.WrapAngle((float)Math.Atan2(Dir.Y, Dir.X));

                    }
                    else
                    {
                        Vector2 Dir = Target - m_player.ShootPivot;
                        Dir.Normalize();
                        fArmRot = MathHelper.WrapAngle((float)Math.Atan2(Dir.Y, Dir.X));
                    }
                    // WrapAngle limits the angle to -π..π, so this clamp keeps only upward angles
                    // from -π to 0. The arm eases towards it at 11×dt per frame.
                    fArmRot = MathHelper.Clamp(fArmRot, -10.0f, 0.0f);
                    m_player.RightArm.Rotation = MathHelper.Lerp(m_player.RightArm.Rotation, fArmRot, 11.0f * fDeltaTime);
                }
                else if (!m_player.IsLaunching)
                {
                    // With the stick centred and no launch in progress, the arm eases back to
                    // horizontal. During a launch it does so only when the stick is pushed down.
                    m_player.RightArm.Rotation = MathHelper.Lerp(m_player.RightArm.Rotation, 0.0f, 11.0f * fDeltaTime);
                }
                else if (state.ThumbSticks.Right.Y < -0.25f)
                {
                    m_player.RightArm.Rotation = MathHelper.Lerp(m_player.RightArm.Rotation, 0.0f, 11.0f * fDeltaTime);
                }

                if(bButtonBDown && m_player.IsLaunching)
                {
                    m_player.Launch();
                }

                //FIRE
                if (state.Triggers.Right > 0.5f)
                {
                    // The right trigger shoots while zombies remain or, during a launch, raises
                    // the launch strength over time; the left trigger lowers it.
                    if (!m_player.IsLaunching)
                    {
                        if (!bAllZombiesKilled)
                            m_player.Shoot();
                    }
                    else
                    {
                        m_player.UpdateLaunchStatus(fDeltaTime);
                    }
                }
                if (state.Triggers.Left > 0.5f && m_player.IsLaunching)
                {
                    m_player.UpdateLaunchStatus(-fDeltaTime);
                }

                if (state.IsButtonDown(Buttons.Y))
                    GrabBarricade(false);

                //LASER GUIDE
                if (bButtonXDown)
                {
                    Game1.Instance.PersistentData.LaserGuide = !Game1.Instance.PersistentData.LaserGuide ;
                }
            }

            if (bStartDown)
            {
                OpenPauseScreen();
            }
        }

        /// <summary>
        /// Opening the pause menu also disables the left mouse button until it is released.
        /// </summary>
        private void OpenPauseScreen()
        {
            if (!m_bLevelCompleted)
            {
                m_bMouseLeftButtonDisabled = true;
                Game1.Instance.OpenScreen(new InGameMenu());
            }
        }

        /// <summary>
        /// Finds the barricade nearest the player's feet and returns it if within 64 units (4096
        /// squared). In test mode nothing else happens. Otherwise the barricade moves into the
        /// player's barricade weapon with one extra ammo, leaves the world list and that weapon is
        /// equipped. Without that weapon, the barricade is still returned but stays in the world.
        /// </summary>
        private Barricade GrabBarricade(bool bTestGrab)
        {
            Barricade closest = null;
            float distance = 0;

            foreach (Barricade barricade in m_Barricades)
            {
                float dist = Vector2.DistanceSquared(m_player.Location, barricade.Location);

                if (closest == null || dist < distance)
                {
                    closest = barricade;
                    distance = dist;
                }
            }
            if (closest != null && distance < 64 * 64)
            {
                if (!bTestGrab)
                {
                    WeaponBarricade wbar = (WeaponBarricade)m_player.GetWeaponByClass(typeof(WeaponBarricade));
                    if (wbar != null)
                    {
                        wbar.Ammo += 1;
                        wbar.AddBarricade(closest);
                        m_Barricades.Remove(closest);
                        m_player.SetCurrentWeapon(wbar);

                        Game1.Instance.Audio.PlayCue("BarricadeBounce");

                        m_BarricadeToGrab = null;
                    }
                }
                return closest;
            }
            return null;
        }


        /// <summary>
        /// Triggers every wave whose start time has passed, in list order, which assumes waves are
        /// sorted by time. Then updates the HUD countdown and the incoming zombie and human counts
        /// and adds the warning texts. Spawn setups naming a spawner not in the dictionary are
        /// skipped.
        /// </summary>
        private void UpdateZombieWaves(float fDeltaTime)
        {
            while (m_WaveIndex < m_LevelDesc.ZombieWaves.Count && m_fLevelTime >= m_LevelDesc.ZombieWaves[m_WaveIndex].time)
            {
                ZombieWave wave = m_LevelDesc.ZombieWaves[m_WaveIndex];

                foreach (ZombieSpawner.SpawnSetup setup in wave.spawnSetups)
                {
                    ZombieSpawner spawner = null;
                    if(m_Spawners.TryGetValue(setup.spawner, out spawner))
                    {
                        spawner.Init(setup, m_WaveIndex);
                    }
                }

                m_WaveIndex++;
            }

            if (m_currentWave != null)
            {
                // Counts down to the current wave's TimeToWave. Once that is reached, it counts
                // down to the nearest setup spawn (wave time + initial delay + warning time) that
                // is still ahead.
                float fWaveTime = m_currentWave.TimeToWave();
                m_fTimeToWave = fWaveTime - m_fLevelTime;

                if (m_fTimeToWave <= 0)
                {
                    m_bFirstZombiesTime = false;

                    foreach (ZombieSpawner.SpawnSetup setup in m_currentWave.spawnSetups)
                    {
                        float fSpawnTime = m_currentWave.time + setup.initialDelay + ZombieSpawner.WarningTime;

                        float fTimeRemaining = fSpawnTime - m_fLevelTime;
                        if (fTimeRemaining >= 0)
                        {
                            if (m_fTimeToWave <= 0 || fTimeRemaining < m_fTimeToWave)
                            {
                                m_fTimeToWave = fTimeRemaining;
                            }
                        }
                    }
                    // Once every setup of the current wave has passed, tracking moves to the next
                    // wave in the list; after the last wave, the countdown is hidden.
                    if (m_fTimeToWave <= 0)
                    {
                        int CurrentWave = m_LevelDesc.ZombieWaves.IndexOf(m_currentWave);
                        int NextWave = CurrentWave + 1;
                        if (NextWave < m_LevelDesc.ZombieWaves.Count)
                        {
                            m_bShowZombiesTime = true;
                            m_currentWave = m_LevelDesc.ZombieWaves[NextWave];
                            m_fTimeToWave = m_currentWave.TimeToWave() - m_fLevelTime;
                        }
                        else
                        {
                            m_bShowZombiesTime = false;
                        }
                    }
                }

                m_iIncomingZombies = 0;
                m_iIncomingHumans = 0;
                float fFuture = -1.0f;
                if (m_bShowZombiesTime)
                {
                    // Sums spawn counts from setups still ahead, scanned wave by wave. The first
                    // one found fixes fFuture, and later setups at an equal or earlier time add to
                    // the totals without resetting them. Future setups at 50 s then 40 s are both
                    // counted; at 40 s then 50 s, only the first is.
                    foreach (ZombieWave wave in m_LevelDesc.ZombieWaves)
                    {
                        foreach (ZombieSpawner.SpawnSetup setup in wave.spawnSetups)
                        {
                            float fSpawnTime = wave.time + setup.initialDelay + ZombieSpawner.WarningTime;

                            float TimeRemaining = fSpawnTime - m_fLevelTime;
                            if (TimeRemaining >= 0)
                            {
                                if (fFuture < 0 || fSpawnTime <= fFuture)
                                {
                                    fFuture = Math.Max(fSpawnTime, fFuture);
                                    foreach (ZombieSpawner.SpawnDesc desc in setup.spawnDescriptions)
                                    {
                                        // IsSubclassOf is false for the type itself, so only
                                        // classes derived from Zombie or Human are counted.
                                        if (desc.spawnClass.IsSubclassOf(typeof(Zombie)))
                                            m_iIncomingZombies += desc.spawnCount;
                                        else if (desc.spawnClass.IsSubclassOf(typeof(Human)))
                                            m_iIncomingHumans += desc.spawnCount;
                                    }
                                }
                            }
                        }
                    }
                }

                // The countdown colours pulse at 25 radians per second in the last 5 seconds and
                // at 10 otherwise.
                m_fZombiesTimeSinOffset += m_fTimeToWave < 5.0f ? fDeltaTime * 25.0f : fDeltaTime * 10.0f;

                if (m_iIncomingHumans == 0)
                {
                    m_bSurvivorWarningShown = false;
                }

                // Within 5 seconds of the next spawn, a zombie warning is shown when zombies are
                // incoming, or else a survivor warning when only humans are. The zombie flag is
                // reset only by Start, so that warning appears once per run.
                if (m_fTimeToWave <= 5.0f)
                {
                    if (m_iIncomingZombies > 0)
                    {
                        if (!m_bWarningTextShown && !m_bPlayerDead)
                        {
                            m_bWarningTextShown = true;
                            m_Texts.Add(new ZombieWarningText());
                        }
                    }
                    else if (m_iIncomingHumans > 0)
                    {
                        if (!m_bSurvivorWarningShown && !m_bPlayerDead)
                        {
                            m_bSurvivorWarningShown = true;
                            m_Texts.Add(new SurvivorWarningText());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the HUD in screen space: money, wave countdown with incoming counts, progress bar,
        /// weapon list, grab icon, launch info and crosshair. The whole HUD is skipped when the
        /// in-game menu says it should not be drawn.
        /// </summary>
        private void DrawHUD(SpriteBatch batch)
        {
            InGameMenu screen = Game1.Instance.GetInGameScreen();

            if (screen != null && screen.ShouldDrawHUD == false)
                return;


            string strScoreTxt = TextDict.TXT_Score;
            string strZombiesInTxt = TextDict.TXT_ZombiesIn;
            string strSurvivorsInTxt = TextDict.TXT_SurvivorsIn;

            int currentmoney = (int)m_fCurrentHUDMoney;

            string moneystr = strScoreTxt + ": " + currentmoney;
            Vector2 moneystrpos = Game1.Instance.NormalizeToSafeArea(Game1.ViewportWidth - 270, 16);
            TextureFont.WriteText((int)(moneystrpos.X),  (int)(moneystrpos.Y), moneystr, Color.Yellow, new Vector2(0.8f, 0.8f));

            moneystrpos.Y += 36;
            if (m_bShowZombiesTime)
            {
                // Formats the countdown as two-digit minutes and seconds; 75.4 seconds shows as
                // 01:15.
                int minutes = (int)(m_fTimeToWave / 60);
                int seconds = (int)(m_fTimeToWave - minutes * 60);

                string TimeToZombieWaveStr = minutes<10? "0" + minutes : minutes.ToString();
                TimeToZombieWaveStr += ":";
                TimeToZombieWaveStr += seconds < 10 ? "0" + seconds : seconds.ToString();

                Color zombietimecolor = Color.White;
                Color survivortimecolor = Color.White;
                // In the last 10 seconds, the zombie and survivor lines blend towards red and cyan
                // by 0.5×(sin+1), which swings between 0 and 1.
                if (m_fTimeToWave <= 10)
                {
                    zombietimecolor = Color.Lerp(Color.White, Color.Red, 0.5f*((float)Math.Sin(m_fZombiesTimeSinOffset) + 1));
                    survivortimecolor = Color.Lerp(Color.White, Color.Cyan, 0.5f * ((float)Math.Sin(m_fZombiesTimeSinOffset) + 1));
                }
                if (m_iIncomingZombies > 0)
                {
                    TextureFont.WriteText((int)moneystrpos.X, (int)moneystrpos.Y, m_iIncomingZombies + strZombiesInTxt + TimeToZombieWaveStr, zombietimecolor, new Vector2(0.7f, 0.7f));
                    moneystrpos.Y += 24;
                }
                if (m_iIncomingHumans > 0)
                {
                    TextureFont.WriteText((int)moneystrpos.X, (int)moneystrpos.Y, m_iIncomingHumans + strSurvivorsInTxt + TimeToZombieWaveStr, survivortimecolor, new Vector2(0.7f, 0.7f));
                }
            }

            DrawLevelProgress(batch);
            DrawWeapons(batch);

            DrawBarricadeGrabIcon(batch);

            if (m_player != null && !m_bPause)
                m_player.DrawLaunchableInfo(batch, m_viewLocation);

            // The crosshair is hidden while aiming a launch and while paused.
            if ( !m_player.IsLaunching && !m_bPause)
                batch.Draw(m_Crosshair.texture, m_ScreenMouse, m_Crosshair.srcRect, Color.White, 0, m_Crosshair.pivot, 1, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Marks the grabbable barricade with the gamepad Y icon (scale 0.45 to 0.5) or, for
        /// keyboard, with the bound key's name in white over a black shadow 2 pixels away (scale
        /// 1.15 to 1.25). Nothing is drawn when the grab key is unbound.
        /// </summary>
        private void DrawBarricadeGrabIcon(SpriteBatch batch)
        {
            if (m_BarricadeToGrab != null)
            {
                if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
                {
                    float fScale = 0.45f + (float)Math.Abs(Math.Sin(m_fGrabBarricadeIconSinOffset) * 0.05f);
                    Game1.Instance.DrawButtonY(m_BarricadeToGrab.Location - new Vector2(0, 16) - m_viewLocation, fScale, Color.White, batch);
                }
                else if (Game1.Instance.PersistentData.KeyMapGrabBarricade != Keys.None)
                {
                    float fScale = 1.15f + (float)Math.Abs(Math.Sin(m_fGrabBarricadeIconSinOffset) * 0.1f);
                    Vector2 pos = m_BarricadeToGrab.Location - new Vector2(10, 40) - m_viewLocation;
                    batch.DrawString(Game1.Fonts[0], Game1.Instance.PersistentData.KeyMapGrabBarricade.ToString(),  pos, Color.Black, 0, Vector2.Zero, fScale, SpriteEffects.None, 0);
                    batch.DrawString(Game1.Fonts[0], Game1.Instance.PersistentData.KeyMapGrabBarricade.ToString(), pos - new Vector2(2, 2), Color.White, 0, Vector2.Zero, fScale, SpriteEffects.None, 0);
                }
            }
        }


        /// <summary>
        /// Finishes the run: clearing the wave stops the countdown, a flat 100 is added to the
        /// level money, and money and per-class kill counts are added to persistent data before the
        /// completion screen opens.
        /// </summary>
        private void LevelCompleted()
        {
            m_currentWave   = null;
            m_bLevelCompleted = true;
            m_iLevelMoney += 100;
            Game1.Instance.PersistentData.Money += m_iLevelMoney;
            foreach (Type type in m_KillStats.Keys)
            {
                if (Game1.Instance.PersistentData.KillStats.ContainsKey(type))
                    Game1.Instance.PersistentData.KillStats[type] += m_KillStats[type];
                else
                    Game1.Instance.PersistentData.KillStats[type] = m_KillStats[type];
            }

            Game1.Instance.OnLevelCompleted();

            LevelCompletedScreen screen = new LevelCompletedScreen(m_LevelDesc);
            Game1.Instance.OpenScreen(screen);

            Game1.Instance.Audio.FadeOutGameCategory();
            Game1.Instance.Audio.FadeInMenuCategory();
        }

        /// <summary>
        /// Draws the kill progress bar from one texture atlas. The filled width is 316 pixels times
        /// kills over total; 15 of 60 kills gives 79 pixels.
        /// </summary>
        private void DrawLevelProgress(SpriteBatch batch)
        {
            Rectangle bkgRect = new Rectangle(108, 2, 323, 30);

            Vector2 barpos = Game1.Instance.NormalizeToSafeArea(64 + (bkgRect.Width >> 1), 30);

            batch.Draw(Game1.MiscTextures[0], barpos, bkgRect, Color.White, 0, new Vector2(bkgRect.Width >> 1, bkgRect.Height >> 1), 1.0f, SpriteEffects.None, 0.0f);

            float fCompletion = (float)m_iLevelZombiesKilled / (float)m_ZombieCount;
            Rectangle barRect = new Rectangle(108, 36, (int)(316 * fCompletion), 24);
            batch.Draw(Game1.MiscTextures[0], new Vector2(barpos.X - (bkgRect.Width >> 1)+3, barpos.Y-0), barRect, new Color(64, 216, 64), 0, new Vector2(0, barRect.Height>>1), 1.0f, SpriteEffects.None, 0.0f);

            string Text = string.Format(TextDict.TXT_EliminatedZombies, m_iLevelZombiesKilled.ToString(), m_ZombieCount.ToString());


            TextureFont.WriteTextCentered((int)barpos.X, (int)barpos.Y + 3, Text, Color.White, new Vector2(0.6f, 0.6f));
        }

        /// <summary>
        /// Walks the weapon list from the first weapon through GetNextWeapon, WeaponCount times,
        /// drawing each icon with its ammo. Weapons with zero ammo are skipped unless current, and
        /// negative ammo is shown as "--".
        /// </summary>
        private void DrawWeapons(SpriteBatch batch)
        {
            Vector2 iconPos = new Vector2(32.0f, 60.0f);

            Weapon weapon = m_player.GetFirstWeapon();

            for (int i = 0; i < m_player.WeaponCount; i++)
            {
                bool bIsCurrentWeapon = weapon == m_player.CurrentWeapon;
                if (weapon.Ammo != 0 || bIsCurrentWeapon)
                {
                    // The current weapon is drawn 1.3 times larger, and the next icon moves down
                    // by the icon height plus 10 times that scale; a 40-pixel icon advances 65
                    // units.
                    float scale = bIsCurrentWeapon ? 1.3f : 1.0f;
                    Color iconColor = Color.White;
                    Rectangle iconSrcRect = bIsCurrentWeapon ? weapon.WeaponIconSrcRect : weapon.WeaponDisabledIconSrcRect;

                    string ammoStr = weapon.Ammo < 0 ? "--" : weapon.Ammo.ToString();
                    Color ammoColor = weapon.Ammo == 0 ? Color.Red : bIsCurrentWeapon ? Color.White : Color.WhiteSmoke;


                    batch.Draw(Game1.MiscTextures[0], new Vector2(iconPos.X, iconPos.Y),
                                                                    iconSrcRect, iconColor, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);

                    float scaleStr = 0.6f;
                    Vector2 ammoPos = new Vector2(iconPos.X + 48.0f * scale, iconPos.Y + 28.0f * scale);
                    TextureFont.WriteText((int)ammoPos.X, (int)ammoPos.Y, ammoStr, ammoColor, new Vector2(scaleStr, scaleStr) * scale);

                    iconPos.Y += (iconSrcRect.Height + 10) * scale;
                }
                weapon = m_player.GetNextWeapon(weapon);
            }
        }

    }
}
