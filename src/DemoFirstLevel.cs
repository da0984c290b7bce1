/*
 * Runs a pre-level introduction as five pages, indexed by m_iStage: two story pages, a how-to-play
 * page, a zombie info page and a controls tooltip page. The constructor enters stage 0. Each
 * select press moves OnSelectPressed one stage forward through GotoStage, and the press on stage 4
 * starts the level instead. GotoStage wraps story text into m_Lines only for stages 0 and 1, and
 * Draw lays those lines out; the other stages are drawn from fixed layouts on every frame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    //The screens for the first level description
    public class DemoFirstLevel : Screen
    {
        
        //0 - Story 1
        //1 - Story 2
        //2 - How to Play
        //3 - Zombie Info
        //4 - Tooltips
        protected int m_iStage; 

        /// <summary>
        /// Holds the wrapped story text for the current page; GotoStage fills it for stages 0 and
        /// 1, and Draw reads it only on those stages.
        /// </summary>
        protected List<string> m_Lines;

        public DemoFirstLevel()
            : base()
        {
            m_bClosed = false;

            ResetInputStatus();

            //Select Stage
            GotoStage(0);
        }

        public override void Draw(SpriteBatch batch)
        {
            if (m_iStage == 0 || m_iStage == 1)
            {
                Game1.Instance.DrawFade(Color.Black, batch);

                // The origin is the texture's top-centre, so the banner is centred on the viewport
                // at y 128; a 1280 wide viewport centres it at x 640.
                batch.Draw(Game1.Menus[28], new Vector2(Game1.ViewportWidth >> 1, 128), null, Color.White, 0f, new Vector2(Game1.Menus[28].Width >> 1, 0), 1f, SpriteEffects.None, 0f);

                #region Message box

                const int ORIGIN_X = 400;
                const int ORIGIN_Y = 512;

                int iLineY = ORIGIN_Y;
                foreach (string txt in m_Lines)
                {
                    TextureFont.WriteText(ORIGIN_X, iLineY, txt);
                    // Lines start at (400, 512), each one font height plus 7 below the last; a 20
                    // pixel font places them at y 512, 539 and 566.
                    iLineY += TextureFont.Height + 7;
                }

                #endregion

                DrawContinueButton(batch);
            }
            else if (m_iStage == 2)
            {
                //Display basic how to play
                batch.Draw(Game1.Menus[11], Vector2.Zero, Color.White);
                MenuHelper.DrawHowToPlay(batch);
                DrawContinueButton(batch);
            }
            else if (m_iStage == 3)
            {
                batch.Draw(Game1.Menus[11], Vector2.Zero, Color.White);
                // Stage 3 describes entry 1 of the zombie table.
                TZombieTable zomb1 = Game1.Instance.ZombieTable[1];
                MenuHelper.DrawZombieInfo(zomb1,  batch);
                DrawContinueButton(batch);
            }
            else if (m_iStage == 4)
            {
                // The gray tint darkens the background behind the tooltip box.
                batch.Draw(Game1.Menus[11], Vector2.Zero, Color.Gray);
                
                Vector2 boxPos = new Vector2(250,70);

                SpriteDef boxInfo = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MsgBoxIconTooltip01);
                batch.Draw(boxInfo.texture, boxPos,
                                    boxInfo.srcRect, Color.White,
                                    0f, boxInfo.pivot, 1f,
                                    SpriteEffects.None, 0f);                             

                // Text starts 80 right of and 95 below the box position, at (330, 165); the
                // message goes font height plus 4 under the yellow title.
                int boxX = (int)boxPos.X + 80;
                int boxY = (int)boxPos.Y + 95;

                TextureFont.WriteText(boxX, boxY, TextDict.TXT_TooltipTitle, Color.Yellow, Vector2.One);
                boxY += TextureFont.Height + 4;
                TextureFont.WriteText(boxX, boxY, TextDict.TXT_Level01Msg1,Color.White, Vector2.One);

                string text3 = TextDict.TXT_TextNextWeaponControl;
                string text4 = TextDict.TXT_TextPrevWeaponControl;

                string text5 = TextDict.TXT_TextShootControl;
                string text6 = TextDict.TXT_TextAimControl;

                // Shifts the controls image and all six labels 50 pixels right, so they move
                // together.
                int textOffset = 50;

                //controls refresh.
                Vector2 buttonsPos = new Vector2(500 + textOffset, (((float)Game1.ViewportHeight) * 0.5f) - 90f);
                // The image sits at x 550, 90 above the vertical middle, so a 720 pixel tall
                // viewport puts it at y 270; the labels use fixed coordinates at three-quarter
                // scale.
                batch.Draw(Game1.Menus[10], buttonsPos, Color.White);

                TextureFont.WriteText(772 + textOffset, 318, text3, Color.White, Vector2.One * 0.75f); //next weapon
                TextureFont.WriteText(372 + textOffset, 318, text4, Color.White, Vector2.One * 0.75f);
                TextureFont.WriteText(651 + textOffset, 352, text5, Color.White, Vector2.One * 0.75f);
                TextureFont.WriteText(446 + textOffset, 644, text6, Color.White, Vector2.One * 0.75f);
                TextureFont.WriteText(476 + textOffset, 668, TextDict.TXT_TextAimControlV, Color.White, Vector2.One * 0.75f);
                TextureFont.WriteText(476 + textOffset, 691, TextDict.TXT_TextAimControlH, Color.White, Vector2.One * 0.75f);

                DrawContinueButton(batch);
            }
                  

        }

        private void GotoStage(int stage)
        {
            m_iStage = stage;
            ResetInputStatus();

            // Only the story stages wrap text, at width 800; stages 2 to 4 keep the old m_Lines,
            // which Draw ignores on those stages.
            if (m_iStage == 0)
            {
                m_Lines = TextureFont.SplitText(TextDict.TXT_HistoryText1, 800);
            }else
                if (m_iStage == 1)
                {
                    m_Lines = TextureFont.SplitText(TextDict.TXT_HistoryText2,  800);
                }
        }

        /// <summary>
        /// Stages 0 to 3 advance one step; stage 4 starts the level.
        /// </summary>
        public override bool OnSelectPressed()
        {
            if (m_iStage == 0)
            {
               
                GotoStage(1);
                return true;
            }
            else if (m_iStage == 1)
            {
                GotoStage(2);
                return true;
            }
            else if (m_iStage == 2)
            {
                GotoStage(3);
                return true;
            }
            else if (m_iStage == 3)
            {
                GotoStage(4);
                return true;
            }
            else if (m_iStage == 4)
            {
                StartLevel();
                return true;
            }

            // Any other stage value leaves the press unhandled.
            return false;    
        }

        private void StartLevel()
        {
            // Marks the screen closed, resumes the current level, fades game audio in and menu
            // audio out, and then starts the level music.
            m_bClosed = true;
            Game1.Instance.CurrentGameLevel.UnPause();
            Game1.Instance.Audio.FadeInGameCategory();
            Game1.Instance.Audio.FadeOutMenuCategory();
            Game1.Instance.CurrentGameLevel.PlayLevelMusic();
        }
    }
}
