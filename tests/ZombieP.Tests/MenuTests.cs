/*
 * Drives the menu screens by simulated key presses and checks their private state by reflection.
 * The top screen's m_iStage tells which sub-page is showing. Each test starts from AtMainMenu with
 * the progress it needs. Every read goes through Get, so it runs on the game thread. Helpers such
 * as WithHighscores and the resets of the exit flags put back shared state that later tests on the
 * same game rely on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace ZombieP.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Found by name in the game's assembly. If the type is missing the lookup gives null, and
        /// the IsType check in the first test then fails.
        /// </summary>
        static readonly Type s_Score = typeof(Game1).Assembly.GetType("ZombieP.ScoreScreen");
        static Game1 G { get { return GameHost.Game; } }

        static void Press(params Keys[] keys) { foreach (Keys key in keys) GameHost.Press(key); }
        /// <summary>
        /// Blocks until the read has run on the game thread and hands back its value.
        /// </summary>
        static T Get<T>(Func<T> read) { T value = default(T); GameHost.Run(() => value = read()); return value; }
        /// <summary>A private field of the screen on top.</summary>
        static T Top<T>(string name) { return Get(() => GameHost.Field<T>(GameHost.Screens[0], name)); }
        /// <summary>
        /// GameHost.Screens[0] is the screen on top, so this is the sub-page index of whatever
        /// screen is showing.
        /// </summary>
        static int Stage() { return Top<int>("m_iStage"); }
        /// <summary>
        /// Gives null when no screen is open, which the exit check relies on.
        /// </summary>
        static Screen TopScreen() { return Get(() => GameHost.Screens.Count > 0 ? GameHost.Screens[0] : null); }
        /// <summary>
        /// Compares to three decimal places, so float steps such as 0.5 + 0.1 still match 0.6.
        /// </summary>
        static void Volumes(float music, float effects) { Assert.Equal(music, Get(() => G.Audio.MusicVolume), 3); Assert.Equal(effects, Get(() => G.Audio.EffectsVolume), 3); }

        /// <summary>Main menu with the progress given, then one idle frame so that the first press counts.</summary>
        static void AtMainMenu(int level = 0, bool completed = false)
        {
            GameHost.ToMainMenu();
            // Progress is set straight on PersistentData. The notebook and Play Game read it to
            // decide what is unlocked.
            GameHost.Run(() => { G.PersistentData.CurrentLevel = level; G.PersistentData.GameCompleted = completed; });
            GameHost.Step(0.01f);
        }

        [Fact]
        public void MainMenuOpensEachScreenAndExitCallsGameExit()
        {
            AtMainMenu();
            Press(Keys.Enter);      // Play Game without progress: the difficulty choice
            Assert.Equal(7, Stage());
            Press(Keys.Escape);
            // Escape leaves the difficulty choice and returns to stage 1.
            Assert.Equal(1, Stage());
            Type[] opened = { s_Score, typeof(NotebookScreen), typeof(OptionsScreen), typeof(CreditsScreen) };
            // From Play Game, i + 1 Down presses reach the i-th entry. Each entry must replace the
            // main menu and be the only open screen.
            for (int i = 0; i < opened.Length; i++)
            {
                AtMainMenu();
                for (int d = 0; d <= i; d++)
                    Press(Keys.Down);
                Press(Keys.Enter);
                Assert.IsType(opened[i], TopScreen());
                Assert.Single(Get(() => GameHost.Screens));
            }
            // Game.Exit sets MonoGame's private _shouldExit (and _suppressDraw); nothing here ticks the loop.
            FieldInfo shouldExit = typeof(Game).GetField("_shouldExit", BindingFlags.Instance | BindingFlags.NonPublic);
            FieldInfo suppressDraw = typeof(Game).GetField("_suppressDraw", BindingFlags.Instance | BindingFlags.NonPublic);
            AtMainMenu();
            Press(Keys.Up, Keys.Enter);     // Up from Play Game wraps to Exit
            bool exiting = Get(() => (bool)shouldExit.GetValue(G));
            int screens = Get(() => GameHost.Screens.Count);
            // The exit flags are cleared before any assertion runs, so a failed check cannot leave
            // the shared game about to quit for the tests after it.
            GameHost.Run(() => { shouldExit.SetValue(G, false); suppressDraw.SetValue(G, false); });
            GameHost.ToMainMenu();
            Assert.True(exiting);
            Assert.Equal(0, screens);
        }

        [Fact]
        public void OptionsAudioStepsVolumesByATenthWithinZeroToOneAndEscapeSaves()
        {
            AtMainMenu();
            GameHost.Run(() => { G.Audio.MusicVolume = 0.5f; G.Audio.EffectsVolume = 0.5f; });
            // Enter on Options opens the options screen, and the second Enter picks its first row,
            // Audio.
            Press(Keys.Down, Keys.Down, Keys.Down, Keys.Enter, Keys.Enter);   // Options, Audio
            Assert.Equal(1, Stage());
            // Right raises music from 0.5 to 0.6. Down moves to the effects row, and Left lowers
            // effects from 0.5 to 0.4.
            Press(Keys.Right, Keys.Down, Keys.Left);
            Volumes(0.6f, 0.4f);
            // Deleting the save first means the file existing afterwards proves that Escape wrote
            // it.
            GameHost.DeleteSave();
            Press(Keys.Escape);
            Assert.Equal(0, Stage());
            Assert.Equal(0.6f, Get(() => G.PersistentData.MusicVolume), 3);
            Assert.Equal(0.4f, Get(() => G.PersistentData.EffectsVolume), 3);
            Assert.True(File.Exists(GameHost.SaveFile));
            // At the ends Right and Left stop at 1 and 0, and Enter on full music wraps it to 0.
            GameHost.Run(() => { G.Audio.MusicVolume = 1.0f; G.Audio.EffectsVolume = 0.0f; });
            // Enter reopens Audio from the options list. Then Right on full music and Left on
            // silent effects leave both unchanged.
            Press(Keys.Enter, Keys.Right, Keys.Down, Keys.Left);
            Volumes(1.0f, 0.0f);
            Press(Keys.Up, Keys.Enter);
            Volumes(0.0f, 0.0f);
            // Escape saves these values on the way back to the main menu, so they carry over into
            // later tests.
            GameHost.Run(() => { G.Audio.MusicVolume = 0.7f; G.Audio.EffectsVolume = 1.0f; });
            Press(Keys.Escape, Keys.Escape);
            Assert.IsType<MainMenuScreen>(TopScreen());
        }

        [Fact]
        public void ControlsRebindTakesTheKeyFromItsOldActionAndResetRestoresDefaults()
        {
            AtMainMenu();
            // Resetting first makes the mappings the defaults, whatever earlier tests changed.
            GameHost.Run(() => G.PersistentData.ResetKeyMappings());
            Press(Keys.Down, Keys.Down, Keys.Down, Keys.Enter, Keys.Down, Keys.Enter);  // Options, Controls
            Assert.Equal(2, Stage());
            Press(Keys.Enter, Keys.D);      // walk left := D, walk right's key
            GameHost.DeleteSave();
            Press(Keys.Escape);
            Assert.Equal(0, Stage());
            Assert.Equal(Keys.D, Get(() => G.PersistentData.KeyMapWalkLeft));
            // Binding D to walk left takes it from walk right, which is left with Keys.None rather
            // than two actions sharing one key.
            Assert.Equal(Keys.None, Get(() => G.PersistentData.KeyMapWalkRight));
            Assert.True(File.Exists(GameHost.SaveFile));
            Press(Keys.Down, Keys.Enter, Keys.Up, Keys.Enter);      // Controls, last row: reset
            // Reset restores A for walk left and D for walk right, and that is also why D walks
            // right in the level tests.
            Assert.Equal(Keys.A, Get(() => G.PersistentData.KeyMapWalkLeft));
            Assert.Equal(Keys.D, Get(() => G.PersistentData.KeyMapWalkRight));
            Press(Keys.Escape);
        }

        [Fact]
        public void NotebookWalksItsSectionsWithKeys()
        {
            // Down, Down, Enter opens the notebook at its first stage.
            AtMainMenu(level: 5);
            Press(Keys.Down, Keys.Down, Keys.Enter);
            Assert.Equal(0, Stage());
            Keys E = Keys.Enter, D = Keys.Down, B = Keys.Escape;
            // Each entry gives keys pressed in order and the stage expected after them. Enter
            // opens a page, and Escape (B) goes back one level.
            var walk = new (Keys[] keys, int stage)[]
            {
                (new[] { E }, 1), (new[] { E }, 4), (new[] { E }, 0),                      // how to play, throwing
                (new[] { D, E }, 5), (new[] { E }, 6), (new[] { B }, 5), (new[] { B }, 0),   // weapons
                (new[] { D, D, E }, 2), (new[] { D, E }, 3), (new[] { B }, 2), (new[] { B }, 0),
                (new[] { D, D, D, E }, 7), (new[] { E }, 0),                              // survivors
                (new[] { Keys.Up, E }, 8), (new[] { B }, 0),                              // other games
            };
            foreach (var step in walk)
            {
                Press(step.keys);
                Assert.Equal(step.stage, Stage());
            }
            // Back from a zombie's page, the list keeps that zombie selected.
            Press(D, D, E, Keys.Up, E, B);
            // At level 5 progress the last unlocked zombie is at index 2, and it stays selected
            // after the page closes.
            Assert.Equal(2, Top<int>("m_iCurrentOption"));
            // One Escape leaves the zombie list for the notebook, and the next leaves the notebook
            // for the main menu.
            Press(B, B);
            Assert.IsType<MainMenuScreen>(TopScreen());
        }

        [Fact]
        public void NotebookListsOnlyReachedWeaponsAndZombiesAndOpensNoLockedPage()
        {
            AtMainMenu(level: 1);       // pistol and uzi; base and soldier zombies
            Press(Keys.Down, Keys.Down, Keys.Enter);
            // For each chapter: the Down presses from the notebook's first row, the list and page
            // stages, and the field that holds the selected entry.
            foreach (var chapter in new[] { (downs: 1, list: 5, page: 6, index: "m_iCurrentWeapon"), (downs: 2, list: 2, page: 3, index: "m_iCurrentZombie") })
            {
                for (int d = 0; d < chapter.downs; d++)
                    Press(Keys.Down);
                Press(Keys.Enter);
                // Only the two entries reached at level 1 are listed.
                Assert.Equal(2, Top<List<string>>("m_Options").Count);
                Press(Keys.Up, Keys.Enter);     // wraps to the last unlocked entry
                Assert.Equal(chapter.page, Stage());
                // Up from the first entry wraps to index 1, the last unlocked one.
                Assert.Equal(1, Top<int>(chapter.index));
                Press(Keys.Enter);              // the next one is locked: back to the list
                Assert.Equal(chapter.list, Stage());
                Assert.Equal(1, Top<int>(chapter.index));
                Press(Keys.Escape);
            }
            AtMainMenu(level: 1, completed: true);      // a completed game lists every weapon
            Press(Keys.Down, Keys.Down, Keys.Enter, Keys.Down, Keys.Enter);
            // With the game completed, the weapon list has one row for each entry of WeaponTable.
            Assert.Equal(Get(() => G.WeaponTable.Count), Top<List<string>>("m_Options").Count);
            GameHost.ToMainMenu();
        }

        /// <summary>Runs the check with that many highscores, then puts the old list back.</summary>
        static void WithHighscores(int count, Action check)
        {
            // A copy is kept, because the Clear below would otherwise empty the very list being
            // saved.
            List<THighscore> saved = Get(() => new List<THighscore>(G.Highscores));
            try
            {
                // Entries are named t0, t1 and so on, each with its index as the score, and each
                // is added through AddHighscore.
                GameHost.Run(() => { G.Highscores.Clear(); for (int i = 0; i < count; i++) G.AddHighscore(new THighscore("t" + i, i)); });
                check();
            }
            finally
            {
                // Runs even when the check throws, so later tests see the original highscores.
                GameHost.Run(() => { G.Highscores.Clear(); G.Highscores.AddRange(saved); });
                GameHost.ToMainMenu();
            }
        }

        [Fact]
        public void ScoreShowsGaugeAndRankThenHighscoresFifteenAPage()
        {
            AtMainMenu();
            // Money and kills are set before the score screen opens, so its gauge and rank text
            // come from these numbers.
            GameHost.Run(() => { G.PersistentData.Money = 35000; G.PersistentData.KillStats[typeof(ZombieBase)] = 3; G.PersistentData.KillStats[typeof(ZombieSwat)] = 2; });
            WithHighscores(31, () =>
            {
                Press(Keys.Down, Keys.Enter);
                Assert.Equal(1, Stage());
                Assert.Equal(0.5f, Top<float>("m_fScoreValue"), 3);
                Assert.Equal(TextDict.TXT_ScoreDesc04, Top<string>("m_ScoreText"));
                // Enter leaves the gauge for the highscore list. With 31 scores the pages hold 15,
                // 15 and 1, and the third Down stays on the last page.
                Press(Keys.Enter, Keys.Down, Keys.Down, Keys.Down);     // 31 scores: 3 pages
                Assert.Equal(2, Stage());
                Assert.Equal(2, Top<int>("m_iCurrentPage"));
                Press(Keys.Up, Keys.Up, Keys.Up);
                // Three Ups from page 2 stop at page 0 and do not wrap.
                Assert.Equal(0, Top<int>("m_iCurrentPage"));
                Press(Keys.Escape);
                Assert.Equal(1, Stage());       // back to the gauge, then to the main menu
                Press(Keys.Escape);
                Assert.IsType<MainMenuScreen>(TopScreen());
            });
        }

        /// <summary>30 scores make two full pages and no empty third one.</summary>
        [Fact]
        public void HighscoresFillingWholePagesHaveNoEmptyPageAfter()
        {
            AtMainMenu();
            WithHighscores(30, () =>
            {
                // Two Downs would reach a third page if one existed, so ending on page 1 shows
                // there is none.
                Press(Keys.Down, Keys.Enter, Keys.Enter, Keys.Down, Keys.Down);
                Assert.Equal(1, Top<int>("m_iCurrentPage"));
            });
        }

        [Fact]
        public void CreditsScrollFasterWithDownHeldAndEscapeReturnsToMainMenu()
        {
            AtMainMenu();
            Press(Keys.Up, Keys.Up, Keys.Enter);    // past Exit to Credits
            Assert.IsType<CreditsScreen>(TopScreen());
            // Reads the first credit's Y position on the game thread each time it is called.
            Func<float> firstY = () => Top<List<CreditsScreen.TCreditData>>("m_Credits")[0].location.Y;
            float y0 = firstY();
            GameHost.Step(1.0f);
            float y1 = firstY();
            // The range allows for frame stepping around 35 pixels in one second.
            Assert.InRange(y0 - y1, 30f, 40f);          // 35 px a second
            // The key is added straight to MonoGame's held list and kept down for a whole second,
            // unlike Press, which releases it after one frame.
            GameHost.Run(() => GameHost.KeysDown.Add(Keys.Down));
            GameHost.Step(1.0f);
            GameHost.Run(() => GameHost.KeysDown.Remove(Keys.Down));
            Assert.InRange(y1 - firstY(), 300f, 400f);  // ten times as fast
            Press(Keys.Escape);
            Assert.IsType<MainMenuScreen>(TopScreen());
            // Escape from the credits leaves the main menu as the only open screen.
            Assert.Single(Get(() => GameHost.Screens));
        }
    }
}
