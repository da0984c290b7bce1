/*
 * Draws a faded title and wrapped story text, then resumes the current level when Select is
 * pressed.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using System.Collections.Generic;

#endregion

namespace ZombieP
{
    public class SecondLevelIntroScreen : Screen
    {
        protected List<string> m_Lines;

        public SecondLevelIntroScreen()
        {
            m_bClosed = false;
            ResetInputStatus();

            // The text is split once here at width 800, so Draw only writes out the prepared
            // lines.
            m_Lines = TextureFont.SplitText(TextDict.TXT_HistoryText3, 800);
        }

        public override void Draw(SpriteBatch batch)
        {
            Game1.Instance.DrawFade(Color.Black, batch);
            batch.Draw(Game1.Menus[29], new Vector2(Game1.ViewportWidth / 2, 128), null, Color.White, 0f, new Vector2(Game1.Menus[28].Width / 2, 0), 1f, SpriteEffects.None, 0f);

            // The lines start at (400, 512), and each one is TextureFont.Height + 7 pixels below
            // the previous line.
            int x = 400, y = 512;
            for (int i = 0; i < m_Lines.Count; i++)
            {
                TextureFont.WriteText(x, y, m_Lines[i]);
                y += TextureFont.Height + 7;
            }

            DrawContinueButton(batch);
        }

        public override bool OnSelectPressed()
        {
            StartLevel();
            return true;
        }

        /// <summary>
        /// Assumes Game1.Instance.CurrentGameLevel is already set, since it is unpaused and its
        /// music started here. The game audio category fades in as the menu category fades out.
        /// </summary>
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
