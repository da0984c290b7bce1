using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO.IsolatedStorage;
using System.IO;
using System.Threading;

namespace ZombieP
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        # region Statics

        public static Game1 Instance;

        public static Dictionary<int, Texture2D> Menus;
        public static Dictionary<int, Texture2D> ZombieTemplates;
        public static Dictionary<int, Texture2D> SpawnerTextures;
        public static Dictionary<int, Texture2D> MiscTextures;
        public static Dictionary<int, LevelCollision> LevelCollisions;
        public static Dictionary<int, SpriteFont> Fonts;
        static public int ResolutionWidth = 1280;
        static public int ResolutionHeight = 720;
        static public int ViewportWidth = 1536;
        static public int ViewportHeight = 864;
        public static int CurrentWidth = 0, CurrentHeight = 0;
        public static float BigBloodSplatterDuration = 10.0f;
        public static float BloodSplatterDuration = 10.0f;
        public static float ExplosionDecalDuration = 15.0f;
        public static Color ZombieBloodColor1 = new Color(32, 0, 0);
        public static Color ZombieBloodColor2 = new Color(96, 0, 0);
        public static Color ZombieBloodSplatterColor = new Color(0.35f, 0.00f, 0.00f);
        public static Color HumanBloodColor1 = new Color(32, 0, 0);
        public static Color HumanBloodColor2 = new Color(96, 0, 0);
        public static Color HumanBloodSplatterColor = new Color(0.35f, 0.00f, 0.00f);

        # endregion

        # region Member variables

        StorageDevice m_XnaUserDevice;
        ManualResetEvent m_StorageContainerMRE = new ManualResetEvent(true);

        GraphicsDeviceManager m_graphics;
        SpriteBatch m_spriteBatch;
        SpriteDict m_spriteDict;
        TextDict m_TextDict;
        PlayerIndex m_ControllingPlayer;
        LineDrawer2D m_lineDrawer;
        Random m_rand;
        GameLevel m_CurrentGameLevel;
        PersistentData m_persistentData;
        PersistentData m_persistentDataCopy;
        List<Level> m_Levels;

        List<Screen> m_OpenedScreens;

        TextureFont m_TextureFont;

        string m_PlayerName = "Player";

        public enum EInputMethod
        {
            X360_GAMEPAD,
            KEYB_MOUSE
        }

        EInputMethod m_eInputMethod;

        RenderTarget2D m_RenderTarget;

        DepthStencilState m_DepthBuffer;

        AudioMgr m_AudioMgr;

        bool m_bGameStarted;
        bool m_bAutosaveEnabled;

        List<TZombieTable> m_ZombieTable;
        List<TWeaponTable> m_WeaponTable;

        int m_iLastTooltip;
        List<string> m_Tooltips;

        float m_fTimeToUpdatePresence;

        List<THighscore> m_Highscores;

        bool m_bOldTrialMode = false;

        #endregion

        # region Properties

        public ManualResetEvent StorageContainerMRE
        {
            get { return m_StorageContainerMRE; }
        }

        public StorageDevice XnaUserDevice
        {
            get
            {
                if(m_XnaUserDevice != null && !m_XnaUserDevice.IsConnected)
                {
                    // Guard lost storage device
                    m_XnaUserDevice = null;
                    return m_XnaUserDevice;
                }

                if(m_XnaUserDevice == null)
                {
                    m_XnaUserDevice = SelectStorageDevice();
                    if(m_XnaUserDevice != null)
                    {
                        LoadHighScores();
                    }
                }

                return m_XnaUserDevice;
            }
        }

        public SpriteDict SpriteDict
        {
            get { return m_spriteDict; }
        }

        public TextDict TextDict
        {
            get { return m_TextDict; }
        }

        public Random Rand
        {
            get { return m_rand; }
        }

        public LineDrawer2D LineDrawer
        {
            get { return m_lineDrawer; }
        }

        public GameLevel CurrentGameLevel
        {
            get { return m_CurrentGameLevel; }
        }

        public PlayerIndex ControllingPlayer
        {
            get { return m_ControllingPlayer; }
            set { m_ControllingPlayer = value; }
        }

        public PersistentData PersistentData
        {
            get { return m_persistentData; }
        }

        public PersistentData PersistentDataCopy
        {
            get { return m_persistentDataCopy; }
        }

        public EInputMethod InputMethod
        {
            get { return m_eInputMethod; }
        }

        public AudioMgr Audio
        {
            get { return m_AudioMgr; }
        }

        public bool GameStarted
        {
            get { return m_bGameStarted; }
        }

        public string PlayerName
        {
            get { return m_PlayerName; }
        }

        public List<TZombieTable> ZombieTable
        {
            get { return m_ZombieTable; }
        }

        public List<TWeaponTable> WeaponTable
        {
            get { return m_WeaponTable; }
        }

        public List<Level> Levels
        {
            get { return m_Levels; }
        }

        public bool IsTrialMode
        {
            get { return false; }
        }

        public List<THighscore> Highscores
        {
            get { return m_Highscores; }
        }

        // GEM-Level difficulty related stuff

        float m_fWeaponDamageMultiplier;
        float m_fWeaponAmmoMultiplier;
        float m_fBarricadeStrengthMultiplier;
        float m_fMoneyMultiplier;

        public float WeaponDamageMultiplier
        {
            get { return m_fWeaponDamageMultiplier; }
        }

        public float WeaponAmmoMultiplier
        {
            get { return m_fWeaponAmmoMultiplier; }
        }

        public float BarricadeStrengthMultiplier
        {
            get { return m_fBarricadeStrengthMultiplier; }
        }

        public float MoneyMultiplier
        {
            get { return m_fMoneyMultiplier; }
        }

        #endregion

        public Game1(String[] args)
        {
            // loop through array of game window resolutions that are supported
            List<Vector2> resolutionList = new List<Vector2>();
            resolutionList.Add(new Vector2(1280, 720));
            resolutionList.Add(new Vector2(1024, 512));
            resolutionList.Add(new Vector2(800, 480));
            resolutionList.Add(new Vector2(640, 400));


            // if there are command line args, apply them to the window
            bool fullscreen = true;

            // set default res from first element of resolution list
            ResolutionWidth = (int) resolutionList[0].X;
            ResolutionHeight = (int) resolutionList[0].Y;

            foreach (String s in args)
            {
                if (String.Compare("windowed", s, true) == 0)
                {
                    fullscreen = false;
                }

                if (s.StartsWith("resx", true, null))
                {
                    ResolutionWidth = Convert.ToInt32(s.Substring(5));
                }

                if (s.StartsWith("resy", true, null))
                {
                    ResolutionHeight = Convert.ToInt32(s.Substring(5));
                }
            }

            m_graphics = new GraphicsDeviceManager(this);

            if (fullscreen)
            {
                // find highest possible resolution
                bool resolutionSupported = IsResolutionSupported(ResolutionWidth, ResolutionHeight);
                if (!resolutionSupported)
                {
                    foreach (Vector2 v in resolutionList)
                    {
                        ResolutionWidth = (int)v.X;
                        ResolutionHeight = (int)v.Y;

                        if (IsResolutionSupported(ResolutionWidth, ResolutionHeight))
                        {
                            resolutionSupported = true;
                            break;
                        }
                    }

                    if (!resolutionSupported)
                    {
                        Vector2 result = Vector2.Zero;
                        resolutionSupported = TryToFindAValidResolution(out result);
                        if (resolutionSupported)
                        {
                            ResolutionWidth = (int)result.X;
                            ResolutionHeight = (int)result.Y;
                        }
                    }
                }

            }

            m_graphics.IsFullScreen = fullscreen;
            m_graphics.PreferredBackBufferWidth = ResolutionWidth;
            m_graphics.PreferredBackBufferHeight = ResolutionHeight;
            m_graphics.PreferMultiSampling = false;

            this.IsMouseVisible = false;
            this.IsFixedTimeStep = false;

            Content.RootDirectory = "Content";

            m_bGameStarted = false;
            m_bAutosaveEnabled = false;

            m_Highscores = new List<THighscore>();
            AddDefaultHighscores();

            Instance = this;
        }

        /// <summary>
        /// Determines whether or not a given resolution is supported by the device
        /// </summary>
        /// <param name="width">Width of desired resolution</param>
        /// <param name="height">Height of desired resolution</param>
        /// <returns>true if resolution is supported, false otherwise</returns>
        bool IsResolutionSupported(int width, int height)
        {
            foreach (DisplayMode dm in GraphicsAdapter.DefaultAdapter.SupportedDisplayModes)
            {
                if ((dm.Width == width) && (dm.Height == height))
                {
                    return true;
                }
            }

            return false;
        }

        bool TryToFindAValidResolution(out Vector2 result)
        {
            result = Vector2.Zero;
            foreach (DisplayMode dm in GraphicsAdapter.DefaultAdapter.SupportedDisplayModes)
            {
                float diff = Math.Abs(1.777f-dm.AspectRatio);
                if (diff < .01f && dm.Width <= 1280)
                {
                    result.X = (float)dm.Width;
                    result.Y = (float)dm.Height;
                    return true;
                }
            }
            return false;
        }

        # region Initialization

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            GraphicsDevice.BlendState = BlendState.NonPremultiplied;

            m_RenderTarget = new RenderTarget2D(GraphicsDevice, ViewportWidth, ViewportHeight);

            m_DepthBuffer = new DepthStencilState();

            m_AudioMgr = new AudioMgr();
            m_AudioMgr.Initialize("Content\\audio\\ZombieP.xgs", "Content\\audio\\Wave Bank.xwb", "Content\\audio\\Sound Bank.xsb");

            m_Tooltips = new List<string>();
            m_Tooltips.Add(TextDict.TXT_Tooltip01);
            m_Tooltips.Add(TextDict.TXT_Tooltip02);
            m_Tooltips.Add(TextDict.TXT_Tooltip03);
            m_Tooltips.Add(TextDict.TXT_Tooltip04);
            m_Tooltips.Add(TextDict.TXT_Tooltip05);
            m_Tooltips.Add(TextDict.TXT_Tooltip06);
            m_Tooltips.Add(TextDict.TXT_Tooltip07);
            m_Tooltips.Add(TextDict.TXT_Tooltip08);
            m_Tooltips.Add(TextDict.TXT_Tooltip09);
            m_Tooltips.Add(TextDict.TXT_Tooltip10);
            m_iLastTooltip = Rand.Next(m_Tooltips.Count);

            m_ZombieTable = new List<TZombieTable>();
            m_ZombieTable.Add(new TZombieTable(0, TextDict.TXT_ZombieBase, 3, 12, TextDict.TXT_ZombieBaseDesc, 0, 0.0f, 0.0f, typeof(ZombieBase)));
            m_ZombieTable.Add(new TZombieTable(1, TextDict.TXT_ZombieSoldier, 3, 14, TextDict.TXT_ZombieSoldierDesc, 1, 0.0f, 0.0f, typeof(ZombieSoldier)));
            m_ZombieTable.Add(new TZombieTable(5, TextDict.TXT_ZombieWorker, 3, 15, TextDict.TXT_ZombieWorkerDesc, 1, 0.0f, -10.0f, typeof(ZombieWorker)));
            m_ZombieTable.Add(new TZombieTable(8, TextDict.TXT_ZombieWorm, 3, 16, TextDict.TXT_ZombieWormDesc, 3, 40.0f, 0.0f, typeof(WormSection)));
            m_ZombieTable.Add(new TZombieTable(11, TextDict.TXT_ZombiePunk, 3, 17, TextDict.TXT_ZombiePunkDesc, 2, -30.0f, 10.0f, typeof(ZombieHeavy)));
            m_ZombieTable.Add(new TZombieTable(14, TextDict.TXT_ZombieRambo, 3, 18, TextDict.TXT_ZombieRamboDesc, 1, -20.0f, 0.0f, typeof(ZombieRambo)));
            m_ZombieTable.Add(new TZombieTable(17, TextDict.TXT_ZombieHelicopter, 3, 19, TextDict.TXT_ZombieHelicopterDesc, 3, 0.0f, -75.0f, typeof(Helicopter)));
            m_ZombieTable.Add(new TZombieTable(20, TextDict.TXT_ZombieBumperCar, 3, 20, TextDict.TXT_ZombieBumperCarDesc, 2, 0.0f, -50.0f, typeof(ZombieBumperCar)));
            m_ZombieTable.Add(new TZombieTable(24, TextDict.TXT_ZombieSwat, 3, 21, TextDict.TXT_ZombieSwatDesc, 2, -20.0f, 10.0f, typeof(ZombieSwat)));
            m_ZombieTable.Add(new TZombieTable(26, TextDict.TXT_ZombieClown, 3, 22, TextDict.TXT_ZombieClownDesc, 3, 40.0f, 150.0f, typeof(ZombieClown)));

            m_WeaponTable = new List<TWeaponTable>();
            m_WeaponTable.Add(new TWeaponTable(-1, 6, new WeaponPistol(), TextDict.TXT_WeaponPistolDesc));
            m_WeaponTable.Add(new TWeaponTable(1, 6, new WeaponUzi(), TextDict.TXT_WeaponUziDesc));
            m_WeaponTable.Add(new TWeaponTable(3, 6, new WeaponGrenade(), TextDict.TXT_WeaponGrenadeDesc));
            m_WeaponTable.Add(new TWeaponTable(5, 6, new WeaponBarricade(), TextDict.TXT_WeaponBarricadeDesc));
            m_WeaponTable.Add(new TWeaponTable(9, 6, new WeaponShotgun(), TextDict.TXT_WeaponShotgunDesc));
            m_WeaponTable.Add(new TWeaponTable(14, 6, new WeaponRocketLauncher(), TextDict.TXT_WeaponRocketLauncherDesc));
            m_WeaponTable.Add(new TWeaponTable(18, 6, new WeaponMachineGun(), TextDict.TXT_WeaponGatlingDesc));
            m_WeaponTable.Add(new TWeaponTable(22, 6, new WeaponMine(), TextDict.TXT_WeaponMineDesc));

            Update(new GameTime());

            m_bOldTrialMode = IsTrialMode;

            BuildLevelList();
            OpenScreen(new LogoScreen());
        }

        void BuildLevelList()
        {
            m_Levels = new List<Level>();

            if(!IsTrialMode)
            {
                m_Levels.Add(new Level000());

                m_Levels.Add(new Level001());
                m_Levels.Add(new Level002());
                m_Levels.Add(new Level003());
                m_Levels.Add(new Level004());
                m_Levels.Add(new Level005());
                m_Levels.Add(new Level006());
                m_Levels.Add(new Level007());
                m_Levels.Add(new Level008());
                m_Levels.Add(new Level009());
                m_Levels.Add(new Level010());
                m_Levels.Add(new Level011());
                m_Levels.Add(new Level012());
                m_Levels.Add(new Level013());
                m_Levels.Add(new Level014());
                m_Levels.Add(new Level015());
                m_Levels.Add(new Level016());
                m_Levels.Add(new Level017());
                m_Levels.Add(new Level018());
                m_Levels.Add(new Level019());
                m_Levels.Add(new Level020());
                m_Levels.Add(new Level021());
                m_Levels.Add(new Level022());
                m_Levels.Add(new Level023());
                m_Levels.Add(new Level024());
                m_Levels.Add(new Level025());
                m_Levels.Add(new Level026());
            }
            else
            {
                m_Levels.Add(new Demo01());

                m_Levels.Add(new Demo02());
                m_Levels.Add(new Demo03());
                m_Levels.Add(new Demo04());
                m_Levels.Add(new Demo05());
                m_Levels.Add(new Demo06());
            }
        }

        /// <summary>
        /// Overriden from the base Game.Dispose method to clean up whatever
        /// is allocated in Game1.LoadContent().  Calling base.Dispose() also
        /// calls UnloadContent().
        /// </summary>
        /// <param name="disposing">True if called from Dispose(), else called
        /// from the finalizer.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        # endregion

        # region Content Loading

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            m_rand = new Random();

            m_lineDrawer = new LineDrawer2D();

            m_OpenedScreens = new List<Screen>();
            m_eInputMethod = EInputMethod.KEYB_MOUSE;

            m_spriteBatch = new SpriteBatch(GraphicsDevice);

			Fonts = new Dictionary<int, SpriteFont>();
			Fonts[0] = Content.Load<SpriteFont>("misc/Text");	

            // texture font init
            m_TextureFont = new TextureFont();

            // menus init
            Menus = new Dictionary<int, Texture2D>();
            Menus[0] = Content.Load<Texture2D>("menus/menu01");
            Menus[1] = Menus[0];
            Menus[2] = Content.Load<Texture2D>("menus/menu03");
            Menus[3] = Content.Load<Texture2D>("menus/menu04");
            Menus[4] = Content.Load<Texture2D>("menus/title");
            Menus[5] = Content.Load<Texture2D>("menus/menu05");
            Menus[6] = Content.Load<Texture2D>("menus/menu06");
            Menus[7] = Content.Load<Texture2D>("menus/menu07");
            Menus[8] = Content.Load<Texture2D>("menus/menu08");
            Menus[9] = Content.Load<Texture2D>("menus/control_mov");
            Menus[10] = Content.Load<Texture2D>("menus/control_shoot");
            Menus[11] = Content.Load<Texture2D>("menus/notebookbg");
            Menus[12] = Content.Load<Texture2D>("menus/zombie01");
            Menus[13] = Content.Load<Texture2D>("menus/player");
            Menus[14] = Content.Load<Texture2D>("menus/zombie02");
            Menus[15] = Content.Load<Texture2D>("menus/zombie03");
            Menus[16] = Content.Load<Texture2D>("menus/zombie04");
            Menus[17] = Content.Load<Texture2D>("menus/zombie05");
            Menus[18] = Content.Load<Texture2D>("menus/zombie06");
            Menus[19] = Content.Load<Texture2D>("menus/zombie07");
            Menus[20] = Content.Load<Texture2D>("menus/zombie08");
            Menus[21] = Content.Load<Texture2D>("menus/zombie09");
            Menus[22] = Content.Load<Texture2D>("menus/zombie10");
            Menus[23] = Content.Load<Texture2D>("menus/control_throw");
            Menus[24] = Content.Load<Texture2D>("menus/trajectory");
            Menus[25] = Content.Load<Texture2D>("menus/survivors");
            Menus[26] = Content.Load<Texture2D>("menus/thermo");
            Menus[27] = Content.Load<Texture2D>("menus/thermo2");
            Menus[28] = Content.Load<Texture2D>("menus/introA");
            Menus[29] = Content.Load<Texture2D>("menus/introB");
            Menus[30] = Content.Load<Texture2D>("menus/introC");
            Menus[31] = Content.Load<Texture2D>("menus/introD");
            Menus[32] = Content.Load<Texture2D>("menus/mechanoid");
            Menus[33] = Content.Load<Texture2D>("menus/control_mov2");
            Menus[34] = Content.Load<Texture2D>("menus/control_shoot2");
            Menus[35] = Content.Load<Texture2D>("menus/control_throw2");
	        Menus[36] = Content.Load<Texture2D>("menus/logo_black");

            // zombie templates init
            ZombieTemplates = new Dictionary<int, Texture2D>();
            ZombieTemplates[0] = Content.Load<Texture2D>("veldetor/player_template");
            ZombieTemplates[1] = Content.Load<Texture2D>("zombies/zombiebase_template");
            ZombieTemplates[2] = Content.Load<Texture2D>("zombies/zombiesoldier_template");
            ZombieTemplates[3] = Content.Load<Texture2D>("zombies/zombieworker_template");
            ZombieTemplates[4] = Content.Load<Texture2D>("zombies/zombieworm_template");
            ZombieTemplates[5] = Content.Load<Texture2D>("zombies/zombieheavy_template");
            ZombieTemplates[6] = Content.Load<Texture2D>("zombies/zombierambo_template");
            ZombieTemplates[7] = Content.Load<Texture2D>("zombies/humanblonde_template");
            ZombieTemplates[8] = Content.Load<Texture2D>("zombies/helicopter_template");
            ZombieTemplates[9] = Content.Load<Texture2D>("zombies/zombiebumpercar_template");
            ZombieTemplates[10] = Content.Load<Texture2D>("zombies/zombieclown_template");

            // spawner textures init
            SpawnerTextures = new Dictionary<int, Texture2D>();
            SpawnerTextures[0] = Content.Load<Texture2D>("spawners/spawners01");
            SpawnerTextures[1] = Content.Load<Texture2D>("spawners/ferriwheel_template");
            SpawnerTextures[2] = Content.Load<Texture2D>("spawners/rollercoaster_template");

            // misc textures init
            MiscTextures = new Dictionary<int, Texture2D>();
            MiscTextures[0] = Content.Load<Texture2D>("misc/misc");
            MiscTextures[1] = Content.Load<Texture2D>("misc/xboxControllerButtonA");
            MiscTextures[2] = Content.Load<Texture2D>("misc/xboxControllerButtonB");
            MiscTextures[3] = Content.Load<Texture2D>("misc/splatter01");
            MiscTextures[4] = Content.Load<Texture2D>("misc/splatter02");
            MiscTextures[5] = Content.Load<Texture2D>("misc/splatter03");
            MiscTextures[6] = Content.Load<Texture2D>("misc/splatter04");
            MiscTextures[7] = Content.Load<Texture2D>("misc/splatter05");
            MiscTextures[8] = Content.Load<Texture2D>("misc/splatterbig01");
            MiscTextures[9] = Content.Load<Texture2D>("misc/splatterbig02");
            MiscTextures[10] = Content.Load<Texture2D>("misc/splatterbig03");
            MiscTextures[11] = Content.Load<Texture2D>("misc/boom01");
            MiscTextures[12] = Content.Load<Texture2D>("misc/rockflare");
            MiscTextures[13] = Content.Load<Texture2D>("misc/boom02");
            MiscTextures[14] = Content.Load<Texture2D>("misc/boom03");
            MiscTextures[15] = Content.Load<Texture2D>("misc/xboxControllerButtonY");
            MiscTextures[16] = Content.Load<Texture2D>("misc/xboxControllerButtonX");
            MiscTextures[17] = Content.Load<Texture2D>("misc/laser");
            MiscTextures[18] = Content.Load<Texture2D>("misc/keyboard");


            // level collision init
            LevelCollisions = new Dictionary<int, LevelCollision>();
            LevelCollisions[0] = new LevelCollision000();
            LevelCollisions[1] = new LevelCollision001();
            LevelCollisions[2] = new LevelCollision002();


            // creating database of all level text
            m_TextDict = new TextDict();

            // creating database of all sprites
            m_spriteDict = new SpriteDict();
        }

        # endregion

        # region Main update and draw

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            float fTimeStep = Math.Min((float)gameTime.ElapsedGameTime.TotalSeconds, 0.033f);

			StorageDeviceCheck();

            if (m_CurrentGameLevel != null)
            {
                m_CurrentGameLevel.Update(fTimeStep);
            }

            int i = 0;
            while(i < m_OpenedScreens.Count)
            {
                Screen screen = m_OpenedScreens[i];
                if(screen.Update(fTimeStep))
                {
                    i++;
                }
                else
                {
                    m_OpenedScreens.Remove(screen);
                }
            }

            m_AudioMgr.Update(fTimeStep);

            m_fTimeToUpdatePresence -= fTimeStep;
            if(m_fTimeToUpdatePresence <= 0.0f)
            {
                m_fTimeToUpdatePresence = 5.0f;
                UpdateRichPresence();
            }

            base.Update(gameTime);
        }

		private void StorageDeviceCheck()
		{
			if(m_XnaUserDevice != null && !m_XnaUserDevice.IsConnected)
			{
				ClearXnaUserDevice();
				m_bAutosaveEnabled = false;
			}
		}


        /// <summary>
        /// Called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Draw everything to the render target
            GraphicsDevice.SetRenderTarget(m_RenderTarget);

            GraphicsDevice.DepthStencilState = m_DepthBuffer;

            CurrentWidth = ViewportWidth;
            CurrentHeight = ViewportHeight;

            GraphicsDevice.Clear(Color.Black);
            m_spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            if (m_CurrentGameLevel != null)
            {
                m_CurrentGameLevel.Draw(m_spriteBatch);
            }

            float fFadeAmount = 0.0f;

            if(m_OpenedScreens.Count > 0)
            {
                m_OpenedScreens[0].Draw(m_spriteBatch);
                fFadeAmount = m_OpenedScreens[0].GetFullScreenFade();
            }

            m_TextureFont.WriteAll(m_spriteBatch);

            if (m_OpenedScreens.Count > 0)
            {
                m_OpenedScreens[0].DrawMouseCursor(m_spriteBatch);
            }

            if(fFadeAmount > 0.0f)
            {
                DrawFade(MathUtils.CreateColor(Color.Black, fFadeAmount), m_spriteBatch);
            }

            m_spriteBatch.End();
            m_lineDrawer.Render();

            // Draw to the actual back buffer
            GraphicsDevice.SetRenderTarget(null);

            GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            CurrentWidth = ResolutionWidth;
            CurrentHeight = ResolutionHeight;

            GraphicsDevice.Clear(Color.Black);

            m_spriteBatch.Begin();

            m_spriteBatch.Draw(m_RenderTarget, new Rectangle(0, 0, ResolutionWidth, ResolutionHeight), Color.White);

            m_spriteBatch.End();

            base.Draw(gameTime);
        }

        # endregion

        # region Gameplay state management

        public bool PlayerLogIn(PlayerIndex PlayerIndex, string playerName)
        {
            m_bGameStarted = true;
            m_bAutosaveEnabled = true;

            m_PlayerName = playerName;
            m_ControllingPlayer = PlayerIndex;

            // Create default player data
            m_persistentData = new PersistentData();
            m_persistentDataCopy = new PersistentData(m_persistentData);

            m_persistentData.CurrentLevel = 0;

            ClearXnaUserDevice();

            if (m_bAutosaveEnabled)
            {
                // Autosave stays off unless the saved data can be read
                m_bAutosaveEnabled = false;

                m_StorageContainerMRE.WaitOne();
                m_StorageContainerMRE.Reset();

                try
                {
                    StorageDevice device = XnaUserDevice;
                    if (device != null && device.IsConnected)
                    {
                        IAsyncResult result = device.BeginOpenContainer("ZPData", null, null);
                        while (!result.IsCompleted)
                        {
                            Thread.Sleep(10);
                            Draw(new GameTime());
                            GraphicsDevice.Present();
                        }
                        using (StorageContainer container = device.EndOpenContainer(result))
                        {
                            m_persistentData.ReadPlayerData(m_PlayerName, container);
                        }

                        m_bAutosaveEnabled = true;
                    }
                }
                catch (Exception)
                {

                }

                m_StorageContainerMRE.Set();

                m_persistentDataCopy = new PersistentData(m_persistentData);

                m_AudioMgr.MusicVolume = m_persistentData.MusicVolume;
                m_AudioMgr.EffectsVolume = m_persistentData.EffectsVolume;

                SetDifficultyLevel(m_persistentData.Difficulty);
            }

            return true;
        }

        public void PlayerLogOut()
        {
            m_bGameStarted = false;
            m_bAutosaveEnabled = false;
        }

        public void NewGame()
        {
            if (m_persistentData == null)
            {
                m_persistentData = new PersistentData();
            }

            m_persistentData.ResetProgress();
            SetDifficultyLevel(m_persistentData.Difficulty);
            m_persistentDataCopy = new PersistentData(m_persistentData);
            SaveProgress();

            StartLevel(m_Levels[m_persistentData.CurrentLevel], false);
        }

        public void ContinueGame()
        {
            SetDifficultyLevel(PersistentData.Difficulty);

            if (PersistentData.CurrentLevel < m_Levels.Count)
            {
                if (PersistentData.CurrentLevel == 0)
                {
                    m_persistentData.Money = 0;
                    m_persistentData.KillStats.Clear();
                    m_persistentData.ZombiesKilled = 0;
                }

                StartLevel(m_Levels[PersistentData.CurrentLevel], false);
            }
            else
            {
                if (IsTrialMode)
                {
                    OpenScreen(new MarketingScreen(false));
                }
                else
                {
                    m_persistentData.CurrentLevel = 0;
                    m_persistentDataCopy = new PersistentData(m_persistentData);
                    SaveProgress();

                    OpenScreen(new GameCompletedScreen());
                }
            }
        }

        public void SaveProgress()
        {
            if (m_bAutosaveEnabled)
            {
                m_StorageContainerMRE.WaitOne();
                m_StorageContainerMRE.Reset();

                try
                {
                    StorageDevice device = XnaUserDevice;
                    if (device != null && device.IsConnected)
                    {
                        IAsyncResult result = device.BeginOpenContainer("ZPData", null, null);
                        while (!result.IsCompleted)
                        {
                            Thread.Sleep(10);
                            Draw(new GameTime());
                            GraphicsDevice.Present();
                        }
                        using (StorageContainer container = device.EndOpenContainer(result))
                        {
                            m_persistentData.WritePlayerData(m_PlayerName, container);
                        }

                        SaveHighScores();
                    }
                }
                catch (Exception)
                {

                }

                m_StorageContainerMRE.Set();
            }
        }

        public void StartLevel(Level level, bool bIsRestart)
        {
            if (m_CurrentGameLevel == null)
            {
                m_CurrentGameLevel = new GameLevel();
            }

            m_persistentDataCopy = new PersistentData(m_persistentData);

            if(!IsTrialMode || m_Levels.IndexOf(level) <= 8)
            {
                m_CurrentGameLevel.Start(level, bIsRestart);
            }
            else
            {
                OpenScreen(new MarketingScreen(false));
            }
        }

        public void OnLevelCompleted()
        {
            m_persistentData.CurrentLevel = m_persistentData.CurrentLevel + 1;
            if (m_persistentData.CurrentLevel >= m_Levels.Count)
            {
                m_persistentData.GameCompleted = true;
            }

            m_persistentDataCopy = new PersistentData(m_persistentData);

            // Persist progress
            AddHighscore(new THighscore(m_PlayerName, m_persistentData.Money));
            SaveProgress();

            UpdateRichPresence();
        }

        public void RestartLevel(bool bRestart)
        {
            m_persistentData = new PersistentData(m_persistentDataCopy);

            if (PersistentData.CurrentLevel < m_Levels.Count)
            {
                StartLevel(m_Levels[PersistentData.CurrentLevel], bRestart);
            }

        }

        public void ExitToMainMenu()
        {
            if (m_CurrentGameLevel != null)
            {
                m_CurrentGameLevel.ClearLevel();
            }

            m_persistentData = new PersistentData(m_persistentDataCopy);          
            OpenScreen(new MainMenuScreen(true));
        }

        #endregion

        # region Drawing helpers

        public void DrawFade(Color color, SpriteBatch batch)
        {
            batch.Draw(MiscTextures[0], new Rectangle(-32, -32, ViewportWidth + 64, ViewportHeight + 32), new Rectangle(0, 87, 64, 64), color); 
        }


        public void DrawQuad(Color color, Rectangle r, SpriteBatch batch)
        {
            batch.Draw(MiscTextures[0], r, new Rectangle(536, 108, 62, 62), color); 
        }

        public void DrawButtonA(Vector2 location, float scale, Color color, SpriteBatch batch)
        {
            batch.Draw(MiscTextures[1], location, null, color, 0.0f, new Vector2(40.0f, 40.0f), scale, SpriteEffects.None, 0.0f);
        }

        public void DrawButtonB(Vector2 location, float scale, Color color, SpriteBatch batch)
        {
            batch.Draw(MiscTextures[2], location, null, color, 0.0f, new Vector2(40.0f, 40.0f), scale, SpriteEffects.None, 0.0f);
        }

        public void DrawButtonY(Vector2 location, float scale, Color color, SpriteBatch batch)
        {
            batch.Draw(MiscTextures[15], location, null, color, 0.0f, new Vector2(40.0f, 40.0f), scale, SpriteEffects.None, 0.0f);
        }

        public void DrawButtonX(Vector2 location, float scale, Color color, SpriteBatch batch)
        {
            batch.Draw(MiscTextures[16], location, null, color, 0.0f, new Vector2(40.0f, 40.0f), scale, SpriteEffects.None, 0.0f);
        }

        public void DrawProgressBar(Vector2 location, float pct, Color color, SpriteBatch batch)
        {
            location.X -= 30.0f;

            batch.Draw(MiscTextures[0], location, new Rectangle(41, 0, 60, 16), Color.White); 
            batch.Draw(MiscTextures[0], location + new Vector2(2.0f, 2.0f), new Rectangle(41, 20, (int) (56.0f * pct), 13), color); 
        }

        public void OpenScreen(Screen screen)
        {
            if (m_OpenedScreens.Count > 0)
            {
                m_OpenedScreens.Insert(0, screen);
            }
            else
            {
                m_OpenedScreens.Add(screen);
            }
        }

        public Vector2 NormalizeToSafeArea(float viewportX, float viewportY)
        {
            float x = viewportX / (float) ViewportWidth;
            float y = viewportY / (float) ViewportHeight;
            Rectangle tsa = GraphicsDevice.Viewport.TitleSafeArea;
            Vector2 scalingFactor = new Vector2((float)ViewportWidth / ResolutionWidth, (float)ViewportHeight / ResolutionHeight);
            x = ((float) tsa.X + (float) tsa.Width * x) * scalingFactor.X;
            y = ((float) tsa.Y + (float) tsa.Height * y) * scalingFactor.Y;

            return new Vector2(x, y);
        }

        public void DrawSpriteLine(Vector2 start, Vector2 end, SpriteDef spr, int trailSize, Color color, SpriteBatch batch)
        {
            Vector2 v = end - start;
            float length = v.Length();
            float xScale = (length/(float) spr.srcRect.Width);

            Rectangle r = new Rectangle((int) start.X, (int) start.Y, spr.srcRect.Width, spr.srcRect.Height);

            r.Width = (int) (r.Width*xScale);
            r.Height = trailSize;

            v.Normalize();
            float angle = MathHelper.WrapAngle((float) Math.Atan2(v.Y, v.X));
            batch.Draw(spr.texture, r, spr.srcRect, color, angle, spr.pivot, SpriteEffects.None, 0.0f);
        }

        # endregion

        # region XNA user device

        public void ClearXnaUserDevice()
        {
            m_XnaUserDevice = null;
        }

        public bool StorageDeviceDisconnected()
        {
            return m_XnaUserDevice != null && !m_XnaUserDevice.IsConnected;
        }

        # endregion

        # region Gameplay

