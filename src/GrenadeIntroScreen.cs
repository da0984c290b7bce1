/*
 * Shows one page about throwing objects over the menu background. The first select press closes
 * it, unpauses the current level and fades from the menu audio category to the game audio category
 * before the level music starts.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ZombieP
{
    public class GrenadeIntroScreen:Screen
    {
        public GrenadeIntroScreen():base()
        {
            m_bClosed = false;
            ResetInputStatus();
        }

        public override void Draw(SpriteBatch batch)
        {
            //Draw menu
            batch.Draw(Game1.Menus[11],
                Vector2.Zero, Color.White);

            MenuHelper.DrawThrowingObjects(batch);

            DrawContinueButton(batch);
        }

        public override bool OnSelectPressed()
        {
            // Every select press ends the screen, and returning true reports that the press was
            // handled.
            StartLevel();

            return true;
        }

        private void StartLevel()
        {
            m_bClosed = true;
            Game1.Instance.CurrentGameLevel.UnPause();
            Game1.Instance.Audio.FadeInGameCategory();
            Game1.Instance.Audio.FadeOutMenuCategory();
            Game1.Instance.CurrentGameLevel.PlayLevelMusic();
        }
    }
}
