/*
 * An intro screen shown before a level starts. While open it draws a background menu image, the
 * info panel for zombie table entry 8 and a continue button. Pressing select closes it and resumes
 * the paused level with game audio and level music.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;

namespace ZombieP
{
    public class SwatLevelIntroScreen : Screen
    {
        protected int m_iStage;

        public SwatLevelIntroScreen()
        {
            // Starts open with input state cleared so an earlier press does not carry over.
            m_bClosed = false;
            ResetInputStatus();
            GotoStage(0);
        }

        //
        // Operations
        //
        public override void Draw(SpriteBatch batch)
        {
            // Only stage 0 has content to draw.
            if (m_iStage == 0)
            {
                batch.Draw(Game1.Menus[11], Vector2.Zero, Color.White);
                MenuHelper.DrawZombieInfo(Game1.Instance.ZombieTable[8], batch);
                DrawContinueButton(batch);
            }
        }

        //
        // Helpers
        //
        private void GotoStage(int stage)
        {
            m_iStage = 0;
        }

        public override bool OnSelectPressed()
        {
            // Returning true reports the press as handled.
            StartLevel();
            return true;
        }

        private void StartLevel()
        {
            // Marks the screen closed, unpauses the current level, fades game audio in and menu
            // audio out, then starts the level music.
            m_bClosed = true;
            Game1.Instance.CurrentGameLevel.UnPause();
            Game1.Instance.Audio.FadeInGameCategory();
            Game1.Instance.Audio.FadeOutMenuCategory();
            Game1.Instance.CurrentGameLevel.PlayLevelMusic();
        }
    }
}
