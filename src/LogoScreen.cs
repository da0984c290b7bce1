using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ZombieP;

namespace ZombieP
{
    public class LogoScreen : Screen
    {
        #region Fields
        protected float m_fTimeToExit;
        protected Texture2D m_Background;
        #endregion
        #region Constructor
        public LogoScreen() : base()
        {
            m_Background = Game1.Instance.Content.Load<Texture2D>("menus/logo");
        }
        #endregion

        #region Overriden methods
        /// <summary>
        /// Update the screen status
        /// </summary>
        /// <param name="fDeltaTime">Elapsed time in seconds</param>
        /// <returns>True if you want the screen to continue receiving updates</returns>
        public override bool Update(float fDeltaTime)
        {
            // Time is accumulated before closing so Draw's fade still has an elapsed value.
            m_fTimeToExit += fDeltaTime;
            // The screen closes and opens the main menu once, after the fade out has completed.
            if (m_fTimeToExit >= 5 && !m_bClosed)
            {
                m_bClosed = true;

                Game1.Instance.OpenScreen(new MainMenuScreen(false));
            }

            return base.Update(fDeltaTime);
        }

        /// <summary>
        /// Draw the screen using the specified batch
        /// </summary>
        /// <param name="batch">Batch that has to be used for drawing</param>
        public override void Draw(SpriteBatch batch)
        {
            // The logo is centred on the viewport at 75% size, using its own centre as the origin.
            Vector2 v = new Vector2(Game1.ViewportWidth >> 1, Game1.ViewportHeight >> 1);
            Vector2 origin = new Vector2(m_Background.Width >> 1, m_Background.Height >> 1);
            batch.Draw(m_Background, v, null, Color.White, 0.0f, origin, 0.75f, SpriteEffects.None, 0.0f);

            //Fade in/out
            float alpha = 0.0f;
            // Alpha goes from 1 to 0 during the first second and rises again after 4 seconds,
            // clamped to 1. Between 1 and 4 seconds no fade is drawn.
            if (m_fTimeToExit < 1)
                alpha = 1 - m_fTimeToExit;
            else if (m_fTimeToExit > 4)
                alpha = MathHelper.Clamp(m_fTimeToExit - 4, 0, 1);

            if (alpha > 0)
                Game1.Instance.DrawFade(MathUtils.CreateColor(Color.Black, alpha), batch);
        }
        #endregion
    }
}
