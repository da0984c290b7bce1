using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ZombieP
{
    public class NotebookScreen : Screen
    {
        /// <summary>
        /// Which page is shown. 0 is the main menu, 1 How To Survive, 2 the zombie list, 3 zombie
        /// detail, 4 How To Fight, 5 the weapon list, 6 weapon detail, 7 survivors info and 8 other
        /// games. Draw, select, back and up/down all branch on this same set of numbers.
        /// </summary>
        protected int m_iStage;

        /// <summary>
        /// Index into ZombieTable of the entry being viewed. It is kept across list visits so the
        /// list can reselect it.
        /// </summary>
        protected int m_iCurrentZombie;
        /// <summary>
        /// Highest valid index in the zombie list, -1 when the list is empty. It is rebuilt each
        /// time stage 2 is entered.
        /// </summary>
        protected int m_iMaxZombie;
        protected int m_iCurrentWeapon;
        protected int m_iMaxWeapon;

        /// <summary>
        /// This list contains all menu options available as of the most recently updated stage
        /// </summary>
        protected List<string> m_Options;

        protected bool m_bReturnToMainMenu;
        protected bool m_bDrawPaperBackground;

        /// <summary>
        /// Whether to draw the background image as opposed to a half-transparent black overlay
        /// </summary>
        public bool DrawPaperBackground { get { return m_bDrawPaperBackground; } set { m_bDrawPaperBackground = value; } }

        /// <param name="bReturnToMainMenu">Whether to return to the main menu when closed</param>
        public NotebookScreen(bool bReturnToMainMenu)
        {
            m_bClosed = false;

            m_Options = new List<string>();

            // Return to main menu when closed
            m_bReturnToMainMenu = bReturnToMainMenu;
            // Defaults to the paper image. Callers switch it off through DrawPaperBackground to
            // get the dark overlay instead.
            m_bDrawPaperBackground = true;

            // Go to first stage
            GotoStage(0);
        }

        /// <summary>
        /// Draws the background and the current stage
        /// </summary><param name="batch">The SpriteBatch to draw with</param>
        public override void Draw(SpriteBatch batch)
        {
            if (m_bDrawPaperBackground)
            {
                // Draw notebook paper
                batch.Draw(Game1.Menus[11], Vector2.Zero, Color.White);
            }
            else
            {
                // Draw halftransparent black
                Game1.Instance.DrawFade(MathUtils.CreateColor(Color.Black, 0.9f), batch);
            }
            
            // Stages without a branch here draw only the background.
            if(m_iStage == 0) // Show main menu
                DrawNotebookMain(batch);
            else if (m_iStage == 1) // Show 'How To Survive' page
            {
                MenuHelper.DrawHowToPlay(batch);
                DrawContinueBackButton(batch);
            }
            else if (m_iStage == 2) // Show zombie list
                DrawZombieMenu(batch);
            else if (m_iStage == 3) // Zombie detail
                DrawZombieScreen(batch);
            else if (m_iStage == 4) // How To Fight
            {
                MenuHelper.DrawThrowingObjects(batch);
                DrawContinueBackButton(batch);
            }
            else if (m_iStage == 5) // Weapons list
                DrawWeaponMenu(batch);
            else if (m_iStage == 6) // Weapon detail
                DrawWeaponScreen(batch);
            else if (m_iStage == 7)
            {
                MenuHelper.DrawSurvivorsInfo(batch);
                DrawContinueBackButton(batch);
            }
            else if (m_iStage == 8)
            {
                MenuHelper.DrawOtherGames(batch);
                DrawBackButton(batch);
            }
        }

        /// <summary>
        /// Update game state and stage
        /// </summary>
        /// <param name="stage">Input stage to enter</param>
        private void GotoStage(int stage)
        {
            // Store previous state
            int prevStage = m_iStage;

            // Update stage
            m_iStage = stage;

            // Clears pending input so the press that caused the change is not handled again by the
            // new page.
            ResetInputStatus();
            // Options are rebuilt for every stage. Stages without a list leave this empty, so
            // up/down are limited to stages 0, 2 and 5.
            m_Options.Clear();

            // Whether all zombies and weapons should be shown on the list screens
            // This is available only in the full version of the game, when it has been marked as completed
            bool bShowAll = Game1.Instance.PersistentData.GameCompleted && !Game1.Instance.IsTrialMode;

            // Main menu
            if (m_iStage == 0)
            {
                m_Options.Add(TextDict.TXT_ChapterHowToPlay);
                m_Options.Add(TextDict.TXT_ChapterWeapons);
                m_Options.Add(TextDict.TXT_ChapterZombies);
                m_Options.Add(TextDict.TXT_ChapterSurvivors);
                m_Options.Add(TextDict.TXT_OtherGames);
            }
            // Zombie list
            else if (m_iStage == 2)
            {
                // Starts at -1 so that after the loop it holds the index of the last listed
                // zombie, not the count. With 4 zombies shown it ends at 3, so an empty list
                // leaves it at -1.
                m_iMaxZombie = -1;

                // Display all zombies available as of the current level, or all zombies in the full version
                foreach (var zombie in Game1.Instance.ZombieTable)
                {
                    // The filter keeps table order and only drops entries, so list index i matches
                    // ZombieTable[i] only while every shown zombie comes before every hidden one.
                    // Selecting and the detail screen both index the table with the list position.
                    if (bShowAll || zombie.Level <= Game1.Instance.PersistentData.CurrentLevel)
                    {
                        m_iMaxZombie++;
                        m_Options.Add(zombie.Name);
                    }
                }

                // Select the last zombie we were looking at
                if (prevStage == 3)
                    m_iCurrentOption = m_iCurrentZombie;
            }
            // Weapon list
            else if (m_iStage == 5)
            {
                // Starts at -1 so that after the loop it holds the last valid list index. Three
                // weapons shown give 2.
                m_iMaxWeapon = -1;

                // Display all weapons available as of the current level, or all weapons in the full version
                foreach (var weapon in Game1.Instance.WeaponTable)
                {
                    // Same rule as the zombie list. List position is later used as a WeaponTable
                    // index, so visible weapons must come before hidden ones in table order.
                    if (bShowAll || weapon.Level <= Game1.Instance.PersistentData.CurrentLevel)
                    {
                        m_iMaxWeapon++;
                        m_Options.Add(weapon.Instance.Name);
                    }
                }

                // Select the last weapon we were looking at
                if (prevStage == 6)
                    m_iCurrentOption = m_iCurrentWeapon;
            }
        }

        /// <summary>
        /// Go to next screen or select list option when the select button is pressed
        /// </summary>
        /// <returns>True if the event was used, false if not</returns>
        public override bool OnSelectPressed()
        {
            // Main screen
            if (m_iStage == 0)
            {
                // These indices follow the order in which stage 0 adds its options, so both places
                // must change together.
                if (m_iCurrentOption == 0)
                    GotoStage(1);
                else if (m_iCurrentOption == 1)
                    GotoStage(5);
                else if (m_iCurrentOption == 2)
                    GotoStage(2);
                else if (m_iCurrentOption == 3)
                    GotoStage(7);
                else if (m_iCurrentOption == 4)
                    GotoStage(8);
                else return false;
            }
            // How To Survive
            else if (m_iStage == 1)
                GotoStage(4);
            // Zombie List
            else if (m_iStage == 2)
            {
                m_iCurrentZombie = m_iCurrentOption;
                // The stage to enter is taken from the zombie's own table entry, not fixed to 3.
                // The entry decides which screen shows its details.
                GotoStage(Game1.Instance.ZombieTable[m_iCurrentZombie].ScreenStage);
            }
            // Zombie detail
            else if (m_iStage == 3)
            {
                // Go to next zombie
                m_iCurrentZombie++;

                // Return to zombie list if we're done
                if (m_iCurrentZombie > m_iMaxZombie)
                {
                    // Clamps back to the last listed entry so that returning to the list
                    // highlights the zombie just viewed instead of an index past the end.
                    m_iCurrentZombie = m_iMaxZombie;
                    GotoStage(2);
                }
                else
                    GotoStage(3);
            }
            // How To Fight
            else if (m_iStage == 4)
                GotoStage(0);
            // Weapon List
            else if (m_iStage == 5)
            {
                m_iCurrentWeapon = m_iCurrentOption;
                // The weapon's table entry supplies the stage to enter next.
                GotoStage(Game1.Instance.WeaponTable[m_iCurrentWeapon].ScreenStage);
            }
            // Weapon detail
            else if (m_iStage == 6)
            {
                m_iCurrentWeapon++;

                if (m_iCurrentWeapon > m_iMaxWeapon)
                {
                    // Keeps the index on the last listed weapon so the list reopens with it
                    // highlighted.
                    m_iCurrentWeapon = m_iMaxWeapon;
                    GotoStage(5);
                }
                else
                    GotoStage(6);
            }
            // Survivors info
            else if (m_iStage == 7)
            {
                GotoStage(0);
            }
            else
                return false;

            // Reached by every handled stage. Stage 8 has no select action and falls through to
            // return false.
            return true;
        }

        /// <summary>
        /// Go to previous screen or exit when back is pressed
        /// </summary>
        /// <returns>True if the event was used, false if not</returns>
        public override bool OnBackPressed()
        {
            // Main screen - close notebook
            if(m_iStage == 0)
            {
                // Closing happens before the main menu opens, so the notebook does not stay active
                // beneath it.
                m_bClosed = true;

                // Return to main menu
                if (m_bReturnToMainMenu)
                    Game1.Instance.OpenScreen(new MainMenuScreen(true));
            }
            // How To Survive, zombie and weapon list, survivors info,
            // or other games - return to main menu
            else if (m_iStage == 1 || m_iStage == 2 || m_iStage == 5 || m_iStage == 7 || m_iStage == 8)
                GotoStage(0);
            // Zombie detail - go back to zombie list
            else if (m_iStage == 3)
                GotoStage(2);
            // How To Fight - return to main menu
            else if (m_iStage == 4)
                GotoStage(0);
            // Weapon detail - go back to weapon list
            else if (m_iStage == 6)
                GotoStage(5);
            else return false;

            return true;
        }

        /// <summary>
        /// Select previous menu item when up is pressed
        /// </summary>
        public override void OnUpPressed()
        {
            // Main menu and lists
            if (m_iStage == 0 || m_iStage == 2 || m_iStage == 5)
            {
                // Go to previous menu option
                m_iCurrentOption--;

                // If we're at the top, wrap around to the last option
                if (m_iCurrentOption < 0)
                    m_iCurrentOption = m_Options.Count - 1;
            }
        }

        /// <summary>
        /// Select next menu item when down is pressed
        /// </summary>
        public override void OnDownPressed()
        {
            // Main menu and lists
            if (m_iStage == 0 || m_iStage == 2 || m_iStage == 5)
            {
                // Go to next menu option
                m_iCurrentOption = (m_iCurrentOption + 1) % m_Options.Count;
            }
        }

        /// <summary>
        /// Draw main menu
        /// </summary>
        /// <param name="batch">The SpriteBatch to draw with</param>
        private void DrawNotebookMain(SpriteBatch batch)
        {
            // 'Notebook' title
            TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110,
                TextDict.TXT_Notebook, Color.Lime, Vector2.One * 1.25f);

            int yOffset = 78;

            // yOffset is passed by ref and advanced past the drawn options. The locked
            // placeholders in the list screens continue from it.
            DrawMenuOptionsWithMouseCheck(m_Options, 575, 150, ref yOffset, 36, m_iCurrentOption);

            // Notebook description
            int yPos = 550;
            // Wraps the description to 950 pixels. Each resulting line is then drawn 40 pixels
            // below the previous one.
            var desc = TextureFont.SplitText(TextDict.TXT_NotebookDesc, 950);

            foreach (var str in desc)
            {
                TextureFont.WriteText(325, yPos, str, new Color(200, 200, 200));
                yPos += 40;
            }

            DrawSelectBackButton(batch);
        }

        /// <summary>
        /// Draw zombie list
        /// </summary>
        /// <param name="batch">The SpriteBatch to draw with</param>
        private void DrawZombieMenu(SpriteBatch batch)
        {
            TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110,
                        TextDict.TXT_Zombies, Color.Lime, Vector2.One * 1.25f);

            // Draw menu items

            int yOffset = 78;

            // Locked rows are drawn after this with the same x and 36-pixel spacing so they line
            // up under the real entries.
            DrawMenuOptionsWithMouseCheck(m_Options, 650, 150, ref yOffset, 36, m_iCurrentOption);

            // Empty spaces for unregistered zombies
            for (int i = m_Options.Count; i < Game1.Instance.ZombieTable.Count; i++)
            {
                // One placeholder for each hidden zombie. With 10 table entries and 6 shown, 4
                // locked rows follow.
                TextureFont.WriteText(650, 150 + yOffset, TextDict.TXT_ZombieLocked, Color.Gray);

                yOffset += 36;
            }

            DrawSelectBackButton(batch);
        }

        /// <summary>
        /// Draws the information about the selected zombie
        /// </summary>
        /// <param name="batch">The SpriteBatch to draw with</param>
        private void DrawZombieScreen(SpriteBatch batch)
        {
            // Relies on m_iCurrentZombie being set from the list before stage 3 is entered.
            TZombieTable z = Game1.Instance.ZombieTable[m_iCurrentZombie];

            MenuHelper.DrawZombieInfo(z, batch);
            DrawContinueBackButton(batch);
        }

        /// <summary>
        /// Draw weapon list
        /// </summary>
        /// <param name="batch">The SpriteBatch to draw with</param>
        private void DrawWeaponMenu(SpriteBatch batch)
        {
            TextureFont.WriteTextCentered(Game1.ViewportWidth >> 1, 110,
                        TextDict.TXT_Weapons, Color.Lime, Vector2.One * 1.25f);

            int yOffset = 78;

            DrawMenuOptionsWithMouseCheck(m_Options, 675, 150, ref yOffset, 36, m_iCurrentOption);

            // Empty spaces for unregistered weapons
            for (int i = m_Options.Count; i < Game1.Instance.WeaponTable.Count; i++)
            {
                // One placeholder for each hidden weapon, drawn with the same x and spacing as the
                // options above.
                TextureFont.WriteText(675, 150 + yOffset, TextDict.TXT_WeaponLocked, Color.Gray);

                yOffset += 36;
            }

            DrawSelectBackButton(batch);
        }

        /// <summary>
        /// Draws the information about the selected weapon
        /// </summary>
        /// <param name="batch">The SpriteBatch to draw with</param>
        private void DrawWeaponScreen(SpriteBatch batch)
        {
            // Relies on m_iCurrentWeapon being set from the list before stage 6 is entered.
            TWeaponTable w = Game1.Instance.WeaponTable[m_iCurrentWeapon];

            MenuHelper.DrawWeaponInfo(w, batch);
            DrawContinueBackButton(batch);
        }
    }
}
