/*
 * Runs the pause menu. Opening it plays a cue and pauses the current level, and ExitMenu is the
 * only place here that unpauses and closes it. The menu moves between stages: the five-option main
 * list, restart and exit confirmation boxes, and two stages where it opens a notebook or options
 * screen and waits for that screen to close. Every input callback branches on the stage. GotoStage
 * rebuilds the option list and resets input on each change.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace ZombieP
{
    public class InGameMenu : Screen
    {
        const int MENU_STAGE_MAIN = 0;
        const int MENU_STAGE_RESTART_LEVEL = 1;
        const int MENU_STAGE_EXIT = 2;
        const int MENU_STAGE_NOTEBOOK = 3;
        const int MENU_STAGE_OPTIONS = 4;

        protected SpriteDef m_sprIcon;

        protected List<string> m_Options;
        /// <summary>
        /// Holds one of the MENU_STAGE values. While it is the notebook or options stage,
        /// ShouldDrawHUD is false.
        /// </summary>
        public int m_iStage;

        public bool ShouldDrawHUD
        {
            get
            {
                return m_iStage != MENU_STAGE_NOTEBOOK && m_iStage != MENU_STAGE_OPTIONS;
            }
        }

        public InGameMenu()
        {
            m_Options = new List<string>();

            m_sprIcon = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.MsgBoxIconPause01);

            Game1.Instance.Audio.PlayCue("MenuOk");

            GotoStage(MENU_STAGE_MAIN);

            //Pause the game
            Game1.Instance.CurrentGameLevel.Pause();
        }

        /// <summary>
        /// While a child screen is open, base input is turned off so this menu ignores the same
        /// presses. Each frame the menu checks the game for a null child screen to learn that the
        /// child has closed, and then it returns to the main stage.
        /// </summary>
        public override bool Update(float fDeltaTime)
        {
            if(m_iStage == MENU_STAGE_NOTEBOOK)
            {
                m_bBaseInputEnabled = false;
                //If notebook screen is closed, return to main stage
                if(Game1.Instance.GetNotebookScreen() == null)
                {
                    GotoStage(MENU_STAGE_MAIN);
                }
            }
            else if(m_iStage == MENU_STAGE_OPTIONS)
            {
                m_bBaseInputEnabled = false;
                //If options screen is closed, return to main stage
                if (Game1.Instance.GetOptionsScreen() == null)
                {
                    GotoStage(MENU_STAGE_MAIN);
                }
            }
            else
            {
                m_bBaseInputEnabled = true;
            }
            return base.Update(fDeltaTime);
        }

        public override void Draw(SpriteBatch batch)
        {
            // Nothing is drawn during the child stages, which leaves the child screen in view. In
            // the other stages a 75%-opaque black fade covers the level.
            if(m_iStage != MENU_STAGE_NOTEBOOK && m_iStage != MENU_STAGE_OPTIONS)
            {
                // With a viewport 720 pixels high, the icon is centered at Y 196 and scaled to
                // 0.8. The options start 165 pixels lower at Y 361 and are spaced 36 pixels apart.
                Vector2 messageBoxLocation = new Vector2(Game1.ViewportWidth >> 1, (Game1.ViewportHeight >> 1) - 164);


                //Draw fade
                Game1.Instance.DrawFade(MathUtils.CreateColor(Color.Black, 0.75f), batch);

                int nextY;

                switch(m_iStage)
                {
                    case MENU_STAGE_MAIN:
                        //Draw Icon
                        batch.Draw(m_sprIcon.texture, messageBoxLocation, m_sprIcon.srcRect, Color.White, 0, m_sprIcon.pivot, 0.8f, SpriteEffects.None, 0);
                        messageBoxLocation.Y += 165;


                        nextY = 0;
                        DrawMenuOptionsWithMouseCheck(m_Options, (int)messageBoxLocation.X, (int)messageBoxLocation.Y, ref nextY, 36, m_iCurrentOption, true, 0);
                        break;

                    case MENU_STAGE_RESTART_LEVEL:
                        DrawMessageBox(TextDict.TXT_RestartLevelWarning, Color.White, 0, SpriteDict.MsgBoxIcon01, true, batch);
                        break;

                    case MENU_STAGE_EXIT:
                        DrawMessageBox(TextDict.TXT_ExitToMainMenuWarning, Color.White, 0, SpriteDict.MsgBoxIcon01, true, batch);
                        break;
                }
            }
        }


        /// <summary>
        /// Options are cleared for every stage and refilled only for the main stage, so the
        /// confirmation and child stages have no selectable entries.
        /// </summary>
        private void GotoStage(int stage)
        {
            m_iStage = stage;
            m_Options.Clear();
            ResetInputStatus();

            if(m_iStage == MENU_STAGE_MAIN)
            {
                m_Options.Add(TextDict.TXT_ResumeGame);
                m_Options.Add(TextDict.TXT_Notebook);
                m_Options.Add(TextDict.TXT_Options);
                m_Options.Add(TextDict.TXT_RestartLevel);
                m_Options.Add(TextDict.TXT_ExitMainMenu);
            }
        }

        /// <summary>
        /// In the main stage the option indices follow the order of the list built in GotoStage, so
        /// reordering that list means changing these checks too. In a confirmation stage, Select
        /// confirms: the menu exits and unpauses before the level restarts or the game goes to the
        /// main menu. The method always returns true.
        /// </summary>
        public override bool OnSelectPressed()
        { 
            if(m_iStage == MENU_STAGE_MAIN)
            {
                if(m_iCurrentOption == 0)//Resume
                { 
                    ExitMenu();
                }
                else if(m_iCurrentOption == 1)//Notebook
                {
                    NotebookScreen notebook = new NotebookScreen(false);
                    notebook.DrawPaperBackground = false;
                    Game1.Instance.OpenScreen(notebook);

                    GotoStage(MENU_STAGE_NOTEBOOK);
                }
                else if(m_iCurrentOption == 2)//Options
                {
                    OptionsScreen optionsScreen = new OptionsScreen(false);
                    optionsScreen.DrawPaperBackground = false;
                    Game1.Instance.OpenScreen(optionsScreen);

                    GotoStage(MENU_STAGE_OPTIONS);
                }
                else if (m_iCurrentOption == 3)//Restart level
                {
                    Game1.Instance.Audio.PlayCue("MenuWarning");

                    GotoStage(MENU_STAGE_RESTART_LEVEL);
                }
                else if (m_iCurrentOption == 4)//Exit
                {
                    Game1.Instance.Audio.PlayCue("MenuWarning");

                    GotoStage(MENU_STAGE_EXIT);
                }
            }
            else if(m_iStage == MENU_STAGE_RESTART_LEVEL)
            {
                ExitMenu();
                Game1.Instance.RestartLevel(false);
            }
            else if(m_iStage == MENU_STAGE_EXIT)
            {
                ExitMenu();
                Game1.Instance.ExitToMainMenu();
            }

            return true;
        }

        /// <summary>
        /// From the main stage, Back closes the menu; from a confirmation box it returns to the
        /// main list. In the child stages it does nothing but still returns true.
        /// </summary>
        public override bool OnBackPressed()
        {
            if(m_iStage == MENU_STAGE_MAIN)
            {
                ExitMenu();
            }
            else if(m_iStage == MENU_STAGE_RESTART_LEVEL)
            {
                GotoStage(MENU_STAGE_MAIN);
            }
            else if(m_iStage == MENU_STAGE_EXIT)
            {
                GotoStage(MENU_STAGE_MAIN);
            }

            return true;
        }

        /// <summary>
        /// Up wraps by hand from 0 to the last option, because -1 % 5 in C# is -1, not 4.
        /// </summary>
        public override void OnUpPressed()
        {
            // Only the main stage lists options; the confirmation boxes have none.
            if (m_iStage == MENU_STAGE_MAIN)
            {
                m_iCurrentOption--;
                if (m_iCurrentOption < 0)
                    m_iCurrentOption = m_Options.Count - 1;
            }
        }

        public override void OnDownPressed()
        {
            if (m_iStage == MENU_STAGE_MAIN)
            {
                // Down wraps with modulo, so with five options the selection goes from 4 to 0.
                m_iCurrentOption = (m_iCurrentOption + 1) % m_Options.Count;
            }
        }

        /// <summary>
        /// Pause closes the menu only from the main stage. In any other stage it returns false and
        /// leaves the press unhandled.
        /// </summary>
        public override bool OnPausePressed()
        {
            if(m_iStage == MENU_STAGE_MAIN)
            {
                ExitMenu();
                return true;
            }

            return false;
        }

        private void ExitMenu()
        {
            m_bClosed = true;

            //UnPause
            Game1.Instance.CurrentGameLevel.UnPause();
        }
    }
}
