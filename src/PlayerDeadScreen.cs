/*
 * Game-over screen shown after the player dies. The death cause picks a silent preload delay (5, 3
 * or 1 seconds) and the bouncing message. Until that delay runs out, Update only counts down and
 * Draw shows nothing. Afterwards the screen fades game audio out and menu audio in once, darkens
 * the screen and scatters blood splats. After 5 more seconds it enables input and clears the
 * current level. From then on Select restarts the level, or exits to the main menu from the
 * confirmation stage, and Back toggles between the two stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class PlayerDeadScreen : Screen
    {
        public enum EDeadCause
        {
            DEAD_ZOMBIE,
            DEAD_NORMAL,
            DEAD_HUMANDIE
        }

        /// <summary>
        /// Stage 0 is the main view with the continue/exit prompt and tooltip. Stage 1 is the
        /// exit-to-main-menu confirmation box.
        /// </summary>
        protected int m_iStage;
        protected bool m_bFadeSounds;
        /// <summary>
        /// Set once more than 5 seconds have passed after the preload. Both input handlers ignore
        /// presses until then.
        /// </summary>
        protected bool m_bContinue;
        protected BounceText m_Text;
        protected float m_fScreenTime;
        protected float m_fPreloadTime;
        protected float m_fParticleSpawnTime;

        protected List<Rectangle> m_BloodRectangles;
        
        public class BloodParticle
        {
            public int index;
            public Vector2 location;
            public Color color;
            public float rotation;
            public float desiredScale;
            public float scale;
        }
        protected List<BloodParticle> m_Particles;

        protected string m_Tooltip;
        protected SpriteDef m_sprIcon;

        public PlayerDeadScreen(EDeadCause cause)
        {
            m_bContinue = false;
            m_bFadeSounds = false;

            m_BloodRectangles = new List<Rectangle>();
            m_BloodRectangles.Add(new Rectangle(42, 271, 65, 67));
            m_BloodRectangles.Add(new Rectangle(107, 271, 34, 36));

            // A cause outside these three leaves m_Text null and the preload at zero, so the
            // screen starts at once with no message.
            if (cause == EDeadCause.DEAD_ZOMBIE)
            {
                m_fPreloadTime = 5.0f;
                m_Text = new BounceText(TextDict.TXT_DeadZombie, Color.Red);
            }
            else if (cause == EDeadCause.DEAD_NORMAL)
            {
                m_fPreloadTime = 3.0f;
                m_Text = new BounceText(TextDict.TXT_DeadNormal, Color.Red);
            }
            else if (cause == EDeadCause.DEAD_HUMANDIE)
            {
                m_fPreloadTime = 1.0f;
                m_Text = new BounceText(TextDict.TXT_DeadSurvivor, Color.Red);
            }
            m_Particles = new List<BloodParticle>();

            // Música de game over.
            Game1.Instance.Audio.PlayMusic("MusicGameOver");
            
            // Get promotional tooltip.
            m_Tooltip = Game1.Instance.GetTooltip();
            // Cargar icono segundo plano.
            m_sprIcon = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MsgBoxIconTooltip01);

            GotoStage(0);
        }

        public override bool Update(float fDeltaTime)
        {
            m_fPreloadTime -= fDeltaTime;
            if (m_fPreloadTime <= 0)
            {
                if (!m_bFadeSounds)
                {
                    m_bFadeSounds = true;

                    Game1.Instance.Audio.FadeOutGameCategory();
                    Game1.Instance.Audio.FadeInMenuCategory();
                }

                m_fScreenTime += fDeltaTime;
                if (m_fScreenTime > 5.0f)
                {
                    m_bContinue = true;
                    if (Game1.Instance.CurrentGameLevel != null)
                    {
                        Game1.Instance.CurrentGameLevel.ClearLevel();
                    }
                }

                if (m_Text != null)
                {
                    // The message is dropped as soon as its own Update reports it has finished.
                    if (!m_Text.Update(fDeltaTime))
                    {
                        m_Text = null;
                    }
                }

                // Spawns one splat every 0.25 seconds until there are 100, so spawning stops after
                // about 25 seconds. Subtracting the interval, rather than zeroing it, keeps the
                // leftover time.
                if (m_Particles.Count < 100)
                {
                    m_fParticleSpawnTime += fDeltaTime;
                    if (m_fParticleSpawnTime >= .25f)
                    {
                        m_fParticleSpawnTime -= .25f;

                        BloodParticle P = new BloodParticle();
                        P.index = Game1.Instance.Rand.Next(m_BloodRectangles.Count);
                        P.location = new Vector2((float)Game1.Instance.Rand.NextDouble() * Game1.ViewportWidth, (float)Game1.Instance.Rand.NextDouble() * Game1.ViewportHeight);
                        P.color = MathUtils.CreateColor(Color.White, .5f);
                        // The target scale lies in [1.5, 4.5). Starting at 85% of it makes each
                        // splat grow into place.
                        P.desiredScale = 1.5f + (float)Game1.Instance.Rand.NextDouble() * 3.0f;
                        P.scale = P.desiredScale * .85f;

                        m_Particles.Add(P);
                    }
                }

                for (int i = 0; i < m_Particles.Count; ++i)
                {
                    BloodParticle P = m_Particles[i];
                    // Closes a fraction fDeltaTime of the remaining gap on each update, so growth
                    // slows as the scale nears its target.
                    P.scale = MathHelper.Lerp(P.scale, P.desiredScale, fDeltaTime);
                    m_Particles[i] = P;
                }
            }

            return base.Update(fDeltaTime);
        }

        public override void Draw(SpriteBatch batch)
        {
            if (m_fPreloadTime > 0)
            {
                return;
            }

            // The black overlay's alpha grows with screen time and reaches 1 at 2.5 seconds.
            Game1.Instance.DrawFade(MathUtils.CreateColor(Color.Black, m_fScreenTime / 2.5f), batch);

            foreach (BloodParticle P in m_Particles)
            {
                var source = m_BloodRectangles[P.index];
                batch.Draw(Game1.MiscTextures[0], P.location, source, P.color, P.rotation, 
                    new Vector2(source.Width >> 1, source.Height >> 1), P.scale, SpriteEffects.None, 0.0f);
            }

            if (m_iStage == 0)
            {
                if (m_bContinue)
                {
                    DrawContinueExitMainMenuButton(batch);
                    DrawTooltip(batch);
                }

                if (m_Text != null)
                {
                    m_Text.Draw(Vector2.Zero);
                }
            }
            else if (m_iStage == 1)
            {
                // The confirmation box replaces the stage 0 prompt, message and tooltip.
                DrawMessageBox(TextDict.TXT_ExitToMainMenuWarning, Color.White,
                    0, SpriteDict.MsgBoxIcon01, true, batch);
            }
        }

        private void DrawTooltip(SpriteBatch batch)
        {
            // Icon at (300, 128) at 0.75 scale. The text starts 60 pixels right and 58 pixels
            // below it, with a yellow title and then the tip wrapped at width 1024, one
            // TextureFont.Height per line.
            Vector2 vLocation = new Vector2(300, 128);
            batch.Draw(m_sprIcon.texture, vLocation, m_sprIcon.srcRect, Color.White, 0, m_sprIcon.pivot, .75f, SpriteEffects.None, 0);

            int iBaseX = (int)vLocation.X + 60;
            int iBaseY = (int)vLocation.Y + 58;

            TextureFont.WriteText(iBaseX, iBaseY, TextDict.TXT_TooltipTitle, Color.Yellow, Vector2.One * .75f);
            iBaseY += TextureFont.Height;

            List<string> lines = TextureFont.SplitText(m_Tooltip, 1024);
            foreach (string line in lines)
            {
                TextureFont.WriteText(iBaseX, iBaseY, line, Color.White, Vector2.One * .75f);
                iBaseY += TextureFont.Height;
            }
        }

        private void GotoStage(int stage)
        {
            ResetInputStatus();
            m_iStage = stage;
        }

        public override bool OnSelectPressed()
        {
            // Select does nothing until continue is enabled. It closes the screen before
            // restarting the level or exiting to the main menu.
            if (m_bContinue)
            {
                if (m_iStage == 0)
                {
                    m_bClosed = true;
                    Game1.Instance.RestartLevel(true);
                    return true;
                }
                else if (m_iStage == 1)
                {
                    m_bClosed = true;
                    Game1.Instance.ExitToMainMenu();
                    return true;
                }
            }

            return false;
        }

        public override bool OnBackPressed()
        {
            // Back switches from the main view to the confirmation box and back again, also only
            // after continue is enabled.
            if (m_bContinue)
            {
                if (m_iStage == 0)
                {
                    GotoStage(1);
                    return true;
                }
                else if (m_iStage == 1)
                {
                    GotoStage(0);
                    return true;
                }
            }
            return false;
        }
    }
}
