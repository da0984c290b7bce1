/*
 * Plays a scripted end-of-game scene, then opens the credits screen. Update moves Veldetor and
 * Carrie left by their velocities each frame and steps m_iState forward as Veldetor's X passes
 * fixed marks. Draw reads the same state to choose which speech line to show. From state 8 a black
 * fade builds up, and at half strength a bouncing end text appears; when that text finishes, or
 * when Select is pressed after three seconds, OnExit closes the screen and opens the credits.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace ZombieP
{
    public class GameCompletedScreen: Screen
    {
        /// <summary>
        /// Scene step from 0 to 9. Steps 0 to 7 advance only when Veldetor's X drops below a fixed
        /// mark, and Draw shows a speech line on odd steps 1, 3, 5 and 7. Step 8 runs the fade, and
        /// step 9 waits for the end text to finish.
        /// </summary>
        protected int       m_iState;
        protected Texture2D m_Sky;
        protected Veldetor   m_Veldetor;
        protected HumanBrun m_Carrie;

        /// <summary>
        /// Grows by 0.25 per second from step 8 on, and Draw clamps it to 0..1, so the screen is
        /// fully black four seconds after the scream.
        /// </summary>
        protected float     m_fFadeTime;

        protected LevelText m_BounceText;

        /// <summary>
        /// Seconds since the screen opened. At 3 or more the continue button is drawn and Select
        /// ends the scene.
        /// </summary>
        protected float     m_fTimeToSkip;

     
        public GameCompletedScreen()
        {
            Game1.Instance.Audio.FadeInGameCategory();
            Game1.Instance.Audio.FadeInMenuCategory();

            Game1.Instance.Audio.PlayMusic("MusicGameCompleted");

            m_Sky = Game1.Instance.Content.Load<Texture2D>("backgrounds/sky03");

            m_Veldetor               = new Veldetor(Game1.Instance.PersistentData);
            m_Veldetor.Location      = new Vector2(1500, 514);

            Weapon weapon           = new WeaponGrenade();
            weapon.Ammo             = 0;
            m_Veldetor.SetCurrentWeapon(weapon);

            m_Veldetor.Flipped                   = true;
            m_Veldetor.NavigationEnabled         = false;
            // Veldetor moves left at 50 units per second from X 1500. If nothing else changes that
            // velocity, the 200-unit walk to the first mark at 1300 takes 4 seconds.
            m_Veldetor.Velocity                  = new Vector2(-50, 0);
            m_Veldetor.m_fSpeedRate              = 0.6f;

            m_Carrie                            = new HumanBrun();
            m_Carrie.Location                   = m_Veldetor.Location + new Vector2(64, 0);
            m_Carrie.NavigationEnabled          = false;
            // Carrie copies Veldetor's velocity once, so both walk together until state 7 changes
            // them separately.
            m_Carrie.Velocity                   = m_Veldetor.Velocity;
            m_Carrie.m_HumanTalkCue             = null;
        }

        public override bool Update(float fDeltaTime)
        {
            m_Veldetor.Update(fDeltaTime);
            // The position is integrated here, after the actor's own Update, so the velocities set
            // by this screen drive the walk directly.
            m_Veldetor.Location  += m_Veldetor.Velocity * fDeltaTime;

            m_Carrie.Update(fDeltaTime);
            m_Carrie.Location  += m_Carrie.Velocity * fDeltaTime;

            if (m_iState == 0)
            {
                if (m_Veldetor.Location.X < 1300)
                {
                    m_iState = 1;
                }
            }
            else if (m_iState == 1)
            {
                if (m_Veldetor.Location.X < 1100)
                {
                    m_iState = 2;
                }
            }
            else if (m_iState == 2)
            {
                if (m_Veldetor.Location.X < 750)
                {
                    m_iState = 3;
                }
            }
            else if (m_iState == 3)
            {
                if (m_Veldetor.Location.X < 680)
                {
                    m_iState = 4;
                }
            }
            else if (m_iState == 4)
            {
                if (m_Veldetor.Location.X < 630)
                {
                    m_iState = 5;
                }
            }
            else if (m_iState == 5)
            {
                if (m_Veldetor.Location.X < 580)
                {
                    m_iState = 6;
                }
            }
            else if (m_iState == 6)
            {
                if (m_Veldetor.Location.X < 380)
                {
                    m_iState = 7;
                }
            }
            else if (m_iState == 7)
            {
                // Last mark: the scream, Carrie's run and Veldetor's stop all happen in the same
                // frame.
                if (m_Veldetor.Location.X < 300)
                {
                    Game1.Instance.Audio.PlayCue("HumanScream");

                    // Carrie runs off at five times her speed while Veldetor stops, and the fade
                    // starts.
                    m_Carrie.Velocity *= 5;
                    m_Veldetor.Velocity = Vector2.Zero;

                    m_iState = 8;
                }
            }
            else if (m_iState == 8)
            {
                // The fade gains 0.25 per second, so it reaches 0.5 two seconds after the scream,
                // and the end text appears over a half-dark scene.
                if (m_fFadeTime >= 0.5f)
                {
                    m_BounceText = new LevelText(TextDict.TXT_TheEnd);
                    m_BounceText.Color = Color.Red;

                    m_iState = 9;
                }
            }

            if (m_iState >= 8)
                m_fFadeTime += fDeltaTime * 0.25f;

            if (m_BounceText != null)
            {
                // The text's Update returning false ends it. It is cleared first, then OnExit
                // moves on to the credits.
                if (!m_BounceText.Update(fDeltaTime))
                {
                    m_BounceText = null;
                    OnExit();
                }
            }

            m_fTimeToSkip += fDeltaTime;

            return base.Update(fDeltaTime);
        }

        public override void Draw(SpriteBatch batch)
        {
            Game1.Instance.DrawFade(Color.Black, batch);

            // Stretches the top 350 rows of the sky texture across the full viewport width at Y
            // 200.
            batch.Draw(m_Sky, new Rectangle(0, 200, Game1.ViewportWidth, 350), new Rectangle(0, 0, m_Sky.Width, 350), Color.White);
            batch.Draw(Game1.Menus[2], new Vector2(0.0f, 207.0f), Color.White);

            m_Veldetor.Draw(batch, Vector2.Zero);
            m_Carrie.Draw(batch, Vector2.Zero);

            // Drawn after the actors, so this layer covers them wherever they overlap.
            batch.Draw(Game1.Menus[3], new Vector2(0.0f, 495.0f), Color.White);

            if (m_iState == 1)
                TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 600, TextDict.TXT_EndSpeech1, Color.Fuchsia, Vector2.One);
            else if (m_iState == 3)
                TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 600, TextDict.TXT_EndSpeech2, Color.White, Vector2.One);
            else if (m_iState == 5)
                TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 600, TextDict.TXT_EndSpeech3, Color.Fuchsia, Vector2.One);
            else if (m_iState == 7)
                TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 600, TextDict.TXT_EndSpeech4, Color.White, Vector2.One);
            else if (m_iState == 8)
            {
                // The last speech line stays only while Carrie's X is above -64. After that she
                // has run past the left side and the line disappears.
                if(m_Carrie.Location.X > -64)
                    TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 600, TextDict.TXT_EndSpeech5, Color.Fuchsia, Vector2.One);
            }

            // The fade is drawn over the whole scene, and the end text and continue button are
            // drawn after it, so they are not darkened.
            Game1.Instance.DrawFade(MathUtils.CreateColor(Color.Black, MathHelper.Clamp(m_fFadeTime, 0.0f, 1.0f)), batch);


            if (m_BounceText != null)
            {
                m_BounceText.Draw(Vector2.Zero);
            }

            if (m_fTimeToSkip >= 3)
                DrawContinueButton(batch);
        }

        public override bool OnSelectPressed()
        {
            // Select does nothing for the first 3 seconds, matching when the continue button
            // appears.
            if (m_fTimeToSkip >= 3)
            {
                OnExit();
                return true;
            }

            return false;
        }

        private void OnExit()
        {
            // Marks this screen closed and opens the credits screen in its place.
            m_bClosed = true;
            Game1.Instance.OpenScreen(new CreditsScreen(true));
        }
    }
}
