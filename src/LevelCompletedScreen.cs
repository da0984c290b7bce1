/*
 * Shows the end-of-level sequence in up to three stages held in m_iStage. The constructor fades
 * game audio into menu audio, builds one non-navigating display zombie per kill-stat type in a
 * row, seeds the first cloud and enters stage 0. Update plays the completion text over a darkening
 * screen for the first 6 seconds while holding input off; after that it clears the level once,
 * animates zombies and clouds, and input opens 2 seconds later. Draw renders the summary with kill
 * counts and scores (stage 0), the unlocked reward weapon (stage 1) or its info (stage 2), and
 * OnSelectPressed moves between stages and finally calls ContinueGame.
 */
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

namespace ZombieP
{
    public class LevelCompletedScreen : Screen
    {
        /// <summary>
        /// A cloud behind the summary; Update moves location by speed times the frame delta and
        /// drops the cloud once it is wholly past the left edge.
        /// </summary>
        public class TCloud
        {
            public SpriteDef spr;
            public Vector2 speed;
            public Vector2 location;
        }

        protected Level m_level;
        /// <summary>
        /// Seconds summed by Update since construction; gates the 6-second intro, the fade and the
        /// 3-second checks in OnSelectPressed.
        /// </summary>
        protected float m_fScreenTime;
        /// <summary>
        /// Completion text played first; set to null once its Update returns false, after which
        /// Draw stops drawing it.
        /// </summary>
        protected LevelText m_Text;

        /// <summary>
        /// Round-robin index into m_CloudSpr, so consecutive clouds alternate between the two
        /// sprites.
        /// </summary>
        protected int m_iCloudIndex;
        /// <summary>
        /// Countdown to the next cloud; left at its default 0, so the first Update past 6 seconds
        /// spawns a cloud at the right edge at once.
        /// </summary>
        protected float m_fTimeToCloud;
        protected SpriteDef m_sprGravestone;
        protected List<TCloud> m_Clouds;
        protected List<SpriteDef> m_CloudSpr;
        protected List<Zombie> m_Zombies;       
        protected SpriteDef m_sprShadow;
        protected SpriteDef m_sprShadow2;        

        protected SpriteDef m_sprRibbon;
        protected SpriteDef m_sprSplatter;
        protected int m_iStage;
        protected bool m_bContinue;

        protected float m_fRibbonRotation;
        protected float m_fRibbonSinOffset;
        /// <summary>
        /// Input lockout in seconds: held at 2 until 6 seconds have passed, reset to 1 by
        /// GotoStage; presses and the continue button wait until it reaches 0 or less.
        /// </summary>
        protected float m_fInputDisabled;
        /// <summary>
        /// Guards ClearLevel so it runs on a single frame only.
        /// </summary>
        protected bool m_bLevelCleared;

