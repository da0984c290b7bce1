/*
 * Keeps one player's money, kill totals, level progress, options and key bindings in memory, and
 * saves or loads them as a single versioned binary file in an XNA storage container. Saving always
 * writes the newest layout, while loading reads the leading version number and sends the reader to
 * the matching per-version routine, which builds a fresh instance with defaults for any fields
 * that version lacks. ReadPlayerData then pulls the loaded values into the live object through
 * Copy, so the object in use stays the same instance. The ResetProgress and ResetKeyMappings
 * methods restore parts of the defaults without touching the other fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;

namespace ZombieP
{
    /// <summary>
    /// Holds mutable player state; the static reader and writer below work on protected fields
    /// directly so both level slots survive a round trip whatever the trial state is.
    /// </summary>
    public class PersistentData
    {
        #region Properties

        public int Money 
        {
            get
            {
                return m_money;
            }
            set 
            {
                m_money = value;
            }
        }
        
        public int ZombiesKilled
        {
            get 
            {
                return m_zombiesKilled;
            }
            set
            {
                m_zombiesKilled = value;
            }
        }

        /// <summary>
        /// Reads and writes whichever level field matches Game1.Instance.IsTrialMode at the moment
        /// of the call, so trial and full progress are tracked separately and switching mode
        /// switches which value is seen.
        /// </summary>
        public int CurrentLevel
        {
            get
            {
                return Game1.Instance.IsTrialMode ? m_currentDemoLevel : m_currentLevel;
            }
            set
            {
                if(Game1.Instance.IsTrialMode)
                {
                    m_currentDemoLevel = value;
                }
                else
                {
                    m_currentLevel = value;
                }
                
            }
        }
        public bool GameCompleted
        {
            get 
            {
                return m_bGameCompleted;
            }
            set 
            {
                m_bGameCompleted = value;
            }
        }
        public bool LaserGuide
        {
            get 
            {
                return m_bLaserGuide;
            }
            set 
            {
                m_bLaserGuide = value;
            }
        }
        public int Difficulty
        {
            get
            {
                return m_difficulty;
            }
            set
            {
                m_difficulty = value;
            }
        }

        public float MusicVolume { get { return m_fMusicVolume; } set { m_fMusicVolume = value; } }
        public float EffectsVolume { get { return m_fEffectsVolume; } set { m_fEffectsVolume = value; } }
        /// <summary>
        /// Exposes the live dictionary, so callers add or change counts in place; keys are runtime
        /// types and values are kill counts.
        /// </summary>
        public Dictionary<Type, int> KillStats { get { return m_KillStats; } }

        public Keys KeyMapWalkLeft { get { return m_WalkLeftKey; } set { m_WalkLeftKey = value; } }
        public Keys KeyMapWalkRight { get { return m_WalkRightKey; } set { m_WalkRightKey = value; } }
        public Keys KeyMapJump { get { return m_JumpKey; } set { m_JumpKey = value; } }
        public Keys KeyMapGrabBarricade { get { return m_GrabBarricadeKey; } set { m_GrabBarricadeKey = value; } }
        public Keys KeyMapLaserGuide { get { return m_LaserGuideKey; } set { m_LaserGuideKey = value; } }
        /// <summary>
        /// Index i holds the key for weapon slot i; the saved layout stores this list as a count
        /// followed by one int per entry.
        /// </summary>
        public List<Keys> KeyMapWeapons { get; set; }

        #endregion

        protected int m_money;
        protected int m_zombiesKilled;
        protected int m_currentLevel;
        protected int m_currentDemoLevel;
        protected bool m_bGameCompleted;

        protected bool m_bLaserGuide;
        protected int m_difficulty;

        protected float m_fMusicVolume;
        protected float m_fEffectsVolume;

        /// <summary>
        /// Kill counts keyed by type; on disk each key is stored as the type's ToString text and
        /// resolved again with Type.GetType when loading.
        /// </summary>
        protected Dictionary<Type, int> m_KillStats;

        protected Keys m_WalkLeftKey;
        protected Keys m_WalkRightKey;
        protected Keys m_JumpKey;
        protected Keys m_GrabBarricadeKey;
        protected Keys m_LaserGuideKey;


        /// <summary>
        /// Starts a new player at zero money, kills and levels with the laser guide on, difficulty
        /// 0, music 0.7 and effects 1.0; GameCompleted keeps its default of false.
        /// </summary>
        public PersistentData()
        {
            m_money = 0;
            m_zombiesKilled = 0;
            m_currentLevel = 0;
            m_currentDemoLevel = 0;

            m_KillStats = new Dictionary<Type, int>();
            
            m_bLaserGuide = true;

            m_difficulty = 0;

            m_fMusicVolume = 0.7f;
            m_fEffectsVolume = 1.0f;

            // Also creates KeyMapWeapons, which is not set anywhere else in this constructor, so
            // this call must stay.
            ResetKeyMappings();
        }

        /// <summary>
        /// Builds an independent copy: Copy assigns every field, including a new kill dictionary
        /// and a new weapon key list.
        /// </summary>
        public PersistentData(PersistentData other)
        {
            Copy(other);
        }

        /// <summary>
        /// Replaces every field with the other instance's value; the dictionary and weapon list are
        /// rebuilt rather than shared, so later changes to either object do not show up in the
        /// other.
        /// </summary>
        public void Copy(PersistentData other)
        {
            this.m_money = other.m_money;
            this.m_zombiesKilled = other.m_zombiesKilled;
            this.m_currentLevel = other.m_currentLevel;
            this.m_currentDemoLevel = other.m_currentDemoLevel;
            this.m_bGameCompleted = other.m_bGameCompleted;

            // A new dictionary is created rather than cleared, so a dictionary obtained earlier
            // through KillStats keeps its old contents and is no longer the one in use.
            m_KillStats = new Dictionary<Type, int>();

            foreach (Type t in other.m_KillStats.Keys)
            {
                m_KillStats[t] = other.m_KillStats[t];
            }

            this.m_bLaserGuide = other.m_bLaserGuide;

            this.m_difficulty = other.m_difficulty;

            this.m_fMusicVolume = other.m_fMusicVolume;
            this.m_fEffectsVolume = other.m_fEffectsVolume;

            this.m_WalkLeftKey = other.m_WalkLeftKey;
            this.m_WalkRightKey = other.m_WalkRightKey;
            this.m_JumpKey = other.m_JumpKey;
            this.m_GrabBarricadeKey = other.m_GrabBarricadeKey;
            this.m_LaserGuideKey = other.m_LaserGuideKey;

            this.KeyMapWeapons = new List<Keys>(other.KeyMapWeapons);
        }

        /// <summary>
        /// Clears money, kills, both level slots and kill stats in place, while difficulty,
        /// volumes, laser guide, GameCompleted and key bindings are kept.
        /// </summary>
        public void ResetProgress()
        {
            m_money = 0;
            m_zombiesKilled = 0;
            m_currentLevel = 0;
            m_currentDemoLevel = 0;
            m_KillStats.Clear(); 
        }

        /// <summary>
        /// Restores movement keys A, D, Space, C and X, and replaces KeyMapWeapons with a new list.
        /// </summary>
        public void ResetKeyMappings()
        {
            m_WalkLeftKey = Keys.A;
            m_WalkRightKey = Keys.D;
            m_JumpKey = Keys.Space;
            m_GrabBarricadeKey = Keys.C;
            m_LaserGuideKey = Keys.X;

            // The WeaponTable count only sets the list's capacity; the list always ends up with
            // the eight entries D1 to D8 added below.
            KeyMapWeapons = new List<Keys>(Game1.Instance.WeaponTable.Count);
            KeyMapWeapons.Add(Keys.D1);
            KeyMapWeapons.Add(Keys.D2);
            KeyMapWeapons.Add(Keys.D3);
            KeyMapWeapons.Add(Keys.D4);
            KeyMapWeapons.Add(Keys.D5);
            KeyMapWeapons.Add(Keys.D6);
            KeyMapWeapons.Add(Keys.D7);
            KeyMapWeapons.Add(Keys.D8);
        }

        #region Read/Write Player Data

        /// <summary>
        /// Leaves the current values untouched when no file exists or its version is not one of 1
        /// to 5, because the reader then returns null.
        /// </summary>
        public void ReadPlayerData(string PlayerName, StorageContainer container)
        {
            PersistentData data = ReadDataFromFile(container);
            if (data != null)
            {
                Copy(data);
            }
        }

        /// <summary>
        /// Overwrites the stored file with this object's state in the current layout.
        /// </summary>
        public void WritePlayerData(string PlayerName, StorageContainer container)
        {
            WriteDataToFile(this, container);
        }

        /// <summary>
        /// Version tag written at the start of every save; a layout change needs a new number here,
        /// a new reader and a new case in the switch.
        /// </summary>
        private static int CurrentVersion = 5;
        private static string DataFileName = "ZombiePData.dat";

        /// <summary>
        /// Returns null when the file is missing or its version is unrecognised, otherwise a new
        /// instance filled by the matching reader.
        /// </summary>
        private static PersistentData ReadDataFromFile(StorageContainer container)
        {
            PersistentData data = null;
            if (container.FileExists(DataFileName))
            {
                Stream stream = container.OpenFile(DataFileName, FileMode.Open);

                BinaryReader reader = new BinaryReader(stream);

                // The first four bytes of the file hold the layout version, so this read must come
                // before any field.
                int version = reader.ReadInt32();

                // Each case reads only the fields its version wrote, in that version's order; for
                // example a version 3 file has volumes but no key bindings, so those keep the
                // defaults set by the constructor.
                switch (version)
                {
                    case 1:
                        {
                            data = ReadVersion001(reader);
                        }
                        break;
                    case 2:
                        {
                            data = ReadVersion002(reader);
                        }
                        break;
                    case 3:
                        {
                            data = ReadVersion003(reader);
                        }
                        break;
                    case 4:
                        {
                            data = ReadVersion004(reader);
                        }
                        break;
                    case 5:
                        {
                            data = ReadVersion005(reader);
                        }
                        break;
                }
                reader.Close();
            }

            return data;
        }

        /// <summary>
        /// Oldest layout: money, kills, one level, completed flag, then kill stats; everything else
        /// keeps constructor defaults.
        /// </summary>
        private static PersistentData ReadVersion001(BinaryReader reader)
        {
            PersistentData data = new PersistentData();

            data.Money = reader.ReadInt32();
            data.ZombiesKilled = reader.ReadInt32();
            // Goes through the CurrentLevel property, so the single saved level lands in the trial
            // slot or the full slot according to the mode at load time.
            data.CurrentLevel = reader.ReadInt32();
            data.GameCompleted = reader.ReadBoolean();

            data.m_KillStats = new Dictionary<Type, int>();
            int killStatsCount = reader.ReadInt32();
            for (int i = 0; i < killStatsCount; ++i)
            {
                string key = reader.ReadString();
                // Type.GetType returns null when the stored name cannot be resolved; such entries
                // are skipped.
                Type type = Type.GetType(key);

                // The count is read even when the type is unknown so the stream stays aligned for
                // the next entry.
                int killCount = reader.ReadInt32();
                if (type != null)
                    data.m_KillStats[type] = killCount;
            }

            return data;
        }

        /// <summary>
        /// Adds separate full and demo levels, the laser guide flag and difficulty; both levels are
        /// written straight to fields so neither depends on trial mode.
        /// </summary>
        private static PersistentData ReadVersion002(BinaryReader reader)
        {
            PersistentData data = new PersistentData();

            data.Money = reader.ReadInt32();
            data.ZombiesKilled = reader.ReadInt32();
            data.m_currentLevel = reader.ReadInt32();
            data.m_currentDemoLevel = reader.ReadInt32();
            data.GameCompleted = reader.ReadBoolean();
            data.LaserGuide = reader.ReadBoolean();
            data.Difficulty = reader.ReadInt32();

            data.m_KillStats = new Dictionary<Type, int>();
            int killStatsCount = reader.ReadInt32();
            for (int i = 0; i < killStatsCount; ++i)
            {
                string key = reader.ReadString();
                Type type = Type.GetType(key);

                int killCount = reader.ReadInt32();
                if (type != null)
                    data.m_KillStats[type] = killCount;
            }

            return data;
        }

        /// <summary>
        /// Same as version 2 with the two volume floats after difficulty.
        /// </summary>
        private static PersistentData ReadVersion003(BinaryReader reader)
        {
            PersistentData data = new PersistentData();

            data.Money = reader.ReadInt32();
            data.ZombiesKilled = reader.ReadInt32();
            data.m_currentLevel = reader.ReadInt32();
            data.m_currentDemoLevel = reader.ReadInt32();
            data.GameCompleted = reader.ReadBoolean();
            data.LaserGuide = reader.ReadBoolean();
            data.Difficulty = reader.ReadInt32();

            data.MusicVolume = reader.ReadSingle();
            data.EffectsVolume = reader.ReadSingle();

            data.m_KillStats = new Dictionary<Type, int>();
            int killStatsCount = reader.ReadInt32();
            for (int i = 0; i < killStatsCount; ++i)
            {
                string key = reader.ReadString();
                Type type = Type.GetType(key);

                int killCount = reader.ReadInt32();
                if (type != null)
                    data.m_KillStats[type] = killCount;
            }

            return data;
        }

        /// <summary>
        /// Same as version 3 with the five movement key bindings, stored as ints, after the
        /// volumes.
        /// </summary>
        private static PersistentData ReadVersion004(BinaryReader reader)
        {
            PersistentData data = new PersistentData();

            data.Money = reader.ReadInt32();
            data.ZombiesKilled = reader.ReadInt32();
            data.m_currentLevel = reader.ReadInt32();
            data.m_currentDemoLevel = reader.ReadInt32();
            data.GameCompleted = reader.ReadBoolean();
            data.LaserGuide = reader.ReadBoolean();
            data.Difficulty = reader.ReadInt32();

            data.MusicVolume = reader.ReadSingle();
            data.EffectsVolume = reader.ReadSingle();

            // Casts stored ints back to Keys with no range check; the value is taken as written.
            data.KeyMapWalkLeft = (Keys)reader.ReadInt32();
            data.KeyMapWalkRight = (Keys)reader.ReadInt32();
            data.KeyMapJump = (Keys)reader.ReadInt32();
            data.KeyMapGrabBarricade = (Keys)reader.ReadInt32();
            data.KeyMapLaserGuide = (Keys)reader.ReadInt32();

            data.m_KillStats = new Dictionary<Type, int>();
            int killStatsCount = reader.ReadInt32();
            for (int i = 0; i < killStatsCount; ++i)
            {
                string key = reader.ReadString();
                Type type = Type.GetType(key);

                int killCount = reader.ReadInt32();
                if (type != null)
                    data.m_KillStats[type] = killCount;
            }

            return data;
        }

        /// <summary>
        /// Current layout, matching WriteDataToFile field for field.
        /// </summary>
        private static PersistentData ReadVersion005(BinaryReader reader)
        {
            PersistentData data = new PersistentData();

            data.Money = reader.ReadInt32();
            data.ZombiesKilled = reader.ReadInt32();
            data.m_currentLevel = reader.ReadInt32();
            data.m_currentDemoLevel = reader.ReadInt32();
            data.GameCompleted = reader.ReadBoolean();
            data.LaserGuide = reader.ReadBoolean();
            data.Difficulty = reader.ReadInt32();

            data.MusicVolume = reader.ReadSingle();
            data.EffectsVolume = reader.ReadSingle();

            data.KeyMapWalkLeft = (Keys)reader.ReadInt32();
            data.KeyMapWalkRight = (Keys)reader.ReadInt32();
            data.KeyMapJump = (Keys)reader.ReadInt32();
            data.KeyMapGrabBarricade = (Keys)reader.ReadInt32();
            data.KeyMapLaserGuide = (Keys)reader.ReadInt32();

            // Stored weapon keys overwrite the eight defaults by index; for example a count of 10
            // sets slots 0 to 7 and reads and discards the last two, while a count of 3 leaves
            // slots 3 to 7 at D4 to D8.
            int weaponKeyMapCount = reader.ReadInt32();
            for(int i = 0; i < weaponKeyMapCount; ++i)
            {
                // Every value is read even when it is discarded, so the kill stats that follow
                // start at the right byte.
                int keyVal = reader.ReadInt32();

                if (i < data.KeyMapWeapons.Count)
                    data.KeyMapWeapons[i] = (Keys)keyVal;
            }

            data.m_KillStats = new Dictionary<Type, int>();
            int killStatsCount = reader.ReadInt32();
            for (int i = 0; i < killStatsCount; ++i)
            {
                string key = reader.ReadString();
                Type type = Type.GetType(key);

                int killCount = reader.ReadInt32();
                if (type != null)
                    data.m_KillStats[type] = killCount;
            }

            return data;
        }

        /// <summary>
        /// Writes in the version 5 order: version, money, kills, full level, demo level, completed,
        /// laser guide, difficulty, two volumes, five keys, weapon keys, kill stats.
        /// </summary>
        private static void WriteDataToFile(PersistentData persistentData, StorageContainer container)
        {
            // FileMode.Create truncates an existing file, so the old save is replaced and no
            // trailing bytes from it remain.
            Stream stream = container.OpenFile(DataFileName, FileMode.Create);

            BinaryWriter writer = new BinaryWriter(stream);

            writer.Write(CurrentVersion);
            writer.Write(persistentData.Money);
            writer.Write(persistentData.ZombiesKilled);
            // Raw fields rather than CurrentLevel are written so both trial and full progress are
            // saved regardless of the current mode.
            writer.Write(persistentData.m_currentLevel);
            writer.Write(persistentData.m_currentDemoLevel);
            writer.Write(persistentData.GameCompleted);
            writer.Write(persistentData.LaserGuide);
            writer.Write(persistentData.Difficulty);
            writer.Write(persistentData.MusicVolume);
            writer.Write(persistentData.EffectsVolume);
            writer.Write((int)persistentData.KeyMapWalkLeft);
            writer.Write((int)persistentData.KeyMapWalkRight);
            writer.Write((int)persistentData.KeyMapJump);
            writer.Write((int)persistentData.KeyMapGrabBarricade);
            writer.Write((int)persistentData.KeyMapLaserGuide);
            // Count comes first so the reader knows how many ints follow; for example the default
            // list writes 8 and then eight key values.
            writer.Write(persistentData.KeyMapWeapons.Count);
            foreach (Keys key in persistentData.KeyMapWeapons)
            {
                writer.Write((int)key);
            }

            // Each entry is a length-prefixed string from BinaryWriter followed by a four-byte
            // count.
            int killStats = persistentData.KillStats.Keys.Count;
            writer.Write(killStats);
            foreach (Type t in persistentData.KillStats.Keys)
            {
                // ToString gives the type's full name without an assembly, which Type.GetType can
                // resolve only for types it can find from the calling assembly or the core
                // library; others load as null and are dropped.
                writer.Write(t.ToString());
                writer.Write(persistentData.KillStats[t]);
            }

            // Closing the writer also closes the underlying container stream and flushes any
            // buffered bytes to the file.
            writer.Close();
        }
        #endregion

    }
}
