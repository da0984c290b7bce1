/*
 * Shows the player's result as a screen with three stages that Draw and the input handlers switch
 * on. Construction turns PersistentData.Money into a 0–1 gauge value and a description line, then
 * enters stage 1. Stage 1 draws the gauge, the money total and kill counts per zombie type. Select
 * moves on to stage 2, a paged highscore table. Back from stage 2 returns to stage 1, and Back
 * from stage 0 or 1 closes the screen and opens the main menu. GotoStage is the single place that
 * resets input, the option list and the page index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ZombieP;

namespace ZombieP
{
    class ScoreScreen : Screen
    {
        #region Fields
        /// <summary>
        /// Zero-based highscore page; Draw adds one when printing it, and the up and down handlers
        /// clamp it while in stage 2.
        /// </summary>
        protected int m_iCurrentPage;

        protected int m_iStage;
        /// <summary>
        /// Gauge fill fraction, kept in 0..1 by the clamp in the constructor and multiplied by the
        /// gauge texture width when drawn.
        /// </summary>
        protected float m_fScoreValue;
        /// <summary>
        /// Chosen once in the constructor, so it does not follow later changes to Money.
        /// </summary>
        protected string m_ScoreText;
        /// <summary>
        /// Holds labels only in stage 0; GotoStage empties it for the other stages.
        /// </summary>
        protected List<string> m_Options;
        #endregion
        #region Constructor
        public ScoreScreen()
            : base()
        {
            m_Options = new List<string>();
            
            // Money is divided by 70000 and clamped, so any amount of 70000 or more fills the
            // gauge. For example, 28000 gives 0.4, which falls in the third band (above 0.3, at
            // most 0.45) and selects TXT_ScoreDesc03.
            m_fScoreValue = MathHelper.Clamp(Game1.Instance.PersistentData.Money / 70000f, 0, 1);
            if (m_fScoreValue <= 0.15f)
                m_ScoreText = TextDict.TXT_ScoreDesc01;
            else if (m_fScoreValue <= 0.3f)
                m_ScoreText = TextDict.TXT_ScoreDesc02;
            else if (m_fScoreValue <= 0.45f)
                m_ScoreText = TextDict.TXT_ScoreDesc03;
            else if (m_fScoreValue <= 0.6f)
                m_ScoreText = TextDict.TXT_ScoreDesc04;
            else if (m_fScoreValue <= 0.75f)
                m_ScoreText = TextDict.TXT_ScoreDesc05;
            else
                m_ScoreText = TextDict.TXT_ScoreDesc06;
 
            GotoStage(1);
        }
        #endregion

        #region Overriden methods
        public override void Draw(SpriteBatch batch)
        {
            // The background is drawn first in every stage, and the stage content is layered over
            // it.
            batch.Draw(Game1.Menus[11], Vector2.Zero, Color.White);
            if (m_iStage == 0)
            {


                TextureFont.WriteTextCentered(Game1.ViewportWidth / 2, 110, TextDict.TXT_Score, Color.Lime, Vector2.One * 1.25f);
                int Y = 78;
                int Step = 36;
                for (int j = 0; j < m_Options.Count; j++)
                {
                    // The selected option pulses between maroon and red as the base class advances
                    // m_fSelectionSinOffset. Every other option stays white.
                    Color col = (m_iCurrentOption == j)
                        ? Color.Lerp(Color.Maroon, Color.Red, (float)Math.Abs(Math.Cos(m_fSelectionSinOffset)))
                        : Color.White;

                    TextureFont.WriteText(500, 150 + Y, m_Options[j], col, Vector2.One);
                    Y += Step;
                }

                DrawBackButton(batch);



                return;
            }
            else if (m_iStage == 1)
            {
                DrawCurrentScore(batch);
                DrawHighscoresBackButton(batch);
                return;
            }
            else if (m_iStage == 2)
            {
                DrawHighscores(batch);
                DrawBackButton(batch);
                DrawNextPrevPageHelp(batch);
                return;
            }

        }

        private void DrawCurrentScore(SpriteBatch batch)
        {
            batch.Draw(Game1.Menus[26], new Vector2(580, 110), Color.WhiteSmoke);
            // The fill width scales with the score. For example, a 300 px gauge at 0.4 gives 120
            // px, and Width2 is then 118 px.
            int Width = (int)(Game1.Menus[27].Width * m_fScoreValue);
            int Width2 = Math.Max(Width - 2, 0);


            // The gray strip is drawn at full width and the white strip 2 px shorter on top of it,
            // so a thin gray edge marks the end of the fill. Max keeps the white width from going
            // negative when the score is zero.
            batch.Draw(Game1.Menus[27], new Vector2(596, 183),
                new Rectangle(0, 0, Width, Game1.Menus[27].Height), Color.Gray);

            batch.Draw(Game1.Menus[27], new Vector2(596, 183),
                new Rectangle(0, 0, Width2, Game1.Menus[27].Height), Color.White);

            string score = string.Format(TextDict.TXT_YourScore, Game1.Instance.PersistentData.Money.ToString());

            TextureFont.WriteTextCentered(Game1.ViewportWidth / 2, 110, score, Color.Lime, Vector2.One * 1.25f);

            
            TextureFont.WriteTextCentered(Game1.ViewportWidth / 2, 300, m_ScoreText, Color.Red, Vector2.One);





            // Seeding all seven types at zero makes every type show a tile, even one with no
            // kills. The += below reads the existing entry, so every KillStats key must be one of
            // these seven types.
            Dictionary<Type, int> Kills = new Dictionary<Type, int>();
            Kills[typeof(ZombieBase)] = 0;
            Kills[typeof(ZombieSoldier)] = 0;
            Kills[typeof(ZombieWorker)] = 0;
            Kills[typeof(ZombieHeavy)] = 0;
            Kills[typeof(ZombieRambo)] = 0;
            Kills[typeof(ZombieBumperCar)] = 0;
            Kills[typeof(ZombieSwat)] = 0;

            foreach (Type t in Game1.Instance.PersistentData.KillStats.Keys)
                Kills[t] += Game1.Instance.PersistentData.KillStats[t];

            int nKills = 0;

            int ImageX = 340;
            int ImageY = 460;
            TextureFont.WriteText(ImageX - 50, ImageY - 110, TextDict.TXT_EliminationsStats, Color.White);
            int X = ImageX;
            int Y = ImageY;
            int j = 0;
            // Tiles fill columns of two. Entry 0 sits at (340,460), entry 1 at (340,590), entry 2
            // at (590,460), and so on. The seven types therefore take four columns, with one tile
            // in the last.
            foreach (Type ZombieType in Kills.Keys)
            {
                int Val = Kills[ZombieType];
                // The total counts every type, including those with zero kills, which add nothing.
                nKills += Val;
                if (Val > 0)
                {
                    foreach (TZombieTable zt in Game1.Instance.ZombieTable)
                    {
                        // The first table entry whose type equals this type or is a base class of
                        // it supplies the portrait, and the break stops the search there.
                        if (ZombieType == zt.ZombieType || ZombieType.IsSubclassOf(zt.ZombieType))
                        {
                            Texture2D t2d = Game1.Menus[zt.ZombieImage];
                            Vector2 v2 = new Vector2(X, Y);
                            if (ZombieType == typeof(ZombieBumperCar))
                                v2 += new Vector2(10, -10);

                            if (ZombieType == typeof(ZombieSwat))
                                v2 += new Vector2(10, 0);


                            batch.Draw(t2d, v2, null, Color.White, 0.0f,
                                new Vector2(t2d.Width >> 1, t2d.Height >> 1),
                                0.4f, SpriteEffects.FlipHorizontally, 0.0f);
                            break;

                        }
                    }



                }
                else
                {
                    // A type with no kills shows a grave with a question mark instead of its
                    // portrait, nudged 10 px right.
                    SpriteDef sd = Game1.Instance.SpriteDict.GetSprDef(SpriteDict.GraveQuestion);

                    Vector2 v2 = new Vector2(X + 10, Y);
                    batch.Draw(sd.texture, v2, sd.srcRect, Color.White, 0.0f,
                        new Vector2(sd.srcRect.Width >> 1, sd.srcRect.Height >> 1),
                        0.85f, SpriteEffects.None, 0.0f);
                }

                TextureFont.WriteText(X + 65, Y, ". . . X" + Val.ToString(), Color.White);

                j++;

                // After each second tile X moves one column right and Y returns to the top row.
                // Otherwise the next tile goes 130 px lower.
                if (j % 2 == 0)
                {
                    X += 250;
                    Y = ImageY;
                }
                else
                {
                    Y += 130;
                }

            }

            int YsT = ImageY + 200;
            string separator = "=================================================================";
            TextureFont.WriteText(ImageX - 50, YsT, separator, Color.White);
            TextureFont.WriteText(ImageX + 560, YsT+30, TextDict.TXT_Total, Color.Red);

            // Places the total near the right end of the separator line by offsetting from its
            // measured width.
            TextureFont.WriteText(ImageX-30 + TextureFont.GetTextWidth(separator)-80, YsT+30, nKills.ToString(), Color.Red);
        }

        void DrawHighscores(SpriteBatch batch)
        {
            TextureFont.WriteTextCentered(Game1.ViewportWidth / 2, 110, TextDict.TXT_Highscores, Color.Lime, Vector2.One * 1.25f);

            TextureFont.WriteText(242, 164, TextDict.TXT_Name, Color.Red);
            TextureFont.WriteText(700, 164, TextDict.TXT_Score, Color.Red);
            TextureFont.WriteText(1120, 164, TextDict.TXT_Date, Color.Red);

            TextureFont.WriteText(220, 185, "----------------------------------------------------------------------------------------------", Color.Red);

            // The page count is Count / 15 rounded up, e.g. 20 scores gives 2 pages and 15 gives 1.
            TextureFont.WriteText(1090, 730, string.Format(TextDict.TXT_Page, m_iCurrentPage + 1, 
                (Game1.Instance.Highscores.Count + 14) / 15), Color.Red);

            float Y = 215.0f;
            // Shows the rows for the current page only. Page 1 shows indices 15 to 29, and indices
            // past the list end are skipped, so a short final page simply has fewer rows.
            int start = m_iCurrentPage * 15;
            for (int i = start; i < start + 15; i++)
            {
                if (i < Game1.Instance.Highscores.Count)
                {
                    THighscore Score = Game1.Instance.Highscores[i];

                    // Row colour alternates on the absolute index, so the pattern stays consistent
                    // from one page to the next.
                    Color Col = (i % 2 == 0) ? Color.White : Color.Cyan;
                    try
                    {
                        //Text
                        Vector2 ShadowOffset = new Vector2(-2, -2);
                        // Right-aligns the score in a five-character field so that the numbers
                        // line up in the column.
                        string ScoreStr = string.Format("{0,5:G}", Score.Score);
                        Vector2 Pos = new Vector2(232, Y);
                        // Each cell is drawn twice: black at Pos as a shadow, then in the row
                        // colour 2 px up and left.
                        batch.DrawString(Game1.Fonts[0], Score.Gamertag, Pos, Color.Black);
                        batch.DrawString(Game1.Fonts[0], Score.Gamertag, Pos + ShadowOffset, Col);

                        batch.DrawString(Game1.Fonts[0], ScoreStr, Pos + new Vector2(500, 0), Color.Black);
                        batch.DrawString(Game1.Fonts[0], ScoreStr, Pos + new Vector2(500, 0) + ShadowOffset, Col);

                        batch.DrawString(Game1.Fonts[0], Score.Date.ToShortDateString(), Pos + new Vector2(860, 0), Color.Black);
                        batch.DrawString(Game1.Fonts[0], Score.Date.ToShortDateString(), Pos + new Vector2(860, 0) + ShadowOffset, Col);
                    }
                    catch (Exception)
                    {
                    }

                    Y += 32;
                }
            }
        }

        public void DrawNextPrevPageHelp(SpriteBatch batch)
        {
            Vector2 LeftText = new Vector2(500, 754);
            Vector2 RightText = new Vector2(750, 754);

            // The frame is drawn before the labels, so the text sits on top of it.
            DrawDoubleButtonFrame(batch, LeftText, TextDict.TXT_PagePrevHelp, RightText, TextDict.TXT_PageNextHelp);

            TextureFont.WriteText((int)LeftText.X, (int)LeftText.Y - 8, TextDict.TXT_PagePrevHelp, Color.White, new Vector2(.75f,.75f));
            TextureFont.WriteText((int)RightText.X, (int)LeftText.Y - 8, TextDict.TXT_PageNextHelp, Color.White, new Vector2(.75f, .75f));
        }

        /// <summary>
        /// Goto to one of the three score screen stage
        /// 0 -> Main: with your score# and the options list
        /// 1 -> Your score page: score gauge and kill stats
        /// 2 -> The highscores page
        /// </summary>
        /// <param name="stage">Stage to go to (see list above)</param>
        private void GotoStage(int stage)
        {
            // Input status is reset before the stage changes, so a press that caused the switch is
            // not taken again in the new stage.
            ResetInputStatus();
            m_iStage = stage;
            m_Options.Clear();

            // Only stage 0 gets option labels. The page is reset when entering stage 2, so coming
            // back from stage 1 always restarts at the first page.
            if (m_iStage == 0)
            {
                m_Options.Add(TextDict.TXT_ScoreOption1);
                m_Options.Add(TextDict.TXT_ScoreOption2);
            }
            else if (m_iStage == 2)
            {
                //Start at first page of scores
                m_iCurrentPage = 0;
            }
        }

        /// <summary>
        /// Returns true when the press changed stage. It returns false in stage 2, and in stage 0
        /// when the option index is neither 0 nor 1.
        /// </summary>
        public override bool OnSelectPressed()
        {
            if (m_iStage == 0)
            {
                if (m_iCurrentOption == 0)
                {
                    GotoStage(1);
                    return true;
                }
                else if (m_iCurrentOption == 1)
                {
                    //See highscores
                    GotoStage(2);
                    return true;
                }
            }
            else if (m_iStage == 1)
            {
                // In stage 1, Select moves straight to the highscore table.
                GotoStage(2);
                return true;
            }

            return false;
        }

        public override bool OnBackPressed()
        {
            // Stages 0 and 1 both close this screen and open the main menu. Stage 2 only steps
            // back to stage 1.
            if (m_iStage == 0)
            {
                //Back to main menu
                m_bClosed = true;
                Game1.Instance.OpenScreen(new MainMenuScreen(true));
                return true;
            }
            else if (m_iStage == 1)
            {
                m_bClosed = true;
                Game1.Instance.OpenScreen(new MainMenuScreen(true));
                return true;
            }
            else if (m_iStage == 2)
            {
                //Back to your highscore
                GotoStage(1);
                return true;
            }

            return false;
        }

        public override void OnUpPressed()
        {
            if (m_iStage == 0)
            {
                m_iCurrentOption--;
                // Moving up from the first option wraps round to the last.
                if (m_iCurrentOption < 0)
                    m_iCurrentOption = m_Options.Count - 1;
            }
            else if (m_iStage == 2)
            {
                //Prevbpage
                m_iCurrentPage = Math.Max(0, m_iCurrentPage - 1);
            }
        }

        public override void OnDownPressed()
        {
            // m_Options holds two labels in stage 0, so the modulo wraps down from the last option
            // back to the first.
            if (m_iStage == 0)
                m_iCurrentOption = (m_iCurrentOption + 1) % m_Options.Count;
            else if (m_iStage == 2)
            {
                // The page count is Count / 15 rounded up. For example, with 20 scores nPage is 2,
                // so the page stops at index 1.
                int nPage = (Game1.Instance.Highscores.Count + 14) / 15;
                //Next page
                m_iCurrentPage = Math.Min(m_iCurrentPage + 1, nPage - 1);
            }
        }
        #endregion
    }
}