        public LevelCompletedScreen(Level level)
        {
            m_level = level;

            m_Text = new LevelText(TextDict.TXT_LevelCompleted);

            m_bLevelCleared = false;
            Game1.Instance.Audio.FadeOutGameCategory();
            Game1.Instance.Audio.FadeInMenuCategory();

            m_sprGravestone = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Gravestone01);
            m_sprShadow = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ZombieShadow01);
            m_sprShadow2 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ZombieShadow02);

            m_sprRibbon = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Ribbon01);
            m_sprSplatter = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MenuSplatter02);

            // Lays out one zombie per KillStats entry, 180 apart, with the row centred on screen
            // and shifted right by 48. A ZombieBumperCar widens the row by 48 because placement
            // gives it 24 extra on each side. Example: three entries with one car give width 3 *
            // 180 + 48 = 588, so the first zombie stands at x = 48 + ViewportWidth / 2 - 294.
            m_Zombies = new List<Zombie>();
            float step = 180;
            int count = Game1.Instance.CurrentGameLevel.KillStats.Count;
            float width = (count * step);
            for (int i = 0; i < count; i++)
            {
                if (Game1.Instance.CurrentGameLevel.KillStats.Keys.ElementAt(i) == typeof(ZombieBumperCar))
                {
                    width += 48;
                }
            }
            Vector2 location = new Vector2(48 + (Game1.ViewportWidth >> 1) - (width * 0.5f), 517);    
            // Starting at a random key and wrapping with % count visits every key once in rotated
            // order; with zero entries neither loop runs and no zombie is made.
            int start = Game1.Instance.Rand.Next(count);
            for (int i = 0; i < count; i++)
            {
                Type type = Game1.Instance.CurrentGameLevel.KillStats.Keys.ElementAt(start);
                SpawnZombie(location, type);
                // Trace for keys A, car, B from A: A at x0; step 180, the car is next so add 24
                // and it lands at x0 + 204; step 180 and 24 after the car, so B lands at x0 + 408.
                location += new Vector2(step, 0);    
                if (type == typeof(ZombieBumperCar))
                {
                    location += new Vector2(24, 0);
                }
                start = (start + 1) % count;
                // Looks ahead so the 24-unit gap also comes before a car; the i + 1 check stops
                // the wrapped index from adding space after the last zombie.
                if (i + 1 < count)
                {
                    type = Game1.Instance.CurrentGameLevel.KillStats.Keys.ElementAt(start);
                    if (type == typeof(ZombieBumperCar))
                    {
                        location += new Vector2(24, 0);
                    }
                }
            }

            m_iCloudIndex = 0;
            m_CloudSpr = new List<SpriteDef>();
            m_CloudSpr.Add(Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Cloud01));
            m_CloudSpr.Add(Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Cloud02));
            m_Clouds = new List<TCloud>();
            // The first cloud starts mid-screen so the sky is not empty; later ones enter at the
            // right edge.
            SpawnCloud(Game1.ViewportWidth >> 1);

            Game1.Instance.Audio.PlayMusic("MusicGameOver");

            // Stage 0 is the summary; its 1-second lockout is overwritten by Update, which keeps
            // the lockout at 2 until 6 seconds pass.
            GotoStage(0);
        }

        public override bool Update(float fDeltaTime)
        {
            m_fScreenTime += fDeltaTime;
            // Ribbon spins at 0.5 radians per second; the sine phase drives the ribbon's pulsing
            // scale in DrawWeaponUnlocked.
            m_fRibbonRotation += fDeltaTime * 0.5f;
            m_fRibbonSinOffset += fDeltaTime * (float)2.5f;
            m_fInputDisabled -= fDeltaTime;

            if (m_Text != null)
            {
                if (!m_Text.Update(fDeltaTime))
                {
                    m_Text = null;
                }
            }

            // Before 6 seconds only the timers and the text advance.
            if (m_fScreenTime >= 6.0f)
            {
                if (!m_bLevelCleared)
                {
                    m_bLevelCleared = true;
                    Game1.Instance.CurrentGameLevel.ClearLevel();
                }
                foreach (Zombie zombie in m_Zombies)
                {
                    zombie.Update(fDeltaTime);
                    // Runs after zombie.Update, so this fixed pose replaces whatever arm state the
                    // update produced: left arm straight, right arm at 1.5 times the body
                    // rotation, pinned at (3, -48).
                    if (zombie is ZombieHeavy)
                    { 
                        ZombieHeavy heavy = (ZombieHeavy)zombie;
                        heavy.m_LeftArm.Rotation = 0;
                        heavy.m_RightArm.Rotation = heavy.m_Body.Rotation * 1.5f;
                        heavy.m_RightArm.Location = new Vector2(3, -48);
                    }
                    if (zombie is ZombieBumperCar)
                    {
                        ((ZombieBumperCar)zombie).ShowHealth = false;
                    }
                }

                m_fTimeToCloud -= fDeltaTime;
                if (m_fTimeToCloud <= 0)
                {
                    // The next cloud comes 60 to 75 seconds later and enters at the right edge of
                    // the viewport.
                    m_fTimeToCloud = 60 + ((float)Game1.Instance.Rand.NextDouble() * 15);
                    SpawnCloud(Game1.ViewportWidth);
                }
                // The index advances only when nothing is removed, because RemoveAt shifts the
                // next cloud into slot i. A cloud goes once its X is below minus its sprite width,
                // so its whole source rectangle is left of the screen.
                for (int i = 0; i < m_Clouds.Count; )
                {
                    TCloud cloud = m_Clouds[i];
                    cloud.location += cloud.speed * fDeltaTime;     
                    if (cloud.location.X < -cloud.spr.srcRect.Width)
                    { 
                        m_Clouds.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            else
            {
                // Keeps the lockout topped up, so input opens 2 seconds after the 6-second mark.
                m_fInputDisabled = 2;
            }

            // Base input follows the same lockout as the continue button.
            m_bBaseInputEnabled = (m_fInputDisabled <= 0);

            return base.Update(fDeltaTime);
        }

        public override void Draw(SpriteBatch batch)
        {            
            // The overlay reaches full black after 2 seconds; at 1 second its alpha is 0.5.
            float fade = MathHelper.Clamp(m_fScreenTime * 0.5f, 0.0f, 1.0f);
            Game1.Instance.DrawFade(MathUtils.CreateColor(Color.Black, fade), batch);

            // While the text plays only it is drawn over the fade; stage content waits for both
            // the text to end and 6 seconds to pass.
            if (m_Text == null)
            {
                if (m_fScreenTime >= 6.0f)
                {

                    if (m_iStage == 0)
                    {
                        batch.Draw(Game1.Menus[1], Vector2.Zero, Color.White);

                        Vector2 origin = new Vector2(Game1.Menus[13].Width, Game1.Menus[13].Height);
                        batch.Draw(Game1.Menus[13], (new Vector2(1040, 656)) + (origin * 0.5f), null, Color.White, 0.15f, origin * 0.5f, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);

                        // Skips the top 121 pixels of the splatter source and moves the draw point
                        // down by the same 121, so the remaining part sits where it would
                        // uncropped.
                        int cropY = 121;
                        Rectangle src = new Rectangle(m_sprSplatter.srcRect.X, m_sprSplatter.srcRect.Y + cropY, m_sprSplatter.srcRect.Width, m_sprSplatter.srcRect.Height - cropY);
                        batch.Draw(m_sprSplatter.texture, new Vector2(385, 553 + cropY), src, Color.White, 0.0f, m_sprSplatter.pivot, 1.0f, SpriteEffects.None, 0);

                        // EndZoneLevel of -1 selects the ordinary summary with gravestones; any
                        // other value selects the zone-cleared variant.
                        if (m_level.EndZoneLevel == -1)
                        {
                            DrawEndLevelNormal(batch);
                        }
                        else
                        {
                            DrawEndLevelBoss(batch);
                        }
                    }
                    else if (m_iStage == 1)
                    {
                        DrawWeaponUnlocked(batch);
                    }
                    else if (m_iStage == 2)
                    {
                        batch.Draw(Game1.Menus[11], Vector2.Zero, Color.White);
                        // Finds the table row whose instance has the reward weapon's runtime type;
                        // stage 2 is reached only from stage 1, which OnSelectPressed enters only
                        // with a reward weapon set.
                        foreach (TWeaponTable weapon in Game1.Instance.WeaponTable)
                        {
                            if (m_level.RewardWeapon.GetType() == weapon.Instance.GetType())
                            {
                                MenuHelper.DrawWeaponInfo(weapon, batch);
                                // Info shows at once; the continue button only once the lockout
                                // ends.
                                if (m_fInputDisabled > 0)
                                {
                                    break;
                                }
                                DrawContinueButton(batch);                                        
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                m_Text.Draw(Vector2.Zero);
            }            
        }

        private void DrawEndLevelNormal(SpriteBatch batch)
        {
            foreach (TCloud cloud in m_Clouds)
            {
                batch.Draw(cloud.spr.texture, cloud.location, cloud.spr.srcRect, MathUtils.CreateColor(Color.White, 0.7f));
            }

            batch.Draw(Game1.Menus[2], new Vector2(0, 207), Color.White);

            foreach (Zombie zombie in m_Zombies)
            {            
                // The gravestone sits 80 right of its zombie, plus 24 for a bumper car to match
                // the wider spacing from the constructor.
                Vector2 gLocation = zombie.Location + new Vector2(80, 0);                
                if (zombie is ZombieBumperCar)
                {
                    gLocation += new Vector2(24, 0);
                }

                batch.Draw(m_sprGravestone.texture, gLocation, m_sprGravestone.srcRect, Color.White, 0.0f, m_sprGravestone.pivot, 1.0f, SpriteEffects.None, 0.0f);
                // The zombies were created from the KillStats keys through Activator, so each
                // runtime type is a key here.
                int killstat = Game1.Instance.CurrentGameLevel.KillStats[zombie.GetType()];
                // Counts below 10 fit on one line, such as X 7; a count like 12 splits into X at
                // 67 above the stone's point and the number at 40 above.
                if (killstat < 10)
                {
                    TextureFont.WriteTextCentered((int)gLocation.X, (int)gLocation.Y - 60, "X " + killstat.ToString(), Color.Red, new Vector2(0.75f, 0.75f));
                }
                else
                {
                    TextureFont.WriteTextCentered((int)gLocation.X, (int)gLocation.Y - 67, "X", Color.Red, new Vector2(0.75f, 0.75f));
                    TextureFont.WriteTextCentered((int)gLocation.X, (int)gLocation.Y - 40, killstat.ToString(), Color.Red, new Vector2(0.75f, 0.75f));
                }
                 
            }

            // Drawn after the gravestones and before the zombies, so it overlaps the stones and
            // the zombies stand on top of it.
            batch.Draw(Game1.Menus[3], new Vector2(0, 495), Color.White);

            foreach (Zombie zombie in m_Zombies)
            {
                // Each shadow is drawn before its zombie so it lies underneath; the bumper car
                // uses the second shadow 7 up, the others 5 up.
                if (zombie is ZombieBumperCar)
                {
                    batch.Draw(m_sprShadow2.texture, zombie.Location - new Vector2(0, 7), m_sprShadow2.srcRect, Color.White, 0.0f, m_sprShadow2.pivot, 1.0f, SpriteEffects.None, 0.0f);                   

                }
                else
                {
                    batch.Draw(m_sprShadow.texture, zombie.Location - new Vector2(0, 5), m_sprShadow.srcRect, Color.White, 0.0f, m_sprShadow.pivot, 1.0f, SpriteEffects.None, 0.0f);
                }
                zombie.Draw(batch, Vector2.Zero);
            }

            Vector2 mid = new Vector2(Game1.ViewportWidth >> 1, Game1.ViewportHeight >> 1);
            TextureFont.WriteTextCentered((int)mid.X, 164, m_level.LevelId + "   completed", Color.Red, Vector2.One * 1.5f);
                        
            DrawScore(batch);
        }

        private void DrawEndLevelBoss(SpriteBatch batch)
        {
            foreach (TCloud cloud in m_Clouds)
            {
                batch.Draw(cloud.spr.texture, cloud.location, cloud.spr.srcRect, MathUtils.CreateColor(Color.White, 0.7f));
            }

            batch.Draw(Game1.Menus[2], new Vector2(0, 207), Color.White);

            // Each zone number picks its own image; zone 1 draws it after Menus[3], zones 2 and 3
            // before it, and any other value shows neither.
            if (m_level.EndZoneLevel == 1)
            {
                batch.Draw(Game1.Menus[3], new Vector2(0, 495), Color.White);
                batch.Draw(Game1.Menus[6], new Vector2(512, 324), Color.White);
            }
            else if (m_level.EndZoneLevel == 2)
            {
                batch.Draw(Game1.Menus[7], new Vector2(512, 356), Color.White);
                batch.Draw(Game1.Menus[3], new Vector2(0, 495), Color.White);
            }
            else if (m_level.EndZoneLevel == 3)
            {
                batch.Draw(Game1.Menus[8], new Vector2(384, 207), Color.White);
                batch.Draw(Game1.Menus[3], new Vector2(0, 495), Color.White);
            }

            Vector2 mid = new Vector2(Game1.ViewportWidth >> 1, Game1.ViewportHeight >> 1);
            string text = String.Format(TextDict.TXT_ZoneCleared, m_level.EndZoneLevel);
            TextureFont.WriteTextCentered((int)mid.X, 164, text, Color.Red, Vector2.One * 1.5f);

            DrawScore(batch);
        }

        private void DrawScore(SpriteBatch batch)
        {
            // Level money and the persisted total appear as two rows with values 250 right of the
            // labels, the second row one font height plus 8 lower.
            int levelScore = Game1.Instance.CurrentGameLevel.LevelMoney;
            int totalScore = Game1.Instance.PersistentData.Money;

            Vector2 location = new Vector2((Game1.ViewportWidth >> 1) - 170, (Game1.ViewportHeight >> 1) + 160);
            TextureFont.WriteText((int)location.X, (int)location.Y, TextDict.TXT_LevelScoreStat + ":", new Color(200, 200, 200), Vector2.One);
            TextureFont.WriteText((int)location.X + 250, (int)location.Y, levelScore.ToString(), new Color(200, 200, 200), Vector2.One);
            location.Y += TextureFont.Height + 8;
            TextureFont.WriteText((int)location.X, (int)location.Y, TextDict.TXT_TotalScoreStat + ":", Color.White, Vector2.One);
            TextureFont.WriteText((int)location.X + 250, (int)location.Y, totalScore.ToString(), Color.White, Vector2.One);

            if (m_fInputDisabled <= 0)
            {
                DrawContinueButton(batch);
            }
        }

        private void DrawWeaponUnlocked(SpriteBatch batch)
        {
            // Covers the screen in full black whatever the fade in Draw reached.
            Game1.Instance.DrawFade(MathUtils.CreateColor(Color.Black, 1.0f), batch);
            TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 192, TextDict.TXT_WeaponUnlocked, Color.Red, Vector2.One);
            Vector2 middle = new Vector2(Game1.ViewportWidth >> 1, 352);
            // Scale pulses between 1.0 and 1.25: at a sine phase of pi/2 it is 1 + 0.25 = 1.25, at
            // 0 or pi it is 1.0.
            float luma = (float)(Math.Abs(Math.Sin(m_fRibbonSinOffset)) * 0.25f) + 1.0f;
            batch.Draw(m_sprRibbon.texture, middle, m_sprRibbon.srcRect, MathUtils.CreateColor(Color.White, 0.5f), m_fRibbonRotation, m_sprRibbon.pivot, luma, SpriteEffects.None, 0);
            SpriteDef weaponSprDef = Game1.Instance.SpriteDict.GetSprDef(m_level.RewardWeapon.RewardSpr);
            batch.Draw(weaponSprDef.texture, middle, weaponSprDef.srcRect, Color.White, 0.0f, weaponSprDef.pivot, 1.0f, SpriteEffects.None, 0);
            // Subtracting -164 in Y puts the ammo strip 164 below the centre; subtracting half its
            // width centres it horizontally.
            Vector2 ammoPos = middle - new Vector2(m_level.RewardWeapon.WeaponAmmoSrcRect.Width >> 1, -164);
            batch.Draw(Game1.MiscTextures[0],
                                                            ammoPos, m_level.RewardWeapon.WeaponAmmoSrcRect, Color.White);
            TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 482, m_level.RewardWeapon.Name, Color.White, Vector2.One);

            if (m_fInputDisabled <= 0)
            {
                DrawContinueButton(batch);
            }

        }

        private void SpawnCloud(float X)
        {
            TCloud cloud = new TCloud();
            // Sprites alternate round robin; Y is 216 plus up to 64, and every cloud drifts left
            // at 10 units per second.
            cloud.spr = m_CloudSpr[m_iCloudIndex];
            m_iCloudIndex = ((m_iCloudIndex + 1) % m_CloudSpr.Count);
            cloud.location = new Vector2(X, 216 + ((float)Game1.Instance.Rand.NextDouble() * 64));
            cloud.speed = new Vector2(-10, 0);
            m_Clouds.Add(cloud);
        }

        private void SpawnZombie(Vector2 location, Type ZombieClass)
        {
            // Activator.CreateInstance throws unless the type has a public parameterless
            // constructor; flipping every zombie and turning off navigation and talk sounds keeps
            // them as still display figures.
            Zombie zombie = (Zombie)Activator.CreateInstance(ZombieClass);
            zombie.Location = location;
            zombie.Flipped = true;
            zombie.NavigationEnabled = false;
            zombie.PlayTalkSound = false;
            m_Zombies.Add(zombie);
        }

        private void GotoStage(int stage)
        {
            // Every stage change locks input for 1 second and calls ResetInputStatus; entering
            // stage 1 also plays the unlock cue.
            m_bContinue = true;
            m_iStage = stage;            
            m_fInputDisabled = 1;
            ResetInputStatus();

            if (m_iStage == 1)
            {                
                Game1.Instance.Audio.PlayCue("WeaponUnlocked");
            }
        }

        public override bool OnSelectPressed()
        {
            // Presses during the lockout change nothing and report false.
            if (m_fInputDisabled > 0)
            {
                return false;
            }

            // Stage 0 goes to the weapon stage when the level has a reward weapon, otherwise it
            // closes the screen and continues the game; stage 1 goes to stage 2; stage 2 closes
            // and continues.
            if (m_iStage == 0)
            {
                if (m_level.RewardWeapon != null)
                {
                    GotoStage(1);
                    return true;
                }
                else
                {
                    if (m_fScreenTime > 3.0f)
                    {
                        m_bClosed = true;
                        Game1.Instance.ContinueGame();                
                        return true;
                    }
                }
            }
            else
            {
                if (m_iStage == 1)
                {
                    if (m_fScreenTime > 3.0f)
                    {                                
                        GotoStage(2);
                        return true;
                    }
                }
                else
                {
                    if (m_iStage == 2)
                    {
                        m_bClosed = true;
                        Game1.Instance.ContinueGame();                
                        return true;
                    }
                }
            }

            // Any other case, such as a stage-0 or stage-1 press before 3 seconds, leaves the
            // stage unchanged and reports false.
            return false;
        }
    }
}
