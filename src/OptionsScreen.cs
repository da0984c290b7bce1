/*
 * Provides a three-page options menu: a top page, an audio page for music and effects volume, and
 * a key-binding page. GotoState fills m_Options for a page, and the Draw, input and Select
 * handlers branch on m_iStage. On the key page, Select starts a capture that Update completes over
 * later frames through DetectKeyPress. While a capture runs, the base screen's input flag is off.
 * Leaving the audio or key page with Back calls AcceptOptions, which copies volumes and bindings
 * into the game's saved data and saves progress.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace ZombieP
{
    public class OptionsScreen: Screen
    {
        /// <summary>
        /// Current page: 0 is the top menu, 1 is audio and 2 is key bindings. It is only changed
        /// through GotoState, which also rebuilds m_Options to match.
        /// </summary>
        protected int           m_iStage;
        /// <summary>
        /// Capture gate. It is 0 while the key that started a capture is still held, and set to 1
        /// once Enter and Space are both up. Only then does DetectKeyPress run.
        /// </summary>
        protected float         m_fKeyWaitTime;
        protected bool          m_bDrawPaperBackground;
        protected bool          m_bReturnToMainMenu;

        protected List<string>  m_Options;

        /// <summary>
        /// True while the key page is waiting for a new key for the selected row. Up, Down and
        /// Select are blocked during that time, and Back cancels it.
        /// </summary>
        protected bool          m_bChangingKey;

        /// <summary>
        /// When false, Draw shows a 90 percent black overlay instead of the paper background.
        /// </summary>
        public bool DrawPaperBackground
        {
            get { return m_bDrawPaperBackground; }
            set { m_bDrawPaperBackground = value; }
        }

        public OptionsScreen(bool bReturnToMainMenu)
        {
            m_bClosed               = false;
            m_Options               = new List<string>();
            m_bDrawPaperBackground  = true;

            m_bReturnToMainMenu     = bReturnToMainMenu;
            m_bDrawPaperBackground  = true;

            GotoState(0);
        }

        public override bool Update(float fDeltaTime)
        {
            // Key capture runs only on page 2 with a capture active, and the base input flag stays
            // off for every frame of it.
            if (m_iStage == 2 && m_bChangingKey)
            {
                if (m_fKeyWaitTime > 0)
                {
                    DetectKeyPress();
                }
                else
                {
                    KeyboardState keyboard = Keyboard.GetState();
                    // Waiting for Enter and Space to be released stops a still-held select key
                    // from being taken as the new binding.
                    if (!keyboard.IsKeyDown(Keys.Enter) && !keyboard.IsKeyDown(Keys.Space))
                        m_fKeyWaitTime = 1;
                }

                m_bBaseInputEnabled = false;
            }
            else
                m_bBaseInputEnabled = true;

            return base.Update(fDeltaTime);
        }

        private void DetectKeyPress()
        {
            KeyboardState keyboard = Keyboard.GetState();

            if (keyboard.GetPressedKeys().Length > 0)
            {
                // Only the first key in the pressed list is used, even if several keys are down.
                Keys key = (Keys)Keyboard.GetState().GetPressedKeys().GetValue(0);

                // Pause is ignored and the capture keeps waiting for another key.
                if (key == Keys.Pause)
                    return;

                // Escape ends the capture without changing any binding. Any other key is first
                // removed from every binding, so no key is ever bound twice.
                if (key != Keys.Escape)
                {
                    if (Game1.Instance.PersistentData.KeyMapWalkLeft == key)
                        Game1.Instance.PersistentData.KeyMapWalkLeft = 0;

                    if (Game1.Instance.PersistentData.KeyMapWalkRight == key)
                        Game1.Instance.PersistentData.KeyMapWalkRight = 0;

                    if (Game1.Instance.PersistentData.KeyMapJump == key)
                        Game1.Instance.PersistentData.KeyMapJump = 0;

                    if (Game1.Instance.PersistentData.KeyMapGrabBarricade == key)
                        Game1.Instance.PersistentData.KeyMapGrabBarricade = 0;

                    if (Game1.Instance.PersistentData.KeyMapLaserGuide == key)
                        Game1.Instance.PersistentData.KeyMapLaserGuide = 0;

                    for (int iIndex = 0; iIndex < Game1.Instance.PersistentData.KeyMapWeapons.Count; iIndex++)
                    {
                        if (Game1.Instance.PersistentData.KeyMapWeapons[iIndex] == key)
                            Game1.Instance.PersistentData.KeyMapWeapons[iIndex] = 0;
                    }

                    if (m_iCurrentOption == 0)
                        Game1.Instance.PersistentData.KeyMapWalkLeft = key;

                    if (m_iCurrentOption == 1)
                        Game1.Instance.PersistentData.KeyMapWalkRight = key;

                    if (m_iCurrentOption == 2)
                        Game1.Instance.PersistentData.KeyMapJump = key;

                    if (m_iCurrentOption == 3)
                        Game1.Instance.PersistentData.KeyMapGrabBarricade = key;

                    if (m_iCurrentOption == 4)
                        Game1.Instance.PersistentData.KeyMapLaserGuide = key;

                    // Weapon rows start at option 5. For example, option 7 writes
                    // KeyMapWeapons[2].
                    for (int iIndex = 0; iIndex < Game1.Instance.PersistentData.KeyMapWeapons.Count; iIndex++)
                    {
                        if ((iIndex + 5) == m_iCurrentOption)
                        {
                            Game1.Instance.PersistentData.KeyMapWeapons[iIndex] = key;
                            break;
                        }
                    }
                }

                // This runs on every finished capture, Escape included. It turns the mouse back on
                // and resets the wait gate for the next capture.
                m_bScreenCancelDown     = true;
                m_bChangingKey          = false;
                m_fKeyWaitTime          = 0;

                SetMouseEnabled(true);
            }
        }

        public override void Draw(SpriteBatch batch)
        {
            if (m_bDrawPaperBackground)
                batch.Draw(Game1.Menus[11], Vector2.Zero, Color.White);
            else
                Game1.Instance.DrawFade(MathUtils.CreateColor(Color.Black, 0.9f), batch);


            if (m_iStage == 0)
            {
                TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110, TextDict.TXT_Options, Color.Lime, Vector2.One * 1.25f);

                int iVerticalSpace = 78;
                // The literal 78 is passed by ref, and the vertical offset is reset to 78 before
                // the value column is drawn so the two columns line up.
                DrawMenuOptionsWithMouseCheck(m_Options, 675, 150, ref iVerticalSpace, 36, m_iCurrentOption, false);

                DrawSelectBackButton(batch);
            }
            else if (m_iStage == 1)
            {
                TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110, TextDict.TXT_AudioOptions, Color.Lime, Vector2.One * 1.25f);

                int iVerticalSpace = 78;
                int iSpacing = 36;
                DrawMenuOptionsWithMouseCheck(m_Options, 500, 150, ref iVerticalSpace, iSpacing, m_iCurrentOption, false);

                iVerticalSpace = 78;
                for (int iIndex = 0; iIndex < m_Options.Count; iIndex++)
                {
                    // The selected row pulses between maroon and red, following the absolute
                    // cosine of the base screen's selection offset.
                    Color cColor = (m_iCurrentOption == iIndex) ? Color.Lerp(Color.Maroon, Color.Red, (float)Math.Abs(Math.Cos((double)m_fSelectionSinOffset))) : Color.White;

                    if (iIndex == 0)
                    {
                        float fVolume = Game1.Instance.Audio.MusicVolume;
                        // Draws a ten-character bar from GetVolumeStr and a rounded percentage.
                        // For example, a volume of 0.7 draws "|||||||..." and "70%".
                        TextureFont.WriteText(800, 150 + iVerticalSpace, GetVolumeStr(fVolume), cColor, Vector2.One);
                        TextureFont.WriteText(925, 150 + iVerticalSpace, ((int)Math.Round(fVolume * 100)).ToString() + "%", cColor , Vector2.One);
                    }
                    else if (iIndex == 1)
                    {
                        float fVolume = Game1.Instance.Audio.EffectsVolume;
                        TextureFont.WriteText(800, 150 + iVerticalSpace, GetVolumeStr(fVolume), cColor, Vector2.One);
                        TextureFont.WriteText(925, 150 + iVerticalSpace, ((int)Math.Round(fVolume * 100)).ToString() + "%", cColor, Vector2.One);
                    }

                    iVerticalSpace += iSpacing;
                }

                TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 600, TextDict.TXT_AudioMsg01, Color.Gray, Vector2.One);

                DrawBackButton(batch);
            }
            else if (m_iStage == 2)
            {
                TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110, TextDict.TXT_InputOptions, Color.Lime, Vector2.One * 1.25f);

                int iVerticalSpace = 18;
                int iSpacing = 36;
                // The trailing 32 gives the last row extra space, and the value loop adds the same
                // 32 before that row so both columns stay aligned.
                DrawMenuOptionsWithMouseCheck(m_Options, 550, 150, ref iVerticalSpace, iSpacing, m_iCurrentOption, false, 32);

                iVerticalSpace = 18;
                for (int iIndex = 0; iIndex < m_Options.Count; iIndex++)
                {
                    if (iIndex == (m_Options.Count - 1))
                        iVerticalSpace += 32;

                    Color cColor = (m_iCurrentOption == iIndex) ? Color.Lerp(Color.Maroon, Color.Red, (float)Math.Abs(Math.Cos((double)m_fSelectionSinOffset))) : Color.White;

                    if (iIndex == 0)
                    {
                        Keys key = Game1.Instance.PersistentData.KeyMapWalkLeft;
                        // The row being captured shows the waiting message instead of its current
                        // key.
                        string sKey = (m_bChangingKey && m_iCurrentOption == 0) ? TextDict.TXT_KeyMapMsg02 : TextDict.GeKeyText(key);

                        // Each key name is drawn twice: a black copy 2 pixels right and 2 pixels
                        // down of the colored copy acts as a shadow.
                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(900, 150 + iVerticalSpace - 4), Color.Black);
                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(898, 150 + iVerticalSpace - 6), cColor);
                    }
                    else if (iIndex == 1)
                    {
                        Keys key = Game1.Instance.PersistentData.KeyMapWalkRight;
                        string sKey = (m_bChangingKey && m_iCurrentOption == 1) ? TextDict.TXT_KeyMapMsg02 : TextDict.GeKeyText(key);

                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(900, 150 + iVerticalSpace - 4), Color.Black);
                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(898, 150 + iVerticalSpace - 6), cColor);
                    }
                    else if (iIndex == 2)
                    {
                        Keys key = Game1.Instance.PersistentData.KeyMapJump;
                        string sKey = (m_bChangingKey && m_iCurrentOption == 2) ? TextDict.TXT_KeyMapMsg02 : TextDict.GeKeyText(key);

                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(900, 150 + iVerticalSpace - 4), Color.Black);
                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(898, 150 + iVerticalSpace - 6), cColor);
                    }
                    else if (iIndex == 3)
                    {
                        Keys key = Game1.Instance.PersistentData.KeyMapGrabBarricade;
                        string sKey = (m_bChangingKey && m_iCurrentOption == 3) ? TextDict.TXT_KeyMapMsg02 : TextDict.GeKeyText(key);

                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(900, 150 + iVerticalSpace - 4), Color.Black);
                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(898, 150 + iVerticalSpace - 6), cColor);
                    }
                    else if (iIndex == 4)
                    {
                        Keys key = Game1.Instance.PersistentData.KeyMapLaserGuide;
                        string sKey = (m_bChangingKey && m_iCurrentOption == 4) ? TextDict.TXT_KeyMapMsg02 : TextDict.GeKeyText(key);

                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(900, 150 + iVerticalSpace - 4), Color.Black);
                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(898, 150 + iVerticalSpace - 6), cColor);
                    }
                    else if (iIndex >= 5 && iIndex != (m_Options.Count - 1))
                    {
                        Keys key = Game1.Instance.PersistentData.KeyMapWeapons[iIndex - 5];
                        string sKey = (m_bChangingKey && m_iCurrentOption == iIndex) ? TextDict.TXT_KeyMapMsg02 : TextDict.GeKeyText(key);

                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(900, 150 + iVerticalSpace - 4), Color.Black);
                        batch.DrawString(Game1.Fonts[0], sKey, new Vector2(898, 150 + iVerticalSpace - 6), cColor);
                    }

                    iVerticalSpace += iSpacing;
                }

                TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 750, TextDict.TXT_KeyMapMsg01, Color.Gray, Vector2.One);

                DrawBackButton(batch);
            }
        }

        /// <summary>
        /// Switches pages: it clears and refills m_Options, ends any key capture and resets the
        /// base input status. The options list order is what the handlers use as indexes.
        /// </summary>
        private void GotoState(int stage)
        {
            m_iStage = stage;
            m_Options.Clear();

            m_bChangingKey = false;

            ResetInputStatus();

            if (m_iStage == 0)
            {
                m_Options.Add(TextDict.TXT_AudioOptions);
                m_Options.Add(TextDict.TXT_InputOptions);
            }
            else if (m_iStage == 1)
            {
                // The long run of trailing spaces widens the label string that is passed to the
                // option drawing.
                m_Options.Add(TextDict.TXT_MusicVolume + "                                        ");
                m_Options.Add(TextDict.TXT_EffectsVolume + "                                        ");
            }
            else if (m_iStage == 2)
            {
                m_Options.Add(TextDict.TXT_KeyMapWalkLeft + ":");
                m_Options.Add(TextDict.TXT_KeyMapWalkRight + ":");
                m_Options.Add(TextDict.TXT_KeyMapJump + ":");
                m_Options.Add(TextDict.TXT_KeyMapGrabBarricade + ":");
                m_Options.Add(TextDict.TXT_KeyMapLaserGuide + ":");

                // One row per WeaponTable entry, in table order. Row 5 + i is bound to
                // KeyMapWeapons[i].
                for(int iIndex  = 0; iIndex < Game1.Instance.WeaponTable.Count; iIndex++)
                {
                    Weapon weapon = Game1.Instance.WeaponTable[iIndex].Instance;
                    m_Options.Add(weapon.Name + ":");
                }

                 m_Options.Add(TextDict.TXT_KeyMapResetDefaults);
            }
        }

        private string GetVolumeStr(float value)
        {
            // The value is turned into tenths, rounded, and filled with bars and then dots up to
            // 10 characters. A value above 1 gives more than ten bars and no dots.
            int iTickCount = (int)Math.Round(value * 10f);
            string sStr = "";

            for(int iIndex = 0; iIndex < iTickCount; iIndex++)
            {
                sStr += "|";
            }

            for (int iIndex = iTickCount; iIndex < 10; iIndex++)
            {
                sStr += ".";
            }

            return sStr;
        }

        public override bool OnSelectPressed()
        {
            if (m_iStage == 0)
            {
                if (m_iCurrentOption == 0)
                {
                    GotoState(1);
                    return true;
                }
                else if (m_iCurrentOption == 1)
                {
                    GotoState(2);
                    return true;
                }
            }
            else if (m_iStage == 1)
            {
                if (m_iCurrentOption == 0)
                {
                    // On the audio page, Select steps the volume up by 0.1 and wraps to zero once
                    // it reaches 1. The OnLeftPressed call at zero clamps back to zero, so for
                    // effects it only plays the MenuOk cue.
                    if (Game1.Instance.Audio.MusicVolume >= 1)
                    {
                        Game1.Instance.Audio.MusicVolume = 0;
                        OnLeftPressed();
                    }
                    else
                    {
                        OnRightPressed();
                    }

                    return true;
                }
                else if (m_iCurrentOption == 1)
                {
                    if (Game1.Instance.Audio.EffectsVolume >= 1)
                    {
                        Game1.Instance.Audio.EffectsVolume = 0;
                        OnLeftPressed();
                    }
                    else
                    {
                        OnRightPressed();
                    }

                    return true;
                }
            }
            else if (m_iStage == 2 && !m_bChangingKey)
            {
                // The last key-page row resets all bindings. Any other row starts a capture with
                // the mouse off and the wait gate closed.
                if (m_iCurrentOption != (m_Options.Count - 1))
                {
                    SetMouseEnabled(false);
                    m_bChangingKey  = true;
                    m_fKeyWaitTime  = 0;

                    return true;
                }
                else
                {
                    ResetKeyMap();

                    return true;
                }
            }

            return false;
        }

        public override bool OnBackPressed()
        {
            if (m_iStage == 0)
            {
                // The top page closes the screen. It opens the main menu only when this screen was
                // built with bReturnToMainMenu set.
                m_bClosed = true;

                if (m_bReturnToMainMenu)
                    Game1.Instance.OpenScreen(new MainMenuScreen(true));

                return true;
            }
            else if (m_iStage == 1)
            {
                GotoState(0);
                // Leaving the audio page or the key page with Back saves through AcceptOptions
                // after returning to the top page.
                AcceptOptions();
                return true;
            }
            else if (m_iStage == 2)
            {
                if (m_bChangingKey)
                {
                    // Back during a capture only cancels it. It keeps the page open and saves
                    // nothing.
                    SetMouseEnabled(true);
                    m_bChangingKey = false;

                    return true;
                }
                else
                {
                    GotoState(0);
                    AcceptOptions();
                    return true;
                }
            }

            return false;
        }

        public override void OnUpPressed()
        {
            if (m_iStage == 0 || m_iStage == 1 || (m_iStage == 2 && !m_bChangingKey))
            {
                m_iCurrentOption--;

                // Up from the first row wraps to the last. For example, with 2 options, 0 becomes
                // 1.
                if (m_iCurrentOption < 0)
                    m_iCurrentOption = m_Options.Count - 1;
            }
        }

        public override void OnDownPressed()
        {
            if (m_iStage == 0 || m_iStage == 1 || (m_iStage == 2 && !m_bChangingKey))
            {
                // Down wraps with a modulo. For example, with 2 options, 1 becomes 0.
                m_iCurrentOption = (m_iCurrentOption + 1) % m_Options.Count;
            }
        }

        public override void OnLeftPressed()
        {
            if (m_iStage == 1)
            {
                if (m_iCurrentOption == 0)
                {
                    // Each step is 0.1, clamped to 0..1. Only effects volume plays a cue, so the
                    // new level can be heard.
                    float fValue = MathHelper.Clamp(Game1.Instance.Audio.MusicVolume - 0.1f, 0.0f, 1.0f);
                    Game1.Instance.Audio.MusicVolume = fValue;
                }
                else if (m_iCurrentOption == 1)
                {
                    float fValue = MathHelper.Clamp(Game1.Instance.Audio.EffectsVolume - 0.1f, 0.0f, 1.0f);
                    Game1.Instance.Audio.EffectsVolume = fValue;

                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
            }
        }

        public override void OnRightPressed()
        {
            if (m_iStage == 1)
            {
                if (m_iCurrentOption == 0)
                {
                    float fValue = MathHelper.Clamp(Game1.Instance.Audio.MusicVolume + 0.1f, 0.0f, 1.0f);
                    Game1.Instance.Audio.MusicVolume = fValue;
                }
                else if (m_iCurrentOption == 1)
                {
                    float fValue = MathHelper.Clamp(Game1.Instance.Audio.EffectsVolume + 0.1f, 0.0f, 1.0f);
                    Game1.Instance.Audio.EffectsVolume = fValue;

                    Game1.Instance.Audio.PlayCue("MenuOk");
                }
            }
        }

        private void ResetKeyMap()
        {
            Game1.Instance.PersistentData.ResetKeyMappings();
        }

        public void AcceptOptions()
        {
            // Stores the current volumes on the live saved data and copies volumes and bindings
            // onto PersistentDataCopy. KeyMapWeapons is given as a new list.
            Game1.Instance.PersistentData.MusicVolume   = Game1.Instance.Audio.MusicVolume;
            Game1.Instance.PersistentData.EffectsVolume = Game1.Instance.Audio.EffectsVolume;

            // Built from the live data before Copy overwrites it, and handed back to Copy after
            // SaveProgress, so the live object ends up holding what data holds.
            PersistentData data = new PersistentData(Game1.Instance.PersistentData);

            Game1.Instance.PersistentDataCopy.MusicVolume   = Game1.Instance.Audio.MusicVolume;
            Game1.Instance.PersistentDataCopy.EffectsVolume = Game1.Instance.Audio.EffectsVolume;

            Game1.Instance.PersistentDataCopy.KeyMapWalkLeft        = Game1.Instance.PersistentData.KeyMapWalkLeft;
            Game1.Instance.PersistentDataCopy.KeyMapWalkRight       = Game1.Instance.PersistentData.KeyMapWalkRight;
            Game1.Instance.PersistentDataCopy.KeyMapJump            = Game1.Instance.PersistentData.KeyMapJump;
            Game1.Instance.PersistentDataCopy.KeyMapGrabBarricade   = Game1.Instance.PersistentData.KeyMapGrabBarricade;
            Game1.Instance.PersistentDataCopy.KeyMapLaserGuide      = Game1.Instance.PersistentData.KeyMapLaserGuide;
            Game1.Instance.PersistentDataCopy.KeyMapWeapons         = new List<Keys>(Game1.Instance.PersistentData.KeyMapWeapons);

            // The live data is loaded from PersistentDataCopy before SaveProgress runs.
            Game1.Instance.PersistentData.Copy(Game1.Instance.PersistentDataCopy);

            Game1.Instance.SaveProgress();

            Game1.Instance.PersistentData.Copy(data);
        }

        public void CancelOptions()
        {
        }
    }
}
