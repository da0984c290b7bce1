/*
 * A two-page intro screen shown over a paused level. Page 0 shows one title image with history
 * text, and page 1 shows another image with a level message. Each page's text is wrapped to 800
 * pixels and drawn line by line. Pressing select moves from page 0 to page 1. On page 1 it closes
 * the screen, unpauses the current level and swaps audio from the menu category to the game
 * category before starting level music.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    /// <summary>
    /// Third level intro screen.
    /// </summary>
    public class ThirdLevelIntroScreen : Screen
    {
        /// <summary>
        /// Current page, 0 or 1, changed only through GotoStage.
        /// </summary>
        protected int m_iStage;
        /// <summary>
        /// Wrapped lines of the current page's text, rebuilt by GotoStage on each page change.
        /// </summary>
        protected List<string> m_Lines;

        #region Creation, Destruction
        public ThirdLevelIntroScreen()
            : base()
        {
            m_bClosed = false;
            ResetInputStatus();

            GotoStage(0);
        }
        #endregion

        // Drawing
        #region Implement Abstract Methods
        public override void Draw(SpriteBatch batch)
        {
            // Both pages draw over a black fade, and the continue button is drawn on either page.
            Game1.Instance.DrawFade(Color.Black, batch);

            if (m_iStage == 0)
            {
                // The image is placed at the horizontal screen center, 128 pixels down, with its
                // origin offset by half the width of Menus[28].
                batch.Draw(Game1.Menus[30], new Vector2(Game1.ViewportWidth >> 1, 128), null, Color.White, 0, new Vector2(Game1.Menus[28].Width >> 1, 0), 1.0f, SpriteEffects.None, 0.0f);
                int xPos = 400, yPos = 512;
                foreach (string Line in m_Lines)
                {
                    TextureFont.WriteText(xPos, yPos, Line);
                    // Each line advances by the font height plus 7 pixels of spacing.
                    yPos += TextureFont.Height + 7;
                }
            }
            else if (m_iStage == 1)
            {
                batch.Draw(Game1.Menus[31], new Vector2(Game1.ViewportWidth >> 1, 128), null, Color.White, 0, new Vector2(Game1.Menus[28].Width >> 1, 0), 1.0f, SpriteEffects.None, 0.0f);
                int xPos = 400, yPos = 512;
                foreach (string Line in m_Lines)
                {
                    TextureFont.WriteText(xPos, yPos, Line);
                    yPos += TextureFont.Height + 7;
                }
            }

            DrawContinueButton(batch);
        }
        #endregion

        private void GotoStage(int stage)
        {
            // Input status is reset on every page change as well as at construction.
            ResetInputStatus();
            m_iStage = stage;

            if (m_iStage == 0)
            {
                // 800 is the wrap width passed to SplitText.
                m_Lines = TextureFont.SplitText(TextDict.TXT_HistoryText4, 800);
            }
            else if (m_iStage == 1)
            {
                m_Lines = TextureFont.SplitText(TextDict.TXT_Level18Msg1, 800);
            }
        }

        public override bool OnSelectPressed()
        {
            // Returns true only when the screen closes; moving to page 1 returns false.
            if (m_iStage == 0)
            {
                GotoStage(1);
            }
            else if (m_iStage == 1)
            {
                StartLevel();
                return true;
            }
            return false;
        }

        /*
         * Function to start the game.
         */
        private void StartLevel()
        {
            // The closed flag is set before the level is unpaused and the audio categories are
            // faded.
            m_bClosed = true;
            Game1.Instance.CurrentGameLevel.UnPause();
            Game1.Instance.Audio.FadeInGameCategory();
            Game1.Instance.Audio.FadeOutMenuCategory();
            Game1.Instance.CurrentGameLevel.PlayLevelMusic();
        }
    }
}
