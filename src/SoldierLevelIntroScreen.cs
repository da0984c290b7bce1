/*
 * Shows a two-stage intro before a level. Stage 0 is the info page for entry 1 of the zombie
 * table, and stage 1 is a controls tooltip laid out differently for gamepad and for mouse/keyboard
 * input. The constructor enters stage 0, the first select press advances to stage 1, and the
 * second press starts the level. Draw reads Game1.Instance.InputMethod on every frame, so the
 * tooltip layout follows a change of input method while the page is open.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ZombieP
{
    public class SoldierLevelIntroScreen : Screen
    {
        //0 - info about soldier
        //1 - message about crosshair & tooltip button
        protected int m_iStage; 
        public SoldierLevelIntroScreen()
            : base()
        {
            m_bClosed = false;

            ResetInputStatus();

            //Select Stage
            GotoStage(0);
        }

        public override void Draw(SpriteBatch batch)
        {
            if (m_iStage  == 0)
            {
                // Stage 0 describes entry 1 of the zombie table, the same entry that
                // DemoFirstLevel shows.
                batch.Draw(Game1.Menus[11], Vector2.Zero, Color.White);

                TZombieTable zomb2 = Game1.Instance.ZombieTable[1];
                MenuHelper.DrawZombieInfo(zomb2, batch);

                DrawContinueButton(batch);
                
            }else if (m_iStage == 1)
            {
                // The gray tint darkens the background behind the tooltip box.
                batch.Draw(Game1.Menus[11], Vector2.Zero, Color.Gray);
                                
                Vector2 boxPos = new Vector2(250,70);

                SpriteDef boxInfo = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MsgBoxIconTooltip01);
                batch.Draw(boxInfo.texture, boxPos,
                                    boxInfo.srcRect, Color.White,
                                    0f, boxInfo.pivot, 1f,
                                    SpriteEffects.None, 0f);                             

                // Text starts 80 right of the box, at x 330; this y offset of 95 serves the
                // gamepad branch, and the mouse/keyboard branch replaces it.
                int boxX = (int)boxPos.X + 80;
                int boxY = (int)boxPos.Y + 95;

                

                //tooltip.. present different info if input method is mouse/keyboard or gamepad
                if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
                {
                    // The gamepad layout is the same as DemoFirstLevel stage 4.
                    TextureFont.WriteText(boxX, boxY, TextDict.TXT_TooltipTitle, Color.Yellow, Vector2.One);
                    boxY += TextureFont.Height + 4;
                    TextureFont.WriteText(boxX, boxY, TextDict.TXT_Level01Msg1, Color.White, Vector2.One);

                    string text3 = TextDict.TXT_TextNextWeaponControl;
                    string text4 = TextDict.TXT_TextPrevWeaponControl;

                    string text5 = TextDict.TXT_TextShootControl;
                    string text6 = TextDict.TXT_TextAimControl;

                    int textOffset = 50;

                    //controls refresh.
                    Vector2 buttonsPos = new Vector2(500 + textOffset, (((float)Game1.ViewportHeight) * 0.5f) - 90f);
                    batch.Draw(Game1.Menus[10], buttonsPos, Color.White);

                    TextureFont.WriteText(772 + textOffset, 318, text3, Color.White, Vector2.One * 0.75f); //next weapon
                    TextureFont.WriteText(372 + textOffset, 318, text4, Color.White, Vector2.One * 0.75f);
                    TextureFont.WriteText(651 + textOffset, 352, text5, Color.White, Vector2.One * 0.75f);
                    TextureFont.WriteText(446 + textOffset, 644, text6, Color.White, Vector2.One * 0.75f);
                    TextureFont.WriteText(476 + textOffset, 668, TextDict.TXT_TextAimControlV, Color.White, Vector2.One * 0.75f);
                    TextureFont.WriteText(476 + textOffset, 691, TextDict.TXT_TextAimControlH, Color.White, Vector2.One * 0.75f);

                }
                else
                {
                    // The mouse/keyboard layout starts the title 15 px higher than the gamepad
                    // one, at y offset 80 instead of 95.
                    boxY = (int)boxPos.Y + 80;
                    // The title goes at (330, 150), and each wrapped message line then follows
                    // font height plus 4 lower.
                    TextureFont.WriteText(boxX, boxY, TextDict.TXT_TooltipTitle, Color.Yellow, Vector2.One);
                    boxY += TextureFont.Height + 4;
                

                    // The mouse/keyboard message is rewrapped on every Draw to a width of 1024, with each
                    // line at font height plus 4 pixels.
                    List<string> lines = TextureFont.SplitText(TextDict.TXT_Level01Msg1X, 1024);
                    foreach (string line in lines)
                    {
                        TextureFont.WriteText(boxX, boxY, line, Color.White, Vector2.One);
                        boxY += TextureFont.Height + 4;
                    }

                    string text3 = TextDict.TXT_TextNextWeaponControl;
                    string text4 = TextDict.TXT_TextPrevWeaponControl;

                    string text5 = TextDict.TXT_TextShootControl;


                    //controls refresh.
                    Vector2 buttonsPos = new Vector2(550, (((float)Game1.ViewportHeight) * 0.5f) - 110f);
                    // This image is Menus[34], placed at x 550 and 110 above the vertical middle,
                    // which is 20 pixels higher than the gamepad image; a 720 pixel tall viewport
                    // puts it at y 250.
                    batch.Draw(Game1.Menus[34], buttonsPos, Color.White);
                    

                    // These labels use absolute coordinates, without the 50 pixel shift of the
                    // gamepad layout.
                    TextureFont.WriteText(465, 405, text5, Color.White, Vector2.One * 0.75f);
                    TextureFont.WriteText(650, 300, TextDict.TXT_TextChangeWeaponControl, Color.White, Vector2.One * 0.75f);


                    // The crosshair is drawn around its sprite pivot at (300, 600), and its label
                    // goes 48 pixels right and 8 up, at (348, 592).
                    Vector2 crosshairPos = new Vector2(300, 600);
                    SpriteDef crosshairSprite = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Crosshair01);
                    batch.Draw(crosshairSprite.texture, crosshairPos, 
                                                            crosshairSprite.srcRect, 
                                                            Color.White, 0f, 
                                                            crosshairSprite.pivot, 1f, 
                                                            SpriteEffects.None, 0f);


                    TextureFont.WriteText((int)crosshairPos.X + 48, (int)crosshairPos.Y - 8,
                                                                    TextDict.TXT_TextAimMousePointer, Color.White, Vector2.One * 0.75f);

                    
                    // The tooltip notes restart at absolute y 525 and discard the y reached by the
                    // message lines above.
                    boxY = 525;
                    // Both tips are joined after a leading asterisk into one string wrapped at
                    // 700, then written at x 900 with a fixed 32 pixel step, at y 525, 557, 589
                    // and so on.
                    lines = TextureFont.SplitText("*" + TextDict.TXT_Tooltip09 + " " + TextDict.TXT_Tooltip10, 700);
                    foreach (string line in lines)
                    {
                        TextureFont.WriteText(900, boxY, line, Color.WhiteSmoke, Vector2.One * 0.75f);
                        boxY += 32;
                    }

                }

                // Both input layouts end with the continue button.
                DrawContinueButton(batch);
            }
        }

        private void GotoStage(int stage)
        {
            // Used by the constructor and by the stage 0 press; ResetInputStatus follows the stage
            // change each time.
            m_iStage = stage;
            ResetInputStatus();
        }

        /// <summary>
        /// Every press returns true; a stage other than 0 or 1 changes nothing.
        /// </summary>
        public override bool OnSelectPressed()
        {

            if (m_iStage == 0)
            {
                GotoStage(1);                
            }
            else
                if (m_iStage == 1)
                {
                    StartLevel();
                }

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
