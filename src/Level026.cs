/*
 * Sets up the level whose id is "Level 3 - 9" and defines the Ferris wheel actor placed in it.
 * InitLevel configures a 2560-wide stage made of two 1280-wide halves. It adds three scenery
 * actors and five named spawners, then three waves that refer to those names. FerriWheelActor
 * turns its wheel part every Update and then updates its twelve FerriWheelCabin objects from that
 * part. It draws each cabin's passengers between a rear and a front sprite, adds warning lights,
 * forwards blast damage to live cabins and stops its own and the cabins' sounds.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace ZombieP
{
    //-------------------------------------------------------------------------------
    //
    //  Level 026
    //
    //-------------------------------------------------------------------------------
    public class Level026 : Level
    {

        public override void InitLevel()
        {
            base.InitLevel();


            // m_EndZoneLevel, like the fields below, is set after base.InitLevel, so it overrides
            // the base value.
            m_EndZoneLevel = 3;
            m_levelId = "Level 3 - 9";
            m_levelCollision = 2;
            m_levelSize = new Vector2(2560.0f, 918.0f);
            m_startPosition = new Vector2(1024.0f, 800.0f);

            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/sky03",  true, Vector2.Zero));
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_a", false, Vector2.Zero));
            // The second half starts at x = 1280, and 2 × 1280 = 2560, which matches
            // m_levelSize.X.
            m_BackgroundLayers.Add(new LevelLayerDesc("backgrounds/building03_b", false, new Vector2(1280.0f,0.0f)));
            // The foreground list is replaced rather than appended to, so any foreground entries
            // added by base.InitLevel are dropped. The background list above is appended to
            // instead.
            m_ForegroundLayers = new List<LevelLayerDesc>();
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_a", false, Vector2.Zero));
            m_ForegroundLayers.Add(new LevelLayerDesc("backgrounds/bg03_b", false, new Vector2(1280.0f, 0.0f)));

            m_OnTopLayers.Add(new LevelLayerDesc("backgrounds/bg03_fence", false, new Vector2(10.0f, 243.0f)));

            m_RewardWeapon = null;

            m_LevelWeapons = new List<Weapon>();
            m_LevelWeapons.Add(new WeaponPistol());
            m_LevelWeapons.Add(new WeaponShotgun());

            // The wheel actor is placed at (1088, 812), while both light actors are given
            // Vector2.Zero.
            AddActor(typeof(FerriWheelActor), new Vector2(1088.0f,812.0f));
            AddActor(typeof(BumperCarsLightsActor), Vector2.Zero);
            AddActor(typeof(PanelLightsActor), Vector2.Zero);
            AddSpawner("WINDOW", typeof(WindowSpawner), new Vector2(200.0f, 250.0f));
            AddSpawner("DOOR", typeof(WoodDoorSpawner), new Vector2(268.0f, 800.0f + 10.0f));
            AddSpawner("ROLLERCOASTER", typeof(RollerCoasterSpawner), Vector2.Zero);
            AddSpawner("BUMPERCARS", typeof(BumperCarsSpawner), new Vector2(2667.0f, 756.0f) );
            // Every spawner here uses a specialized class except CLOWN, which uses plain
            // ZombieSpawner.
            AddSpawner("CLOWN", typeof(ZombieSpawner), new Vector2(700.0f, 256.0f));
            SetupWave01();
            SetupWave02();
            SetupWave03();
        }

        void SetupWave01()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 5.0f;
            // The only setup in this level with 0.0 for both numeric arguments and a zero vector.
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("CLOWN", 0.0f, 0.0f);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieClown), Vector2.Zero); 
            m_ZombieWaves.Add(wave);
        }

        void SetupWave02()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 35.0f;
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("DOOR", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90.0f, 0.0f));
            m_ZombieWaves.Add(wave);
        }

        void SetupWave03()
        {
            ZombieWave wave = new ZombieWave();
            wave.time = 75.0f;
            // ROLLERCOASTER uses -90 while DOOR, at x = 268 on the left, uses +90, following the
            // same side-to-sign pairing.
            ZombieSpawner.SpawnSetup setup = wave.AddSpawnSetup("ROLLERCOASTER", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 2, typeof(ZombieSoldierGrenades), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(-90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieRamboRocketLauncher), new Vector2(-90.0f, 0.0f));
            
            setup = wave.AddSpawnSetup("DOOR", 1.0f, 0.0f);
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierGrenades), new Vector2(90.0f, 0.0f));
            wave.AddSpawnDescription(setup, 1, typeof(ZombieSoldierShotgun), new Vector2(90.0f, 0.0f));
            
            m_ZombieWaves.Add(wave);
        }
    }

    //-------------------------------------------------------------------------------
    //
    //  FerriWheelActor
    //
    //-------------------------------------------------------------------------------
    public class FerriWheelActor : Actor
    {
        protected SpriteDef m_sprWheel;
        protected SpriteDef m_sprBase;
        /// <summary>
        /// m_sprCabin is drawn behind a live cabin's passengers. m_sprCabin2 is drawn in front of
        /// them while the cabin is alive, and m_sprCabin3 replaces it once Health is 0 or below.
        /// </summary>
        protected SpriteDef m_sprCabin;
        protected SpriteDef m_sprCabin2;
        protected SpriteDef m_sprCabin3;
        /// <summary>
        /// Light 01 is always drawn in plain white, while light 02 is tinted by the cabin's
        /// WarningLightIntensity.
        /// </summary>
        protected SpriteDef m_sprWarningLight01;
        protected SpriteDef m_sprWarningLight02;
        protected SpriteDef m_sprWarningLight03;
        /// <summary>
        /// Drawn only for overweight cabins whose lights sit above the top of the safe area.
        /// </summary>
        protected SpriteDef m_sprWarningMark;

        protected ActorPart m_wheelPart;
        protected ActorPart m_basePart;


        /// <summary>
        /// Started in the constructor when the cue exists; StopSounds stops it and sets it to null.
        /// </summary>
        protected Cue m_WheelSound;
        /// <summary>
        /// List order is also drawing order, so later cabins are painted over earlier ones.
        /// </summary>
        protected List<FerriWheelCabin> m_Cabins;

        public FerriWheelActor():base()
        {

            // The sphere centre is the same point as the wheel part's location, (0, -680) from the
            // actor, with a 640 radius.
            m_bSphereOrigin = new Vector2(0.0f, -680.0f);
            m_bSphereRadius = 640.0f;

            m_sprWheel = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.FerriWheel01);
            m_sprBase = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.FerriWheelBase01);
            m_sprCabin = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.FerriWheelCabin01);
            m_sprCabin2= Game1.Instance.SpriteDict.GetSprDef(SpriteDict.FerriWheelCabin02);
            m_sprCabin3 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.FerriWheelCabin03);
            m_sprWarningLight01 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.FerriWheelLightWarning01);
            m_sprWarningLight02 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.FerriWheelLightWarning02);
            m_sprWarningLight03 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.FerriWheelLightWarning03);
            m_sprWarningMark        = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.FerriWheelLightWarningMark);

            m_wheelPart = new ActorPart();
            m_wheelPart.Texture = m_sprWheel.texture;
            m_wheelPart.SourceRectangle = m_sprWheel.srcRect;
            m_wheelPart.Pivot = m_sprWheel.pivot;
            m_wheelPart.Location = new Vector2(0.0f, -680.0f);
            // Only the wheel becomes a part; the cabins live in m_Cabins and this class updates
            // and draws them itself.
            AddPart(m_wheelPart);

            m_Cabins = new List<FerriWheelCabin>();
            
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(998.0f, 741.0f)));
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(852.0f, 931.0f)));
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(630.0f, 1024.0f)));
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(392.0f, 993.0f)));
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(205.0f, 847.0f)));
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(115.0f, 629.0f)));
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(143.0f, 395.0f)));
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(286.0f, 205.0f)));
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(505.0f, 111.0f)));
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(743.0f, 139.0f)));
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(933.0f, 283.0f)));
            m_Cabins.Add(new FerriWheelCabin(this, new Vector2(1027.0f, 503.0f)));
            m_WheelSound = Game1.Instance.Audio.GetCue("FerriWheel");
            // GetCue can give back null here, so the cue is played only when it was found.
            if (m_WheelSound != null)
            {
                m_WheelSound.Play();
            }
        }

        public override void Update(float fDeltaTime)
        {
            // The wheel turns at 0.25 radians per second, one full turn every 2π / 0.25 ≈ 25.1 s.
            // Rotation keeps growing without wrapping.
            m_wheelPart.Rotation +=  fDeltaTime * 0.25f;
            foreach (ActorPart part in m_Parts)
            {
                part.Update(fDeltaTime);
            }
            
            // The cabins update after the parts, so they see the wheel rotation already advanced
            // this frame. base.Update is not called.
            for (int i = 0; i < m_Cabins.Count; i++)
            {
                m_Cabins[i].Update(m_wheelPart, fDeltaTime);
            }
        }
        public override void Draw(SpriteBatch batch,Vector2 ViewLocation )
        {

            // base.Draw runs first, so whatever it draws lies beneath the cabins.
            base.Draw(batch, ViewLocation);
            Vector2 loc;
            foreach (FerriWheelCabin cabin in m_Cabins)
            {
                // A dead cabin skips its rear sprite, but its passengers and its front
                // (m_sprCabin3) sprite are still drawn.
                if (cabin.Health > 0)
                {
                    loc = cabin.Location - ViewLocation;
                    batch.Draw(m_sprCabin.texture, loc, (Rectangle?)m_sprCabin.srcRect, Color.White, cabin.Rotation, m_sprCabin.pivot, 1.0f, SpriteEffects.None, 0.0f);
                }
                foreach (Actor actor in cabin.Passengers)
                {
                    actor.Draw(batch, ViewLocation);
                }
                DrawForegroundCabin(cabin, batch, ViewLocation);
            }
        }

        /// <summary>
        /// Damage goes only to cabins with Health above 0. The wheel itself takes none, and
        /// base.ApplyRadialDamage is not called.
        /// </summary>
        public override void ApplyRadialDamage(float fCriticalDamageRadius,float fDamageRadius, Vector2 center)
        {
            foreach (FerriWheelCabin cabin in m_Cabins)
            {
                if (cabin.Health > 0)
                {
                    cabin.ApplyRadialDamage(fCriticalDamageRadius,fDamageRadius, center);
                }
            }
        }

        

        void DrawForegroundCabin( FerriWheelCabin cabin, SpriteBatch batch,Vector2 ViewLocation )
        {
            Vector2 loc = cabin.Location - ViewLocation;
            if (cabin.Health > 0)
            {
                batch.Draw(m_sprCabin2.texture, loc, (Rectangle?)m_sprCabin2.srcRect, Color.White, cabin.Rotation, m_sprCabin2.pivot, 1.0f, SpriteEffects.None, 0.0f);
            }
            else
            {
                batch.Draw(m_sprCabin3.texture, loc, (Rectangle?)m_sprCabin3.srcRect, Color.White, cabin.Rotation, m_sprCabin3.pivot, 1.0f, SpriteEffects.None, 0.0f);
            }
            // The lights sit 2 pixels below the cabin point and rotate with the cabin.
            Vector2 l = loc + new Vector2(0.0f, 2.0f);
            batch.Draw(m_sprWarningLight01.texture, l, (Rectangle?)m_sprWarningLight01.srcRect, Color.White, cabin.Rotation, m_sprWarningLight01.pivot, 1.0f, SpriteEffects.None, 0.0f);
            batch.Draw(m_sprWarningLight02.texture, l, (Rectangle?)m_sprWarningLight02.srcRect, MathUtils.CreateColor( Color.White,cabin.WarningLightIntensity), cabin.Rotation, m_sprWarningLight02.pivot, 1.0f, SpriteEffects.None, 0.0f);


            // The mark appears only for an overweight cabin whose lights are above the safe-area
            // top. It is then pinned 40 pixels below that top and drawn unrotated. For example,
            // with top.Y = 36 and l.Y = -200, it is drawn at y = 76.
            if (cabin.m_bOverweight)
            {
                Vector2 top = Game1.Instance.NormalizeToSafeArea(0.0f, 0.0f);
                if (l.Y < top.Y)
                {
                    l.Y = top.Y + 40.0f;
                    batch.Draw(m_sprWarningMark.texture, l, (Rectangle?)m_sprWarningMark.srcRect, MathUtils.CreateColor(Color.Red, cabin.WarningLightIntensity), 0.0f, m_sprWarningMark.pivot, 1.0f, SpriteEffects.None, 0.0f);
                }
            }
        }

        /// <summary>
        /// Cabins are stopped first, then the wheel cue. Setting the cue to null makes a second
        /// call skip it.
        /// </summary>
        public override void StopSounds()
        {
            foreach (FerriWheelCabin cabin in m_Cabins)
            {
                cabin.StopSounds();
            }
            if (m_WheelSound != null)
            {
                m_WheelSound.Stop(AudioStopOptions.AsAuthored);
                m_WheelSound = null;
            }
            base.StopSounds();
        }
    }

}