#if WINDOWS || LINUX
        public string GetTooltip()
        {
            m_iLastTooltip = (m_iLastTooltip + 1)%m_Tooltips.Count;
            return m_Tooltips[m_iLastTooltip];
        }
#endif
        #endregion

        # region Xbox LIVE stuff

        public void UpdateRichPresence()
        {
        }

        #endregion

        # region Xbox LIVE Marketplace stuff

        public bool HavePrivilegesToPurchase()
        {
            return false;
        }

        public void Purchase()
        {
        }

        # endregion

        # region Xbox Live Storage Container selector

        StorageDevice SelectStorageDevice()
        {
            IAsyncResult result = StorageDevice.BeginShowSelector(ControllingPlayer, null, null);
            while (!result.IsCompleted)
            {
                Thread.Sleep(10);
                Draw(new GameTime());
				GraphicsDevice.Present();
            }

            StorageDevice device = StorageDevice.EndShowSelector(result);

            return device;
        }

        # endregion

        # region Highscores code

        public void AddHighscore(THighscore score)
        {
            if (m_Highscores != null)
            {
                bool inserted = false;

                for (int i = 0; i < m_Highscores.Count; ++i)
                {
                    if (score.Score > m_Highscores[i].Score)
                    {
                        inserted = true;
                        m_Highscores.Insert(i, score);
                        break;
                    }
                }

                if (!inserted)
                {
                    m_Highscores.Add(score);
                }
            }
        }

        void LoadHighScores()
        {
            m_Highscores.Clear();

            try
            {
                // Open the file
                IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForDomain();
                IsolatedStorageFileStream scoreFile =
                    storageFile.OpenFile("ZPScores", FileMode.OpenOrCreate);

                // Read the data from the file
                byte[] data = new byte[scoreFile.Length];
                scoreFile.Read(data, 0, data.Length);
                scoreFile.Close();

                // Put the data into a memory stream for easier
                // management
                MemoryStream dataStream = new MemoryStream(data, false);

                // Create a binary reader
                BinaryReader reader =
                    new BinaryReader(dataStream);

                // Make sure some data was read
                if (reader.BaseStream.Length != 0)
                {
                    int version = reader.ReadInt32();
                    if (version == 1)
                    {
                        // Read in thenumber of high scores in the file
                        int numHighScores = reader.ReadInt32();

                        // Read the high score data
                        for (int i = 0; i < numHighScores; i++)
                        {
                            THighscore score = new THighscore();

                            score.Gamertag = reader.ReadString();
                            score.Score = reader.ReadInt32();

                            int d = reader.ReadInt32();
                            int m = reader.ReadInt32();
                            int y = reader.ReadInt32();
                            score.Date = new DateTime(y, m, d);

                            AddHighscore(score);
                        }
                    }

                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Could not load highscores: {0}", e);
            }

            if (m_Highscores.Count < 10)
            {
                AddDefaultHighscores();
            }
        }

        private void SaveHighScores()
        {
            try
            {
                // Open the file
                IsolatedStorageFile storageFile = IsolatedStorageFile.GetUserStoreForDomain();

                MemoryStream dataStream = new MemoryStream();

                // Create a binary writer
                BinaryWriter writer =
                    new BinaryWriter(dataStream);

                int version = 1;
                int numHighScores = Math.Min(50, m_Highscores.Count);
                writer.Write(version);
                writer.Write(numHighScores);

                for (int i = 0; i < numHighScores; i++)
                {
                    writer.Write(m_Highscores[i].Gamertag);
                    writer.Write(m_Highscores[i].Score);
                    writer.Write(m_Highscores[i].Date.Day);
                    writer.Write(m_Highscores[i].Date.Month);
                    writer.Write(m_Highscores[i].Date.Year);
                }

                IsolatedStorageFileStream scoreFile =
                    storageFile.CreateFile("ZPScores");

                scoreFile.Write(dataStream.GetBuffer(), 0, (int)dataStream.Position);
                scoreFile.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Could not save highscores: {0}", e);
            }
        }

        private void AddDefaultHighscores()
        {
            AddHighscore(new THighscore(new System.DateTime(2011, 06, 29), "grimwalker360", 71838)); 
            AddHighscore(new THighscore(new System.DateTime(2011, 06, 28), "grimwalker360", 70018)); 
            AddHighscore(new THighscore(new System.DateTime(2011, 06, 27), "grimwalker360", 69048)); 
            AddHighscore(new THighscore(new System.DateTime(2011, 06, 26), "grimwalker360", 68386)); 
            AddHighscore(new THighscore(new System.DateTime(2011, 06, 25), "grimwalker360", 66566)); 
            AddHighscore(new THighscore(new System.DateTime(2011, 06, 29), "nightowl", 65116)); 
            AddHighscore(new THighscore(new System.DateTime(2011, 06, 29), "lanternfly", 61860)); 
            AddHighscore(new THighscore(new System.DateTime(2011, 06, 28), "lanternfly", 61062)); 
            AddHighscore(new THighscore(new System.DateTime(2011, 06, 29), "Mechanoid", 60070)); 
            AddHighscore(new THighscore(new System.DateTime(2011, 06, 29), "Cyborg", 55246)); 
        }

        # endregion


        # region Difficulty Levels

        public void SetDifficultyLevel(int level)
        {
            if (level == 0)
            {
                // AS-Level
                m_fWeaponDamageMultiplier = 1.0f;
                m_fWeaponAmmoMultiplier = 1.0f;
                m_fBarricadeStrengthMultiplier = 1.0f;
                m_fMoneyMultiplier = 1.0f;
            }
            else
            {
                // GEM-Level
                m_fWeaponDamageMultiplier = 1.1f;
                m_fWeaponAmmoMultiplier = 1.25f;
                m_fBarricadeStrengthMultiplier = 0.4f;
                m_fMoneyMultiplier = 0.5f;
            }
        }

        # endregion

        # region Screen retrievers

        public InGameMenu GetInGameScreen()
        {
            foreach(Screen screen in m_OpenedScreens)
            {
                if(screen is InGameMenu)
                {
                    return (InGameMenu) screen; 
                }
            }

            return null;
        }

        public NotebookScreen GetNotebookScreen()
        {
            foreach (Screen screen in m_OpenedScreens)
            {
                if (screen is NotebookScreen)
                {
                    return (NotebookScreen)screen;
                }
            }

            return null;
        }

        public OptionsScreen GetOptionsScreen()
        {
            foreach (Screen screen in m_OpenedScreens)
            {
                if (screen is OptionsScreen)
                {
                    return (OptionsScreen)screen;
                }
            }

            return null;
        }

        # endregion

    }
}
