/*
 * Provides the shared behaviour for menu-style screens. Each frame, Update polls either keyboard
 * and mouse or the gamepad and turns button transitions into calls on virtual handlers that
 * subclasses override. It plays the "MenuOk" cue whenever a select, back, pause or X handler
 * reports that it handled the press. The drawing helpers lay out bottom-row hint bars, message
 * boxes and option lists, and, while the mouse is enabled, they record the option or label under
 * the cursor in m_FocusedItemType and m_FocusedItemIndex. Update reads that focus for a click and
 * then clears it, so the code relies on the order Update, then Draw, then the next Update. Held
 * left and right keys repeat through timers in Update, and the gamepad stick repeats up and down
 * through its own axis timer.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    /// <summary>
    /// Subclasses override Draw and the On...Pressed handlers and call the protected helpers. An
    /// override of Update that skips base.Update gets no input dispatch, no left/right repeat and
    /// no focus reset.
    /// </summary>
    public class Screen
    {
        /// <summary>
        /// Identifiers for the clickable hint labels. DrawNavigationButtonWithMouseCheck stores one
        /// in m_FocusedItemIndex when its label is hovered, and MouseClickCheck maps it to
        /// OnSelectPressed (0, 1, 4, 6, 7) or to OnBackPressed (2, 3, 5).
        /// </summary>
        protected const int NB_Select = 0;
        protected const int NB_Continue = 1;
        protected const int NB_Back = 2;
        protected const int NB_ExitMainMenu = 3;
        protected const int NB_Accept = 4;
        protected const int NB_Cancel = 5;
        protected const int NB_Highscores = 6;
        protected const int NB_Exit = 7;

        /// <summary>
        /// The base class does not write this flag. Update returns its negation, so once it becomes
        /// true the caller of Update receives false.
        /// </summary>
        protected bool m_bClosed;
        public bool IsClosed { get { return m_bClosed; } }

        /// <summary>
        /// The base class only reads this value in GetFullScreenFade, so it stays at its default of
        /// 0 unless a subclass assigns it.
        /// </summary>
        protected float m_fFullScreenFadeAlpha;

        /// <summary>
        /// Each flag holds the previous-frame down state of one logical input, so a handler fires
        /// only on the up-to-down transition. Starting at true means an input still held when the
        /// screen is created must be released before it counts.
        /// </summary>
        protected bool m_bScreenSelectDown = true;
        protected bool m_bScreenCancelDown = true;
        protected bool m_bScreenDownPressed = true;
        protected bool m_bScreenUpPressed = true;
        protected bool m_bScreenPausePressed = true;
        protected bool m_bScreenXPressed = true;
        protected bool m_bScreenLeftPressed = true;
        protected bool m_bScreenRightPressed = true;
        /// <summary>
        /// Current left-stick direction code set by UpdateInputFromPad: 0 centred or below
        /// threshold, 1 right, 2 left, 3 up, 4 down.
        /// </summary>
        protected int m_iAxisMode;
        /// <summary>
        /// Seconds the stick has stayed in m_iAxisMode; it wraps back to 0 every half second, which
        /// produces the up/down repeat.
        /// </summary>
        protected float m_AxisModeTime;
        /// <summary>
        /// Seconds a left or right key has been held since its last repeat; Update fires another
        /// OnLeftPressed or OnRightPressed once this passes 0.25.
        /// </summary>
        protected float m_fScreenLeftPressedTime;
        protected float m_fScreenRightPressedTime;

        /// <summary>
        /// Cursor position in viewport coordinates. Only UpdateInputFromKeyboard refreshes it, and
        /// only while the mouse is enabled; hover tests and the crosshair both read it.
        /// </summary>
        protected Vector2 m_ScreenMouse;
        protected SpriteDef m_Crosshair;

        protected int m_FocusedItemType;    // -1 none, 0 = option, 1 = button
        /// <summary>
        /// Its meaning depends on m_FocusedItemType: an option index for type 0, one of the NB_
        /// constants for type 1, and -1 when Update or SetMouseEnabled has cleared it.
        /// </summary>
        protected int m_FocusedItemIndex;

        /// <summary>
        /// Previous-frame state of the left mouse button, so a click acts only on the press edge.
        /// </summary>
        protected bool m_MouseLeftButtonDown;

        /// <summary>
        /// Index of the highlighted menu option. A mouse hover in DrawMenuOptionsWithMouseCheck
        /// overwrites it, and ResetInputStatus sets it back to 0.
        /// </summary>
        protected int m_iCurrentOption;
        /// <summary>
        /// Phase in radians that drives the pulsing colour of the selected option; Update advances
        /// it by 3.5 per second.
        /// </summary>
        protected float m_fSelectionSinOffset;

        /// <summary>
        /// When false, the crosshair is not drawn, the mouse is not polled and no hover focus is
        /// recorded, so only keys or the pad act.
        /// </summary>
        protected bool m_bMouseEnabled;
        /// <summary>
        /// Gates input polling and left/right repeat in Update. Focus is still cleared each frame
        /// while this is false.
        /// </summary>
        protected bool m_bBaseInputEnabled;

        /// <summary>
        /// Game1.Instance and its SpriteDict must already exist when any screen is constructed,
        /// because the crosshair sprite is looked up here.
        /// </summary>
        public Screen()
        {
            m_Crosshair = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.Crosshair01);

            // m_FocusedItemIndex keeps its default of 0 at this point; it only matters once the
            // type is something other than -1.
            m_FocusedItemType = -1;

            m_bMouseEnabled = true;
            m_bBaseInputEnabled = true;
        }

        /// <summary>
        /// Call once per frame before Draw. Input is handled first, so handlers and clicks see the
        /// focus recorded by the previous Draw. Focus is then cleared so the coming Draw can
        /// rebuild it from the current cursor position. The method returns false once the screen is
        /// closed.
        /// </summary>
        public virtual bool Update(float fDeltaTime)
        {
            m_fSelectionSinOffset += fDeltaTime * 3.5f;

            if (m_bBaseInputEnabled)
            {
                UpdateScreenInput(fDeltaTime);

                // Auto-repeat for a held left key. The first press already fired in
                // UpdateInputFromKeyboard, and this timer adds further calls. With 0.1 s frames
                // the timer reads 0.1, 0.2 and then 0.3, which passes 0.25, so a repeat fires
                // every third frame, about every 0.3 s.
                if (m_bScreenLeftPressed)
                {
                    m_fScreenLeftPressedTime += fDeltaTime;
                    if (m_fScreenLeftPressedTime > 0.25f)
                    {
                        m_fScreenLeftPressedTime = 0.0f;
                        OnLeftPressed();
                    }
                }
                // The right key follows the same repeat rule, with its own timer.
                if (m_bScreenRightPressed)
                {
                    m_fScreenRightPressedTime += fDeltaTime;
                    if (m_fScreenRightPressedTime > 0.25f)
                    {
                        m_fScreenRightPressedTime = 0.0f;
                        OnRightPressed();
                    }
                }
            }

            // Clears the focus after input has used it. The Draw helpers set it again this frame
            // if the cursor is over an option or a label.
            m_FocusedItemType = -1;
            m_FocusedItemIndex = -1;

            return !m_bClosed;
        }

        /// <summary>
        /// Empty in the base class. Subclasses draw their content here and call the helpers below,
        /// which also record mouse focus.
        /// </summary>
        public virtual void Draw(SpriteBatch batch)
        {
        }

        /// <summary>
        /// Virtual, so a subclass can compute the fade instead of storing it in
        /// m_fFullScreenFadeAlpha.
        /// </summary>
        public virtual float GetFullScreenFade()
        {
            return m_fFullScreenFadeAlpha;
        }

        /// <summary>
        /// Draws the crosshair at m_ScreenMouse, using the sprite's pivot as the anchor point;
        /// nothing is drawn while the mouse is disabled.
        /// </summary>
        public void DrawMouseCursor(SpriteBatch batch)
        {
            if (m_bMouseEnabled)
            {
                batch.Draw(   m_Crosshair.texture,
                              m_ScreenMouse,
                              m_Crosshair.srcRect,
                              Color.White,
                              0.0f,
                              m_Crosshair.pivot,
                              1.0f,
                              SpriteEffects.None,
                              0.0f);
            }
        }

        /// <summary>
        /// Bottom-row hint for a single Continue action. On a gamepad, the frame is sized to the
        /// label and the A glyph is shown with plain text. Otherwise, the Enter key sprite is shown
        /// inside a fixed 192-pixel frame and the label goes through
        /// DrawNavigationButtonWithMouseCheck, so only the keyboard layout reacts to the mouse.
        /// </summary>
        public void DrawContinueButton(SpriteBatch batch)
        {
            // Shared anchor for all bottom-row hints: the first icon is placed at x 256, y 754 in
            // viewport coordinates.
            Vector2 butLoc = new Vector2(256, 754);
            if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                DrawSingleButtonFrame(batch, butLoc, TextDict.TXT_Continue);

                Game1.Instance.DrawButtonA(butLoc, 0.5f, Color.White, batch);
                // The label starts 24 pixels right of the pad glyph and 8 pixels above its
                // position, at three-quarter scale.
                TextureFont.WriteText((int)butLoc.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Continue, Color.White, new Vector2(0.75f, 0.75f));
            }
            else
            {
                // The keyboard frame starts 32 pixels left of the Enter sprite, so with a width of
                // 192 its caps sit at x 224 and x 416.
                DrawButtonFrame(batch, butLoc - new Vector2(32, 0), 192);

                SpriteDef spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEnter);
                batch.Draw(spr.texture,
                            butLoc,
                            spr.srcRect,
                            Color.White,
                            0.0f,
                            spr.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                // The text starts 60 pixels right of the Enter sprite. A click on it maps through
                // NB_Continue to OnSelectPressed.
                DrawNavigationButtonWithMouseCheck((int)butLoc.X + 60, (int)butLoc.Y - 8, TextDict.TXT_Continue, Color.White, new Vector2(0.75f, 0.75f), NB_Continue);
            }
        }

        /// <summary>
        /// Same layout as DrawContinueButton but with the Select label. A click on the keyboard
        /// label reaches OnSelectPressed through NB_Select.
        /// </summary>
        public void DrawSelectButton(SpriteBatch batch)
        {
            Vector2 butLoc = new Vector2(256, 754);
            if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                DrawSingleButtonFrame(batch, butLoc, TextDict.TXT_Select);

                Game1.Instance.DrawButtonA(butLoc, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Select, Color.White, new Vector2(0.75f, 0.75f));
            }
            else
            {
                DrawButtonFrame(batch, butLoc - new Vector2(32, 0), 192);

                SpriteDef spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEnter);
                batch.Draw(spr.texture,
                            butLoc,
                            spr.srcRect,
                            Color.White,
                            0.0f,
                            spr.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc.X + 60, (int)butLoc.Y - 8, TextDict.TXT_Select, Color.White, new Vector2(0.75f, 0.75f), NB_Select);
            }
        }

        /// <summary>
        /// Single Back hint. Unlike the other single hints, the label-sized frame is drawn for both
        /// input methods, with the B glyph or the Esc key sprite inside it.
        /// </summary>
        public void DrawBackButton(SpriteBatch batch)
        {
            Vector2 butLoc = new Vector2(256, 754);

            DrawSingleButtonFrame(batch, butLoc, TextDict.TXT_Back);

            if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                Game1.Instance.DrawButtonB(butLoc, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Back, Color.White, new Vector2(0.75f, 0.75f));
            }
            else
            {
                SpriteDef spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEsc);
                batch.Draw(spr.texture,
                            butLoc,
                            spr.srcRect,
                            Color.White,
                            0.0f,
                            spr.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                // Labels after the Esc sprite start 35 pixels out, less than the 60 used after
                // Enter. A click maps through NB_Back to OnBackPressed.
                DrawNavigationButtonWithMouseCheck((int)butLoc.X + 35, (int)butLoc.Y - 8, TextDict.TXT_Back, Color.White, new Vector2(0.75f, 0.75f), NB_Back);
            }
        }

        /// <summary>
        /// Two hints on one row: Continue is tied to select and Back to cancel. The pad layout puts
        /// B at x 448 under one frame sized across both labels. The keyboard layout puts Esc at x
        /// 490 inside a fixed 352-pixel frame running from x 224 to x 576.
        /// </summary>
        public void DrawContinueBackButton(SpriteBatch batch)
        {
            Vector2 butLoc = new Vector2(256, 754);
            Vector2 butLoc2;
            if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                butLoc2 = new Vector2(448, 754);
                // The double frame runs from the first location to the end of the second label.
                DrawDoubleButtonFrame(batch, butLoc, TextDict.TXT_Continue, butLoc2, TextDict.TXT_Back);

                Game1.Instance.DrawButtonA(butLoc, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Continue, Color.White, new Vector2(0.75f, 0.75f));
                Game1.Instance.DrawButtonB(butLoc2, 0.5f, Color.White, batch);
                // The second label reuses the first location's Y, so both labels sit on the same
                // row.
                TextureFont.WriteText((int)butLoc2.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Back, Color.White, new Vector2(0.75f, 0.75f));
            }
            else
            {
                butLoc2 = new Vector2(490, 754);
                SpriteDef sprEnter = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEnter);
                SpriteDef sprEsc = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEsc);

                DrawButtonFrame(batch, butLoc - new Vector2(32, 0), 352);

                batch.Draw(sprEnter.texture,
                            butLoc,
                            sprEnter.srcRect,
                            Color.White,
                            0.0f,
                            sprEnter.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc.X + 60, (int)butLoc.Y - 8, TextDict.TXT_Continue, Color.White, new Vector2(0.75f, 0.75f), NB_Continue);

                batch.Draw(sprEsc.texture,
                            butLoc2,
                            sprEsc.srcRect,
                            Color.White,
                            0.0f,
                            sprEsc.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc2.X + 35, (int)butLoc.Y - 8, TextDict.TXT_Back, Color.White, new Vector2(0.75f, 0.75f), NB_Back);
            }
        }

        /// <summary>
        /// Continue and Exit Main Menu hints. The keyboard frame widens to 544 pixels, reaching x
        /// 768, and a click on the second label reaches OnBackPressed through NB_ExitMainMenu.
        /// </summary>
        public void DrawContinueExitMainMenuButton(SpriteBatch batch)
        {
            Vector2 butLoc = new Vector2(256, 754);
            Vector2 butLoc2;
            if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                butLoc2 = new Vector2(448, 754);
                DrawDoubleButtonFrame(batch, butLoc, TextDict.TXT_Continue, butLoc2, TextDict.TXT_ExitMainMenu);

                Game1.Instance.DrawButtonA(butLoc, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Continue, Color.White, new Vector2(0.75f, 0.75f));
                Game1.Instance.DrawButtonB(butLoc2, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc2.X + 24, (int)butLoc.Y - 8, TextDict.TXT_ExitMainMenu, Color.White, new Vector2(0.75f, 0.75f));
            }
            else
            {
                butLoc2 = new Vector2(490, 754);
                SpriteDef sprEnter = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEnter);
                SpriteDef sprEsc = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEsc);

                DrawButtonFrame(batch, butLoc - new Vector2(32, 0), 544);

                batch.Draw(sprEnter.texture,
                            butLoc,
                            sprEnter.srcRect,
                            Color.White,
                            0.0f,
                            sprEnter.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc.X + 60, (int)butLoc.Y - 8, TextDict.TXT_Continue, Color.White, new Vector2(0.75f, 0.75f), NB_Continue);

                batch.Draw(sprEsc.texture,
                            butLoc2,
                            sprEsc.srcRect,
                            Color.White,
                            0.0f,
                            sprEsc.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc2.X + 35, (int)butLoc.Y - 8, TextDict.TXT_ExitMainMenu, Color.White, new Vector2(0.75f, 0.75f), NB_ExitMainMenu);
            }
        }

        public void DrawSelectBackButton(SpriteBatch batch)
        {
            Vector2 butLoc = new Vector2(256, 754);
            Vector2 butLoc2;
            if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                butLoc2 = new Vector2(448, 754);
                DrawDoubleButtonFrame(batch, butLoc, TextDict.TXT_Continue, butLoc2, TextDict.TXT_Back);

                Game1.Instance.DrawButtonA(butLoc, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Select, Color.White, new Vector2(0.75f, 0.75f));
                Game1.Instance.DrawButtonB(butLoc2, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc2.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Back, Color.White, new Vector2(0.75f, 0.75f));
            }
            else
            {
                // The keyboard path pulls Esc in to x 458 inside a 320-pixel frame, whose right
                // cap sits at x 544.
                butLoc2 = new Vector2(458, 754);
                SpriteDef sprEnter = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEnter);
                SpriteDef sprEsc = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEsc);

                DrawButtonFrame(batch, butLoc - new Vector2(32, 0), 320);

                batch.Draw(sprEnter.texture,
                            butLoc,
                            sprEnter.srcRect,
                            Color.White,
                            0.0f,
                            sprEnter.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc.X + 60, (int)butLoc.Y - 8, TextDict.TXT_Select, Color.White, new Vector2(0.75f, 0.75f), NB_Select);

                batch.Draw(sprEsc.texture,
                            butLoc2,
                            sprEsc.srcRect,
                            Color.White,
                            0.0f,
                            sprEsc.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc2.X + 35, (int)butLoc.Y - 8, TextDict.TXT_Back, Color.White, new Vector2(0.75f, 0.75f), NB_Back);
            }
        }

        /// <summary>
        /// Accept and Cancel hints, using the same positions as DrawSelectBackButton. Keyboard
        /// clicks map through NB_Accept to OnSelectPressed and through NB_Cancel to OnBackPressed.
        /// </summary>
        public void DrawAcceptCancelButton(SpriteBatch batch)
        {
            Vector2 butLoc = new Vector2(256, 754);
            Vector2 butLoc2;
            if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                butLoc2 = new Vector2(448, 754);
                DrawDoubleButtonFrame(batch, butLoc, TextDict.TXT_Accept, butLoc2, TextDict.TXT_Cancel);

                Game1.Instance.DrawButtonA(butLoc, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Accept, Color.White, new Vector2(0.75f, 0.75f));
                Game1.Instance.DrawButtonB(butLoc2, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc2.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Cancel, Color.White, new Vector2(0.75f, 0.75f));
            }
            else
            {
                butLoc2 = new Vector2(458, 754);
                SpriteDef sprEnter = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEnter);
                SpriteDef sprEsc = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEsc);

                DrawButtonFrame(batch, butLoc - new Vector2(32, 0), 320);

                batch.Draw(sprEnter.texture,
                            butLoc,
                            sprEnter.srcRect,
                            Color.White,
                            0.0f,
                            sprEnter.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc.X + 60, (int)butLoc.Y - 8, TextDict.TXT_Accept, Color.White, new Vector2(0.75f, 0.75f), NB_Accept);

                batch.Draw(sprEsc.texture,
                            butLoc2,
                            sprEsc.srcRect,
                            Color.White,
                            0.0f,
                            sprEsc.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc2.X + 35, (int)butLoc.Y - 8, TextDict.TXT_Cancel, Color.White, new Vector2(0.75f, 0.75f), NB_Cancel);
            }
        }

        /// <summary>
        /// Highscores and Back hints. The second icon moves further right (500 on the pad, 522 on
        /// the keyboard), and the keyboard frame widens to 368 pixels. A click on the Highscores
        /// label reaches OnSelectPressed through NB_Highscores.
        /// </summary>
        public void DrawHighscoresBackButton(SpriteBatch batch)
        {
            Vector2 butLoc = new Vector2(256, 754);
            Vector2 butLoc2;
            if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                butLoc2 = new Vector2(500, 754);
                DrawDoubleButtonFrame(batch, butLoc, TextDict.TXT_Highscores, butLoc2, TextDict.TXT_Back);

                Game1.Instance.DrawButtonA(butLoc, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Highscores, Color.White, new Vector2(0.75f, 0.75f));
                Game1.Instance.DrawButtonB(butLoc2, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc2.X + 24, (int)butLoc.Y - 8, TextDict.TXT_Back, Color.White, new Vector2(0.75f, 0.75f));
            }
            else
            {
                butLoc2 = new Vector2(522, 754);
                SpriteDef sprEnter = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEnter);
                SpriteDef sprEsc = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEsc);

                DrawButtonFrame(batch, butLoc - new Vector2(32, 0), 368);

                batch.Draw(sprEnter.texture,
                            butLoc,
                            sprEnter.srcRect,
                            Color.White,
                            0.0f,
                            sprEnter.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc.X + 60, (int)butLoc.Y - 8, TextDict.TXT_Highscores, Color.White, new Vector2(0.75f, 0.75f), NB_Highscores);

                batch.Draw(sprEsc.texture,
                            butLoc2,
                            sprEsc.srcRect,
                            Color.White,
                            0.0f,
                            sprEsc.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc2.X + 35, (int)butLoc.Y - 8, TextDict.TXT_Back, Color.White, new Vector2(0.75f, 0.75f), NB_Back);
            }
        }

        /// <summary>
        /// Exit, Back and Purchase hints. The pad layout shows three glyphs (A, B, X) with
        /// full-scale text 12 pixels above each glyph. The keyboard layout shows only Exit on Enter
        /// and Back on Esc, inside a 300-pixel frame.
        /// </summary>
        public void DrawExitBackPurchaseButton(SpriteBatch batch)
        {
            if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                Vector2 butLoc = new Vector2(256, 754);
                Vector2 butLoc2 = new Vector2(400, 754);
                Vector2 butLoc3 = new Vector2(570, 754);
                // The frame's right end is measured from a point 64 pixels past the X glyph, plus
                // the Purchase width term, so it spans all three hints.
                DrawDoubleButtonFrame(batch, butLoc, TextDict.TXT_Exit, butLoc3 + new Vector2(64, 0), TextDict.TXT_Purchase);

                Game1.Instance.DrawButtonA(butLoc, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc.X + 24, (int)butLoc.Y - 12, TextDict.TXT_Exit, Color.White, Vector2.One);
                Game1.Instance.DrawButtonB(butLoc2, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc2.X + 24, (int)butLoc.Y - 12, TextDict.TXT_Back, Color.White, Vector2.One);
                Game1.Instance.DrawButtonX(butLoc3, 0.5f, Color.White, batch);
                TextureFont.WriteText((int)butLoc3.X + 24, (int)butLoc.Y - 12, TextDict.TXT_Purchase, Color.White, Vector2.One);
            }
            else
            {
                Vector2 butLoc = new Vector2(256, 754);
                Vector2 butLoc2 = new Vector2(440, 754);

                SpriteDef sprEnter = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEnter);
                SpriteDef sprEsc = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEsc);

                DrawButtonFrame(batch, butLoc - new Vector2(32, 0), 300);

                batch.Draw(sprEnter.texture,
                            butLoc,
                            sprEnter.srcRect,
                            Color.White,
                            0.0f,
                            sprEnter.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                // A click on Exit maps through NB_Exit to OnSelectPressed, the same handler that
                // Enter calls.
                DrawNavigationButtonWithMouseCheck((int)butLoc.X + 60, (int)butLoc.Y - 8, TextDict.TXT_Exit, Color.White, new Vector2(0.75f, 0.75f), NB_Exit);

                batch.Draw(sprEsc.texture,
                            butLoc2,
                            sprEsc.srcRect,
                            Color.White,
                            0.0f,
                            sprEsc.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                DrawNavigationButtonWithMouseCheck((int)butLoc2.X + 35, (int)butLoc.Y - 8, TextDict.TXT_Back, Color.White, new Vector2(0.75f, 0.75f), NB_Back);
            }
        }

        /// <summary>
        /// Draws only the demo mark sprite at (1150, 250), rotated 0.25 radians (about 14 degrees)
        /// around its pivot. There is no label and no mouse focus.
        /// </summary>
        public void DrawPurchaseButton(SpriteBatch batch)
        {
            SpriteDef spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.DemoMark01);

            batch.Draw(spr.texture,
                        new Vector2(1150, 250),
                        spr.srcRect,
                        Color.White,
                        0.25f,
                        spr.pivot,
                        1.0f,
                        SpriteEffects.None,
                        0.0f);
        }

        /// <summary>
        /// Draws a single X glyph with a full-scale Purchase label for every input method, so no
        /// mouse focus is recorded here.
        /// </summary>
        public void DrawPurchase2Button(SpriteBatch batch)
        {
            Vector2 butLoc = new Vector2(256, 754);
            DrawDoubleButtonFrame(batch, butLoc, TextDict.TXT_Continue, butLoc + new Vector2(64, 0), TextDict.TXT_Purchase);

            Game1.Instance.DrawButtonX(butLoc, 0.5f, Color.White, batch);
            TextureFont.WriteText((int)butLoc.X + 24, (int)butLoc.Y - 12, TextDict.TXT_Purchase, Color.White, Vector2.One);
        }

        /// <summary>
        /// Frames one pad hint as a stretched body sprite between a left cap and a right cap. The
        /// right end lies 24 pixels plus 0.7 of the label width past butLoc. For a label 100 pixels
        /// wide at butLoc.X 256, the right cap sits at 350 and the body covers x 254 to 352.
        /// </summary>
        public void DrawSingleButtonFrame(SpriteBatch batch, Vector2 butLoc, String text)
        {
            Vector2 leftPos = butLoc;
            Vector2 rightPos = butLoc + new Vector2(24 + TextureFont.GetTextWidth(text) * 0.7f, 0);
            Color whiteColor = MathUtils.CreateColor(Color.White, 0.75f);

            SpriteDef buttonFrameBody = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ButtonFrameBody);
            // The body rectangle is centred vertically on butLoc.Y using half its source height,
            // and it extends 2 pixels past each cap position.
            Rectangle rect = new Rectangle((int)leftPos.X - 2, (int)leftPos.Y - (buttonFrameBody.srcRect.Height >> 1), (int)(rightPos.X - leftPos.X) + 4, buttonFrameBody.srcRect.Height);
            batch.Draw(   buttonFrameBody.texture,
                          rect,
                          buttonFrameBody.srcRect,
                          whiteColor);

            SpriteDef spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ButtonFrameLeft);
            batch.Draw( spr.texture,
                        leftPos,
                        spr.srcRect,
                        whiteColor,
                        0.0f,
                        spr.pivot,
                        1.0f,
                        SpriteEffects.None,
                        0.0f);

            spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ButtonFrameRight);
            batch.Draw( spr.texture,
                        rightPos,
                        spr.srcRect,
                        whiteColor,
                        0.0f,
                        spr.pivot,
                        1.0f,
                        SpriteEffects.None,
                        0.0f);
        }

        /// <summary>
        /// Works like DrawSingleButtonFrame but spans two hints. The left end comes from butLoc1,
        /// and the right end is butLoc2 plus 24 and 0.7 of text2's width; text1 plays no part in
        /// the size.
        /// </summary>
        public void DrawDoubleButtonFrame(SpriteBatch batch, Vector2 butLoc1, String text1, Vector2 butLoc2, String text2)
        {
            Vector2 leftPos = butLoc1;
            Vector2 rightPos = butLoc2 + new Vector2(24 + TextureFont.GetTextWidth(text2) * 0.7f, 0);
            Color whiteColor = MathUtils.CreateColor(Color.White, 0.75f);

            SpriteDef buttonFrameBody = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ButtonFrameBody);
            Rectangle rect = new Rectangle( (int)leftPos.X - 2, 
                                            (int)leftPos.Y - (buttonFrameBody.srcRect.Height >> 1), 
                                            (int)(rightPos.X - leftPos.X) + 4, 
                                            buttonFrameBody.srcRect.Height);
            batch.Draw( buttonFrameBody.texture,
                        rect,
                        buttonFrameBody.srcRect,
                        whiteColor);

            SpriteDef spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ButtonFrameLeft);
            batch.Draw(spr.texture,
                        leftPos,
                        spr.srcRect,
                        whiteColor,
                        0.0f,
                        spr.pivot,
                        1.0f,
                        SpriteEffects.None,
                        0.0f);

            spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ButtonFrameRight);
            batch.Draw(spr.texture,
                        rightPos,
                        spr.srcRect,
                        whiteColor,
                        0.0f,
                        spr.pivot,
                        1.0f,
                        SpriteEffects.None,
                        0.0f);
        }

        /// <summary>
        /// Fixed-width frame for the keyboard hints. width is the distance between the two cap
        /// positions, and the body is widened by 2 pixels on each side.
        /// </summary>
        public void DrawButtonFrame(SpriteBatch batch, Vector2 butLoc, float width)
        {
            Vector2 leftPos = butLoc;
            Vector2 rightPos = butLoc + new Vector2(width, 0);

            Color whiteColor = MathUtils.CreateColor(Color.White, 0.75f);

            SpriteDef buttonFrameBody = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ButtonFrameBody);
            Rectangle rect = new Rectangle((int)leftPos.X - 2, (int)leftPos.Y - (buttonFrameBody.srcRect.Height >> 1), (int)(rightPos.X - leftPos.X) + 4, buttonFrameBody.srcRect.Height);
            Rectangle srcRect = buttonFrameBody.srcRect;
            // Sampling one source column fewer leaves the last column of the body image out of the
            // stretched draw.
            srcRect.Width--;
            batch.Draw(buttonFrameBody.texture,
                        rect,
                        srcRect,
                        whiteColor);

            SpriteDef spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ButtonFrameLeft);
            batch.Draw(spr.texture,
                        leftPos,
                        spr.srcRect,
                        whiteColor,
                        0.0f,
                        spr.pivot,
                        1.0f,
                        SpriteEffects.None,
                        0.0f);

            spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.ButtonFrameRight);
            // The right cap is shifted 2 pixels to land on the body's right edge: the body ends at
            // leftX - 2 + width + 4, which equals rightPos.X + 2.
            batch.Draw(spr.texture,
                        rightPos + new Vector2(2, 0),
                        spr.srcRect,
                        whiteColor,
                        0.0f,
                        spr.pivot,
                        1.0f,
                        SpriteEffects.None,
                        0.0f);
        }

        /// <summary>
        /// Draws a centred message box with an optional icon, frame and button hints. The text is
        /// wrapped and written line by line, and the box, icon and borders are sized from the line
        /// count and the widest line. Button hints are placed below the last line, and their mouse
        /// focus is recorded like the bottom-row hints. Type values other than 0 and 1 draw no
        /// buttons.
        /// </summary>
        public void DrawMessageBox(String text, Color textColor, int type, int icon, bool bWithBox, SpriteBatch batch)  // 0 = yes/no, 1 = close
        {
            // Lines wrap at 40% of the viewport width. The text area is then at least 448 pixels
            // wide and grows to the longest line, measured at scale 1.
            int maxLength = (int)(Game1.ViewportWidth * 0.4f);
            List<String> lines = TextureFont.SplitText(text, maxLength);

            maxLength = 448;
            foreach (String ln in lines)
            {
                int len = TextureFont.GetTextWidth(ln);
                if (len > maxLength)
                {
                    maxLength = len;
                }
            }

            int height = 0;
            // The text starts 48 pixels above the viewport centre. height accumulates one line
            // advance (font height plus 6) per line and later positions the buttons.
            Vector2 center = new Vector2(Game1.ViewportWidth >> 1, (Game1.ViewportHeight >> 1) - 48);
            foreach (String l in lines)
            {
                TextureFont.WriteTextCentered((int)center.X, (int)center.Y + height, l, textColor, Vector2.One);
                height += TextureFont.Height + 6;
            }

            // Worked example with font height 20 and three lines. The box top is 40 above center.Y
            // and its height is 5 * 26 + 40 = 170, so it ends 130 below center.Y. The lines use 78
            // pixels, and the buttons sit 98 below center.Y, inside the box.
            int width = maxLength + 32;
            Rectangle rect = new Rectangle( (int)center.X - (width >> 1),
                                            (int)center.Y - (TextureFont.Height << 1),
                                            width,
                                            ((lines.Count + 2) * (TextureFont.Height + 6)) + (TextureFont.Height << 1));

            // make room for icon
            SpriteDef sprIcon = null;
            // An icon grows the box upward by the icon's source height, so the text position does
            // not change. The sprite definition is kept for the draw below, and -1 means no icon.
            if (icon != -1)
            {
                sprIcon = Game1.Instance.SpriteDict.GetSprDef(icon);
                int height1 = sprIcon.srcRect.Height;
                rect.Y -= height1;
                rect.Height += height1;
            }

            // draw whole box
            if (bWithBox)
            {
                // The fill is drawn only with bWithBox; without it, the icon, text and buttons
                // have no backing quad.
                Color BlackColor = MathUtils.CreateColor(Color.Black, 0.9f);
                Game1.Instance.DrawQuad(BlackColor, rect, batch);
            }

            // draw box icon
            if (icon != -1)
            {
                // The icon is centred horizontally on the box and placed half a font height below
                // its top edge, relative to the icon's pivot.
                batch.Draw(sprIcon.texture,
                            new Vector2(rect.X + (rect.Width >> 1), rect.Y + TextureFont.Height * 0.5f),
                            sprIcon.srcRect,
                            Color.White,
                            0.0f,
                            sprIcon.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);
            }

            // draw box borders
            SpriteDef spr;
            if (bWithBox)
            {
                // The four corner sprites are placed exactly on the rectangle's corners; their
                // pivots decide how they line up with the edges.
                spr = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MsgBoxBorderTopLeft01);
                batch.Draw(spr.texture,
                            new Vector2(rect.X, rect.Y),
                            spr.srcRect,
                            Color.White,
                            0.0f,
                            spr.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                SpriteDef spr2 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MsgBoxBorderBottomLeft01);
                batch.Draw(spr2.texture,
                            new Vector2(rect.X, rect.Y + rect.Height),
                            spr2.srcRect,
                            Color.White,
                            0.0f,
                            spr2.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                SpriteDef spr3 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MsgBoxBorderTopRight01);
                batch.Draw(spr3.texture,
                            new Vector2(rect.X + rect.Width, rect.Y),
                            spr3.srcRect,
                            Color.White,
                            0.0f,
                            spr3.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);

                SpriteDef spr4 = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MsgBoxBorderBottomRight01);
                batch.Draw(spr4.texture,
                            new Vector2(rect.X + rect.Width, rect.Y + rect.Height),
                            spr4.srcRect,
                            Color.White,
                            0.0f,
                            spr4.pivot,
                            1.0f,
                            SpriteEffects.None,
                            0.0f);
            }


            // draw inner box borders
            int ix1 = rect.X + 55;
            // The edge strips start and end 55 pixels in from the corners, 54 above the bottom.
            // The box is at least 480 pixels wide, so the horizontal strips are at least 370
            // pixels long.
            int ix2 = rect.X + rect.Width - 55;
            int iy1 = rect.Y + 55;
            int iy2 = rect.Y + rect.Height - 54;

            if (bWithBox)
            {
                SpriteDef spr_h;
                SpriteDef spr_v;
                spr_h = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MsgBoxBorderHorizontal01);
                spr_v = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MsgBoxBorderVertical01);

                // Each strip is 7 pixels thick and straddles its edge. The top strip starts 5
                // pixels above rect.Y; the bottom strip starts 1 pixel above the bottom edge and
                // is one pixel longer.
                batch.Draw(spr_h.texture,
                            new Rectangle(ix1, rect.Y - 5, ix2 - ix1, 7),
                            spr_h.srcRect,
                            Color.White);

                batch.Draw(spr_h.texture,
                            new Rectangle(ix1, rect.Y + rect.Height - 1, ix2 - ix1 + 1, 7),
                            spr_h.srcRect,
                            Color.White);

                batch.Draw(spr_v.texture,
                            new Rectangle(rect.X - 5, iy1, 7, iy2 - iy1),
                            spr_v.srcRect,
                            Color.White);

                batch.Draw(spr_v.texture,
                            new Rectangle(rect.X + rect.Width - 1, iy1, 7, iy2 - iy1),
                            spr_v.srcRect,
                            Color.White);
            }

            // Type 0 shows Accept on the left and Cancel right-aligned. The pad and keyboard
            // branches use the same row, one font height below the end of the text.
            if (type == 0)
            {
                if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
                {
                    // The A glyph sits 32 pixels in from the left of the text area, which is
                    // maxLength wide and centred on center.X.
                    Vector2 pos = new Vector2(center.X - (maxLength >> 1) + 32, center.Y + height + TextureFont.Height);
                    Game1.Instance.DrawButtonA(pos, 0.5f, Color.White, batch);
                    TextureFont.WriteText((int)pos.X + 24, (int)pos.Y - 8, TextDict.TXT_Accept, Color.White, new Vector2(0.75f, 0.75f));

                    // Cancel is right-aligned: it starts 32 pixels in from the right of the text
                    // area, then moves left by the label width at 0.75 scale plus 8 pixels.
                    pos = new Vector2(center.X + (maxLength >> 1) - 32, center.Y + height + TextureFont.Height);
                    pos.X -= (TextureFont.GetTextWidth(TextDict.TXT_Cancel) * 0.75f + 8);
                    Game1.Instance.DrawButtonB(pos, 0.5f, Color.White, batch);
                    TextureFont.WriteText((int)pos.X + 24, (int)pos.Y - 8, TextDict.TXT_Cancel, Color.White, new Vector2(0.75f, 0.75f));
                }
                else
                {
                    SpriteDef sprEnter = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEnter);
                    SpriteDef sprEsc = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEsc);

                    // The Enter sprite starts 48 pixels in rather than 32, and the Accept label
                    // follows 60 pixels after it.
                    Vector2 butLoc = new Vector2(center.X - (maxLength >> 1) + 48, center.Y + height + TextureFont.Height);

                    batch.Draw(sprEnter.texture,
                                butLoc,
                                sprEnter.srcRect,
                                Color.White,
                                0.0f,
                                sprEnter.pivot,
                                1.0f,
                                SpriteEffects.None,
                                0.0f);

                    DrawNavigationButtonWithMouseCheck((int)butLoc.X + 60, (int)butLoc.Y - 8, TextDict.TXT_Accept, Color.White, new Vector2(0.75f, 0.75f), NB_Accept);

                    butLoc = new Vector2(center.X + (maxLength >> 1) - 32, center.Y + height + TextureFont.Height);
                    butLoc.X -= (TextureFont.GetTextWidth(TextDict.TXT_Cancel) * 0.75f + 8);

                    batch.Draw(sprEsc.texture,
                                butLoc,
                                sprEsc.srcRect,
                                Color.White,
                                0.0f,
                                sprEsc.pivot,
                                1.0f,
                                SpriteEffects.None,
                                0.0f);

                    DrawNavigationButtonWithMouseCheck((int)butLoc.X + 35, (int)butLoc.Y - 8, TextDict.TXT_Cancel, Color.White, new Vector2(0.75f, 0.75f), NB_Cancel);
                }
            }
            else if (type == 1)
            {
                // Type 1 shows only Accept, placed where type 0 puts Cancel, so its position still
                // comes from the Cancel label's width.
                Vector2 pos = new Vector2(center.X + (maxLength >> 1) - 32, center.Y + height + TextureFont.Height);
                pos.X -= (TextureFont.GetTextWidth(TextDict.TXT_Cancel) * 0.75f + 8);
                if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
                {
                    Game1.Instance.DrawButtonA(pos, 0.5f, Color.White, batch);
                    TextureFont.WriteText((int)pos.X + 24, (int)pos.Y - 8, TextDict.TXT_Accept, Color.White, new Vector2(0.75f, 0.75f));
                }
                else
                {
                    SpriteDef sprEnter = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.KeyEnter);
                    batch.Draw(sprEnter.texture,
                                pos,
                                sprEnter.srcRect,
                                Color.White,
                                0.0f,
                                sprEnter.pivot,
                                1.0f,
                                SpriteEffects.None,
                                0.0f);

                    // A click maps through NB_Accept to OnSelectPressed, matching the Enter key.
                    DrawNavigationButtonWithMouseCheck((int)pos.X + 60, (int)pos.Y - 8, TextDict.TXT_Accept, Color.White, new Vector2(0.75f, 0.75f), NB_Accept);
                }
            }
        }

        /// <summary>
        /// Puts the screen back into a fresh input state. It returns the option cursor to 0,
        /// restarts the pulse, clears focus, and marks every input, including the left mouse
        /// button, as held. Nothing fires until that input has been released, and the left/right
        /// repeat timers restart from 0.
        /// </summary>
        public void ResetInputStatus()
        {
            m_iCurrentOption = 0;
            m_fSelectionSinOffset = 0.0f; 

            m_FocusedItemType = -1;
            m_FocusedItemIndex = -1;

            m_bScreenSelectDown = true;
            m_bScreenCancelDown = true;
            m_bScreenDownPressed = true;
            m_bScreenUpPressed = true;
            m_bScreenPausePressed = true;
            m_bScreenXPressed = true;
            m_bScreenLeftPressed = true;
            m_bScreenRightPressed = true;
            m_fScreenLeftPressedTime = 0.0f;
            m_fScreenRightPressedTime = 0.0f;

            m_MouseLeftButtonDown = true;
        }

        /// <summary>
        /// The select, back, pause and X handlers return true when they acted, and only then is the
        /// "MenuOk" cue played. The base versions return false.
        /// </summary>
        public virtual bool OnSelectPressed()
        {
            return false;
        }

        public virtual bool OnBackPressed()
        {
            return false;
        }

        public virtual bool OnPausePressed()
        {
            return false;
        }

        /// <summary>
        /// The direction handlers return nothing and play no cue. Left and right can repeat while a
        /// key is held; up and down repeat only from the gamepad stick.
        /// </summary>
        public virtual void OnUpPressed()
        {

        }

        public virtual void OnDownPressed()
        {

        }

        public virtual void OnLeftPressed()
        {

        }

        public virtual void OnRightPressed()
        {

        }

        public virtual bool OnXPressed()
        {
            return false;
        }

        /// <summary>
        /// Focus is cleared on every toggle, so a hover recorded before the change cannot be acted
        /// on by a later click.
        /// </summary>
        public void SetMouseEnabled(bool bEnabled)
        {
            m_bMouseEnabled = bEnabled;
            m_FocusedItemType = -1;
            m_FocusedItemIndex = -1;
        }

        /// <summary>
        /// Draws each option, highlights currentOption with a pulsing maroon-to-red colour, and
        /// returns the index of the option under the cursor, or -1. baseHeight grows by heightStep
        /// per option, with lastOptionExtraStep added before the last one. From 0 with three
        /// options, a step of 40 and an extra of 20, the options sit at 0, 40 and 100, and
        /// baseHeight ends at 140. An empty list returns -1 and leaves baseHeight unchanged.
        /// </summary>
        protected int DrawMenuOptionsWithMouseCheck(List<String> options, int offsetX, int offsetY, ref int baseHeight, int heightStep, int currentOption, bool bCentered = false, int lastOptionExtraStep = 0)
        {
            int focusedItem = -1;
            Vector2 optionScale = Vector2.One;

            for (int i = 0; i < options.Count; i++)
            {
                // The absolute cosine of the phase repeats every pi, so at 3.5 radians per second
                // the highlight pulses about every 0.9 seconds.
                Color textColor = (currentOption == i) ? Color.Lerp(Color.Maroon, Color.Red, (float)Math.Abs(Math.Cos(m_fSelectionSinOffset))) : Color.White;
                if (i == (options.Count - 1))
                {
                    baseHeight += lastOptionExtraStep;
                }
                if (bCentered)
                {
                    TextureFont.WriteTextCentered(offsetX, offsetY + baseHeight, options[i], textColor, optionScale);
                }
                else
                {
                    TextureFont.WriteText(offsetX, offsetY + baseHeight, options[i], textColor, optionScale);
                }
                // Hit-testing runs for every option even while the mouse is disabled. If options
                // overlap, the last one under the cursor wins.
                if (TextureFont.IsMouseOverText(offsetX, offsetY + baseHeight, options[i], optionScale, bCentered, m_ScreenMouse))
                {
                    focusedItem = i;
                }
                baseHeight += heightStep;
            }
            // Only the shared focus state depends on m_bMouseEnabled; the return value still
            // reports the hover.
            if (m_bMouseEnabled)
            {
                if (focusedItem != -1)
                {
                    m_FocusedItemType = 0;
                    m_FocusedItemIndex = focusedItem;
                    // Hovering also moves the keyboard selection, so a later Enter acts on the
                    // hovered option. The highlight follows on the next frame, because this
                    // frame's colours came from the currentOption argument.
                    m_iCurrentOption = m_FocusedItemIndex;
                }
                else if (m_FocusedItemType == 0)
                {
                    // Focus held by a labelled hint (type 1) is left alone, so an option list
                    // drawn after the hint bar does not clear it.
                    m_FocusedItemType = -1;
                }
            }
            return focusedItem;
        }

        /// <summary>
        /// Only the keyboard-and-mouse and gamepad modes poll input; any other input method leaves
        /// every flag and handler untouched.
        /// </summary>
        protected void UpdateScreenInput(float fDeltaTime)
        {
           if (Game1.Instance.InputMethod == Game1.EInputMethod.KEYB_MOUSE)
            {
                UpdateInputFromKeyboard();
            }
            else if (Game1.Instance.InputMethod == Game1.EInputMethod.X360_GAMEPAD)
            {
                UpdateInputFromPad(fDeltaTime);
            }
        }

        /// <summary>
        /// Edge-triggered keyboard handling: each key calls its handler only when it goes from up
        /// to down, judged by the previous-frame flag. Enter and Space both count as select.
        /// </summary>
        void UpdateInputFromKeyboard()
        {
            KeyboardState keyboardState = Keyboard.GetState();

            // select
            if (keyboardState.IsKeyDown(Keys.Enter) || keyboardState.IsKeyDown(Keys.Space))
            {
                // The cue plays only when the handler returns true. The flag is set either way, so
                // holding the key does not call the handler again.
                if (!m_bScreenSelectDown && OnSelectPressed())
                {
                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
                m_bScreenSelectDown = true;
            }
            else
            {
                m_bScreenSelectDown = false;
            }
            // back
            if (keyboardState.IsKeyDown(Keys.Escape))
            {
                if (!m_bScreenCancelDown && OnBackPressed())
                {
                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
                m_bScreenCancelDown = true;
            }
            else
            {
                m_bScreenCancelDown = false;
            }

            // down
            if (keyboardState.IsKeyDown(Keys.Down))
            {
                if (!m_bScreenDownPressed)
                {
                    OnDownPressed();
                }
                m_bScreenDownPressed = true;
            }
            else
            {
                m_bScreenDownPressed = false;
            }

            // up
            if (keyboardState.IsKeyDown(Keys.Up))
            {
                if (!m_bScreenUpPressed)
                {
                    OnUpPressed();
                }
                m_bScreenUpPressed = true;
            }
            else
            {
                m_bScreenUpPressed = false;
            }

            // left
            if (keyboardState.IsKeyDown(Keys.Left))
            {
                // Left and right fire once here on the press; further calls while the key is held
                // come from the repeat timers in Update.
                if (!m_bScreenLeftPressed)
                {
                    OnLeftPressed();
                }
                m_bScreenLeftPressed = true;
            }
            else
            {
                m_bScreenLeftPressed = false;
                // Releasing the key resets the repeat timer, so the next press waits the full 0.25
                // seconds before repeating.
                m_fScreenLeftPressedTime = 0.0f;
            }

            // right
            if (keyboardState.IsKeyDown(Keys.Right))
            {
                if (!m_bScreenRightPressed)
                {
                    OnRightPressed();
                }
                m_bScreenRightPressed = true;
            }
            else
            {
                m_bScreenRightPressed = false;
                m_fScreenRightPressedTime = 0.0f;
            }

            // pause
            if (keyboardState.IsKeyDown(Keys.Pause))
            {
                if (!m_bScreenPausePressed && OnPausePressed())
                {
                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
                m_bScreenPausePressed = true;
            }
            else
            {
                m_bScreenPausePressed = false;
            }

            // x
            if (keyboardState.IsKeyDown(Keys.X))
            {
                if (!m_bScreenXPressed && OnXPressed())
                {
                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
                m_bScreenXPressed = true;
            }
            else
            {
                m_bScreenXPressed = false;
            }

            // The mouse is polled only here, so in gamepad mode m_ScreenMouse keeps the last value
            // it had in keyboard mode.
            if (m_bMouseEnabled)
            {
                MouseState mouseState = Mouse.GetState();
                // Scales the window-space mouse position into viewport space. With a window twice
                // the viewport size, a mouse at (800, 600) maps to (400, 300). The result is then
                // clamped to the viewport.
                Vector2 mouseXYoffset = new Vector2((float)mouseState.X * (float)Game1.ViewportWidth / Game1.ResolutionWidth, (float)mouseState.Y * (float)Game1.ViewportHeight / Game1.ResolutionHeight);
                m_ScreenMouse = mouseXYoffset;
                m_ScreenMouse.X = MathHelper.Clamp(m_ScreenMouse.X, 0.0f, Game1.ViewportWidth);
                m_ScreenMouse.Y = MathHelper.Clamp(m_ScreenMouse.Y, 0.0f, Game1.ViewportHeight);

                if (mouseState.LeftButton == ButtonState.Pressed)
                {
                    // A click acts only on the press edge and only on focus recorded by the last
                    // Draw; a click on empty space does nothing.
                    if (!m_MouseLeftButtonDown)
                    {
                        // An option click calls OnSelectPressed; m_iCurrentOption was already set
                        // to the hovered option when the list was drawn.
                        if (m_FocusedItemType == 0 && m_FocusedItemIndex != -1)
                        {
                            if (OnSelectPressed())
                            {
                                Game1.Instance.Audio.PlayCue("MenuOk");
                            }
                        }
                        else if (m_FocusedItemType == 1)
                        {
                            // A click on a labelled hint is mapped to select or back by its NB_
                            // index.
                            MouseClickCheck();
                        }
                    }
                    m_MouseLeftButtonDown = true;
                }
                else
                {
                    m_MouseLeftButtonDown = false;
                }
            }
        }

        /// <summary>
        /// Gamepad handling for the controlling player. A, B, Start, X and D-pad up/down are
        /// edge-triggered like the keyboard, and the left stick adds repeating up/down.
        /// </summary>
        void UpdateInputFromPad(float fDeltaTime)
        {
            GamePadState gamePadState = GamePad.GetState(Game1.Instance.ControllingPlayer);
            // Left and right are cleared here and not set anywhere below. In pad mode, therefore,
            // the left/right repeat in Update does not run and no left/right handler is called.
            m_bScreenLeftPressed = false;
            m_bScreenRightPressed = false;

            // select
            if (gamePadState.IsButtonDown(Buttons.A))
            {
                if (!m_bScreenSelectDown && OnSelectPressed())
                {
                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
                m_bScreenSelectDown = true;
            }
            else
            {
                m_bScreenSelectDown = false;
            }

            // back
            if (gamePadState.IsButtonDown(Buttons.B))
            {
                if (!m_bScreenCancelDown && OnBackPressed())
                {
                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
                m_bScreenCancelDown = true;
            }
            else
            {
                m_bScreenCancelDown = false;
            }

            // down
            if (gamePadState.IsButtonDown(Buttons.DPadDown))
            {
                if (!m_bScreenDownPressed)
                {
                    OnDownPressed();
                }
                m_bScreenDownPressed = true;
            }
            else
            {
                m_bScreenDownPressed = false;
            }

            // up
            if (gamePadState.IsButtonDown(Buttons.DPadUp))
            {
                if (!m_bScreenUpPressed)
                {
                    OnUpPressed();
                }
                m_bScreenUpPressed = true;
            }
            else
            {
                m_bScreenUpPressed = false;
            }


            // pause
            if (gamePadState.IsButtonDown(Buttons.Start))
            {
                if (!m_bScreenPausePressed && OnPausePressed())
                {
                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
                m_bScreenPausePressed = true;
            }
            else
            {
                m_bScreenPausePressed = false;
            }

            // x
            if (gamePadState.IsButtonDown(Buttons.X))
            {
                if (!m_bScreenXPressed && OnXPressed())
                {
                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
                m_bScreenXPressed = true;
            }
            else
            {
                m_bScreenXPressed = false;
            }


            // Picks the dominant stick axis, with ties going to the vertical axis, then requires a
            // deflection above 0.25 on it. Positive Y is up on XNA sticks, so 3 means up and 4
            // means down.
            int newMode = 0;
            if (Math.Abs(gamePadState.ThumbSticks.Left.X) > Math.Abs(gamePadState.ThumbSticks.Left.Y))
            {
                if (gamePadState.ThumbSticks.Left.X > 0.25f)
                {
                    newMode = 1;    // right
                }
                else if (gamePadState.ThumbSticks.Left.X < -0.25f)
                {
                    newMode = 2;
                }
            }
            else
            {
                if (gamePadState.ThumbSticks.Left.Y > 0.25f)
                {
                    newMode = 3;
                }
                else if (gamePadState.ThumbSticks.Left.Y < -0.25f)
                {
                    newMode = 4;
                }
            }

            // Any change of direction, including a return to centre, resets the timer to 0, which
            // fires at once below.
            if (newMode != m_iAxisMode)
            {
                m_AxisModeTime = 0.0f;
                m_iAxisMode = newMode;
            }
            else
            {
                m_AxisModeTime += fDeltaTime;
                // Holding one direction wraps the timer every half second. At 60 frames per
                // second, up fires on the first frame and then about every 30 frames. A zero
                // fDeltaTime keeps the timer at 0, which fires every frame.
                if (m_AxisModeTime >= 0.5f)
                {
                    m_AxisModeTime = 0.0f;
                }
            }

            // Only up and down produce calls. Modes 1 and 2 are tracked but trigger nothing, and
            // mode 0 only resets the timer.
            if (m_AxisModeTime == 0.0f)
            {
                switch (m_iAxisMode)
                {
                    case 3:
                        OnUpPressed();
                        break;
                    case 4:
                        OnDownPressed();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes a hint label. When the mouse is enabled and over the label, it draws it orange
        /// and records type 1 focus with buttonIndex. If several labels are under the cursor, the
        /// last one drawn keeps the focus.
        /// </summary>
        void DrawNavigationButtonWithMouseCheck(int x, int y, String str, Color color, Vector2 scale, int buttonIndex)
        {
            if (m_bMouseEnabled)
            {
                if (TextureFont.IsMouseOverText(x, y, str, scale, false, m_ScreenMouse))
                {
                    color = Color.Orange;
                    m_FocusedItemType = 1;
                    m_FocusedItemIndex = buttonIndex;
                }
            }
            TextureFont.WriteText(x, y, str, color, scale);
        }

        void MouseClickCheck()
        {
            // The select-like labels call OnSelectPressed, while Back, Cancel and Exit Main Menu
            // call OnBackPressed, each playing the cue when handled. Index -1 matches neither
            // list, so nothing happens.
            if (m_FocusedItemIndex == NB_Select || m_FocusedItemIndex == NB_Continue || m_FocusedItemIndex == NB_Highscores || m_FocusedItemIndex == NB_Accept || m_FocusedItemIndex == NB_Exit)
            {
                if (OnSelectPressed())
                {
                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
            }
            else if (m_FocusedItemIndex == NB_Back || m_FocusedItemIndex == NB_Cancel || m_FocusedItemIndex == NB_ExitMainMenu)
            {
                if (OnBackPressed())
                {
                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
            }
        }
    }
}
