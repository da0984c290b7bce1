/*
 * Runs a three-step intro before the first level: two story pages, then a how-to-play page.
 * GotoStage sets the step and, for the story pages, splits that page's text into lines. Draw picks
 * the layout from the current step. OnSelectPressed moves forward one step on each select press.
 * On the last step it calls StartLevel, which closes the screen, unpauses the level and switches
 * from the menu audio to the game audio.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace ZombieP
{
    public class FirstLevelIntroScreen:Screen
    {
        /// <summary>
        /// 0 and 1 are the story pages and 2 is the how-to-play page; any other value draws
        /// nothing, and OnSelectPressed returns false for it.
        /// </summary>
        protected int m_iStage;
        /// <summary>
        /// Refilled by GotoStage only for stages 0 and 1; on stage 2 it keeps the last page's
        /// lines, which Draw no longer uses.
        /// </summary>
        protected List<string> m_Lines;

        public FirstLevelIntroScreen():base()
        {
            m_bClosed = false;
            ResetInputStatus();

            // Has to run here so that m_Lines holds the first page before the first Draw
            // enumerates it.
            GotoStage(0);
        }

        public override void Draw(SpriteBatch batch)
        {
            if(m_iStage==0 || m_iStage==1)
            { 
                Game1.Instance.DrawFade(Color.Black, batch);
                // Centred horizontally by putting the origin at half the image's width and the
                // position at half the viewport's width, 128 pixels from the top.
                batch.Draw(Game1.Menus[28],
                    new Vector2(Game1.ViewportWidth>>1, 128), null, Color.White, 0, 
                    new Vector2(Game1.Menus[28].Width>>1, 0), 
                    1, SpriteEffects.None, 0);

                int x=400, 
                    y=512;
                foreach(string text in m_Lines)
                {
                    TextureFont.WriteText(x, y, text);
                    // Each line is drawn one font height plus 7 pixels below the previous one;
                    // with a height of 20, the lines land at y 512, 539 and 566.
                    y += (TextureFont.Height+7);
                }

                DrawContinueButton(batch);
            }
            else if(m_iStage==2) {
                //Draw menu
                batch.Draw(Game1.Menus[11],
                    Vector2.Zero, Color.White);

                MenuHelper.DrawHowToPlay(batch);

                DrawContinueButton(batch);
            }
        }

        private void GotoStage(int stage)
        {
            m_iStage = stage;

            ResetInputStatus();

            if(m_iStage==0) {
                m_Lines=TextureFont.SplitText(TextDict.TXT_HistoryText1, 800);
            }
            else if(m_iStage==1) {
                m_Lines=TextureFont.SplitText(TextDict.TXT_HistoryText2, 800);
            }
        }

        public override bool OnSelectPressed()
        {
            if(m_iStage==0) {
                GotoStage(1);

                return true;
            }
            else if(m_iStage==1) {
                GotoStage(2);

                return true;
            }
            else if(m_iStage==2) {
                StartLevel();

                return true;
            }

            return false;
        }

        private void StartLevel()
        {
            // Closes the screen before unpausing, then fades the game audio category in and the
            // menu category out before the level music starts.
            m_bClosed = true;
            Game1.Instance.CurrentGameLevel.UnPause();
            Game1.Instance.Audio.FadeInGameCategory();
            Game1.Instance.Audio.FadeOutMenuCategory();
            Game1.Instance.CurrentGameLevel.PlayLevelMusic();
        }
    }
}
