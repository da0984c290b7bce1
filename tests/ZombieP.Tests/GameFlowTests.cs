/*
 * Drives the game through GameHost the way a player would: Press sends keys, Step lets game time
 * run, and checks happen inside Run. Each test starts from the main menu through Menu, with the
 * saved level chosen first, and then walks the menus by key. Private state is read by field name
 * through Field, and Saved reads the save file back from disk. Many asserted numbers line up with
 * the game's timers, such as the 4 s life of a LevelText.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using ZombieP;

namespace ZombieP.Tests
{
    /// <summary>
    /// New game, continue, pause, level completed, player dead and game completed, driven from the
    /// main menu with the keys as a player does.
    /// </summary>
    public class GameFlowTests
    {
        static Game1 Game { get { return GameHost.Game; } }

        // The main menu with progress at this level, one frame old (a screen ignores keys that
        // are already down when it opens).
        static MainMenuScreen Menu(int currentLevel)
        {
            MainMenuScreen menu = GameHost.ToMainMenu();
            // Progress is set after the menu opens but before any key. The Play Game press that
            // follows sees it: 0 skips the Continue and New Game list and goes straight to the
            // difficulty list.
            GameHost.Run(() => Game.PersistentData.CurrentLevel = currentLevel);
            GameHost.Step(0.01f);
            return menu;
        }

        // Main menu > Play Game > Continue.
        static GameLevel ContinueAt(int currentLevel)
        {
            Menu(currentLevel);
            // The first Enter picks Play Game. Callers pass a level above 0, so the second Enter
            // lands on Continue, the first option shown.
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Enter);
            GameLevel level = null;
            GameHost.Run(() => level = Game.CurrentGameLevel);
            return level;
        }

        /// <summary>
        /// These helpers read private fields by their string names, so renaming a field breaks them
        /// only at run time.
        /// </summary>
        static int Stage(Screen screen) { return GameHost.Field<int>(screen, "m_iStage"); }
        static bool Paused(GameLevel level) { return GameHost.Field<bool>(level, "m_bPause"); }
        // 0 == none, 1 == fade out, 2 == fade in (AudioMgr's own values).
        static int MenuFadeMode() { return GameHost.Field<int>(Game.Audio, "m_iMenuCategoryFadeMode"); }
        static float LevelTime(GameLevel level) { return GameHost.Field<float>(level, "m_fLevelTime"); }
        static List<BaseText> Texts(GameLevel level) { return GameHost.Field<List<BaseText>>(level, "m_Texts"); }
        static List<string> Options(Screen screen) { return GameHost.Field<List<string>>(screen, "m_Options"); }

        // Level, money, difficulty and game-completed flag as the save file (version 5) holds them.
        static (int Level, int Money, int Difficulty, bool Completed) Saved()
        {
            using (BinaryReader r = new BinaryReader(File.OpenRead(GameHost.SaveFile)))
            {
                // The version comes first. A changed layout fails here instead of yielding wrong
                // numbers further on.
                Assert.Equal(5, r.ReadInt32());
                // Every field is read in file order, even the unused ones, because each read moves
                // the reader past its bytes.
                int money = r.ReadInt32(), killed = r.ReadInt32(), level = r.ReadInt32(), demoLevel = r.ReadInt32();
                bool completed = r.ReadBoolean(), laserGuide = r.ReadBoolean();
                // Difficulty is the int that follows the two booleans.
                return (level, money, r.ReadInt32(), completed);
            }
        }

        [Fact]
        public void NewGameOverSavedProgressWarnsResetsSavesAndStartsLevel1WithIntroAndTitle()
        {
            MainMenuScreen menu = Menu(3);
            // Money 777 and difficulty 0 are set so the new game visibly resets the money and
            // replaces the difficulty.
            GameHost.Run(() => { Game.PersistentData.Money = 777; Game.PersistentData.Difficulty = 0; });
            GameHost.Press(Keys.Enter);
            // The Continue label carries the saved difficulty. Here difficulty 0 shows as Normal.
            GameHost.Run(() => Assert.Equal(new[] { TextDict.TXT_Continue + " (" + TextDict.TXT_DifficultyNormal + ")", TextDict.TXT_NewGame }, Options(menu)));
            GameHost.Press(Keys.Down);
            GameHost.Press(Keys.Enter);
            // Stage 4 is the warning box that New Game opens over saved progress. The next Enter
            // accepts it.
            GameHost.Run(() => Assert.Equal(4, Stage(menu)));
            GameHost.Press(Keys.Enter);
            // Easy, Normal: Normal is chosen at first, Up goes to Easy.
            GameHost.Run(() => Assert.Equal(7, Stage(menu)));
            GameHost.Press(Keys.Up);
            GameHost.Press(Keys.Enter);

            GameLevel level = null;
            GameHost.Run(() =>
            {
                level = Game.CurrentGameLevel;
                Assert.IsType<FirstLevelIntroScreen>(GameHost.Screens.Single());
                Assert.Same(Game.Levels[0], level.LevelDesc);
                Assert.Equal("Level 1 - 1", level.LevelDesc.LevelId);
                Assert.True(Paused(level));
                // Up then Enter chose Easy, which is difficulty 1, with money at 0.5 and ammo at
                // 1.25.
                Assert.Equal((1, 0.5f, 1.25f), (Game.PersistentData.Difficulty, Game.MoneyMultiplier, Game.WeaponAmmoMultiplier));
                Assert.Equal((0, 0), (Game.PersistentData.CurrentLevel, Game.PersistentData.Money));
            });
            var saved = Saved();
            // The reset reaches the disk before any intro page is passed.
            Assert.Equal((0, 0, 1), (saved.Level, saved.Money, saved.Difficulty));

            // Two story pages and the how-to-play page; the third Enter starts the level.
            for (int i = 0; i < 3; i++)
            {
                GameHost.Run(() => Assert.IsType<FirstLevelIntroScreen>(GameHost.Screens.Single()));
                GameHost.Press(Keys.Enter);
            }
            GameHost.Step(1.0f);
            GameHost.Run(() => { Assert.Empty(GameHost.Screens); Assert.False(Paused(level)); });
            GameHost.Run(() => Assert.Contains(Texts(level), t => t is LevelText && t.Text == "Level 1 - 1"));
            // With the earlier 1 s, this comes to 4.2 s, past the title's 4 s, so its Update has
            // reported it finished and it is gone.
            GameHost.Step(3.2f);
            GameHost.Run(() => Assert.DoesNotContain(Texts(level), t => t is LevelText));
        }

        [Fact]
        public void PlayGameWithoutProgressGoesStraightToDifficultyWhereNormalIsZero()
        {
            MainMenuScreen menu = Menu(0);
            // Difficulty is set to 1 first, so ending at 0 proves the choice changed it.
            GameHost.Run(() => Game.SetDifficultyLevel(1));
            GameHost.Press(Keys.Enter);
            GameHost.Run(() => Assert.Equal(new[] { TextDict.TXT_DifficultyEasy, TextDict.TXT_DifficultyNormal }, Options(menu)));
            GameHost.Press(Keys.Enter);
            GameHost.Run(() =>
            {
                // Normal is difficulty 0 and leaves both multipliers at 1.0.
                Assert.Equal((0, 1.0f, 1.0f), (Game.PersistentData.Difficulty, Game.MoneyMultiplier, Game.BarricadeStrengthMultiplier));
                Assert.Same(Game.Levels[0], Game.CurrentGameLevel.LevelDesc);
            });
            Assert.Equal(0, Saved().Difficulty);
        }

        [Fact]
        public void ContinueStartsTheSavedLevelRunningWithItsTitle()
        {
            GameLevel level = ContinueAt(2);
            GameHost.Run(() =>
            {
                Assert.Same(Game.Levels[2], level.LevelDesc);
                Assert.Empty(GameHost.Screens);
                Assert.False(Paused(level));
                // Level index 2 is titled "Level 1 - 3", just as index 0 is "Level 1 - 1".
                Assert.Contains(Texts(level), t => t is LevelText && t.Text == "Level 1 - 3");
            });
        }

        [Fact]
        public void PauseMenuResumesOpensNotebookAndOptionsAndExitsToMainMenuAfterConfirm()
        {
            GameLevel level = ContinueAt(2);
            GameHost.Press(Keys.Escape);
            InGameMenu pause = GameHost.Top<InGameMenu>();
            GameHost.Run(() =>
            {
                Assert.Same(pause, GameHost.Screens[0]);
                Assert.True(Paused(level));
                // Opening the pause menu fades the menu sounds in (mode 2). Resume fades them out
                // (mode 1).
                Assert.Equal(2, MenuFadeMode());
                Assert.Equal(new[] { TextDict.TXT_ResumeGame, TextDict.TXT_Notebook, TextDict.TXT_Options, TextDict.TXT_RestartLevel, TextDict.TXT_ExitMainMenu }, Options(pause));
            });
            GameHost.Press(Keys.Enter);
            GameHost.Run(() => { Assert.Empty(GameHost.Screens); Assert.False(Paused(level)); Assert.Equal(1, MenuFadeMode()); });

            GameHost.Press(Keys.Escape);
            pause = GameHost.Top<InGameMenu>();
            // One Down reaches Notebook and two reach Options. The second pass only works if
            // returning with Escape puts the cursor back on Resume.
            foreach (int option in new[] { 1, 2 })
            {
                for (int i = 0; i < option; i++) GameHost.Press(Keys.Down);
                GameHost.Press(Keys.Enter);
                GameHost.Run(() => Assert.IsType(option == 1 ? typeof(NotebookScreen) : typeof(OptionsScreen), GameHost.Screens[0]));
                GameHost.Press(Keys.Escape);
                GameHost.Run(() => { Assert.Same(pause, GameHost.Screens.Single()); Assert.Equal(0, pause.m_iStage); Assert.True(Paused(level)); });
            }

            // Up from Resume wraps to Exit to Main Menu, which asks first.
            GameHost.Press(Keys.Up);
            GameHost.Press(Keys.Enter);
            GameHost.Run(() => Assert.Equal(2, pause.m_iStage));
            GameHost.Press(Keys.Enter);
            // A null actor list shows the level was torn down on the way out.
            GameHost.Run(() => { Assert.IsType<MainMenuScreen>(GameHost.Screens.Single()); Assert.Null(level.Actors); });
        }

        [Fact]
        public void ConfirmBoxesIgnoreUpAndDownAndStillAcceptOrCancel()
        {
            // Down or Up on a box that lists no options must leave it open.
            MainMenuScreen menu = Menu(3);
            // Play Game, then Down to New Game, then Enter opens the warning box at stage 4.
            // Escape brings back the list at stage 2.
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Down);
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Down);
            GameHost.Press(Keys.Up);
            GameHost.Run(() => Assert.Equal(4, Stage(menu)));
            GameHost.Press(Keys.Escape);
            GameHost.Run(() => Assert.Equal(2, Stage(menu)));

            GameLevel level = ContinueAt(2);
            // One second passes here so that the level time under 0.5 s, checked after the
            // restart, shows a reset.
            GameHost.Step(1.0f);
            GameHost.Press(Keys.Escape);
            InGameMenu pause = GameHost.Top<InGameMenu>();
            Action openRestartBox = () =>
            {
                // Three Downs reach Restart Level, and stage 1 is its confirm box.
                for (int i = 0; i < 3; i++) GameHost.Press(Keys.Down);
                GameHost.Press(Keys.Enter);
                GameHost.Press(Keys.Down);
                GameHost.Press(Keys.Up);
                GameHost.Run(() => Assert.Equal(1, pause.m_iStage));
            };
            openRestartBox();
            GameHost.Press(Keys.Escape);
            GameHost.Run(() => { Assert.Same(pause, GameHost.Screens.Single()); Assert.Equal(0, pause.m_iStage); });
            openRestartBox();
            GameHost.Press(Keys.Enter);
            GameHost.Run(() =>
            {
                Assert.Empty(GameHost.Screens);
                Assert.False(Paused(level));
                Assert.Same(Game.Levels[2], level.LevelDesc);
                Assert.True(LevelTime(level) < 0.5f);
            });
        }

        [Fact]
        public void LevelCompletedShowsTextKillsScoresAndRewardThenNextLevelAndSavesProgressAndHighscore()
        {
            // Level 2-9: a helicopter lets zombies out. Each zombie out, and then the helicopter,
            // is blown up as grenades would (four blasts bring the helicopter down).
            GameLevel level = ContinueAt(17);
            int money = 0;
            GameHost.Run(() => money = Game.PersistentData.Money);
            Assert.True(GameHost.Step(40.0f, () =>
            {
                // The helicopter is spared until its first passenger, a ZombieBase, is out. After
                // that the blast at its own location, 1 away and so inside the 128 damage radius,
                // takes a flat 25 each frame. It goes down with the rest still aboard, which is
                // why ZombieBase is the only kill type.
                foreach (Zombie z in level.Actors.OfType<Zombie>().Where(z => z.Health > 0
                    && !(z is Helicopter && GameHost.Field<int>(z, "m_iPassengersReleased") == 0)).ToList())
                {
                    level.Explosion(z.Location + new Vector2(0, 1), 64, 128);
                }
                return level.IsLevelCompleted;
            }));

            LevelCompletedScreen screen = null;
            GameHost.Run(() =>
            {
                screen = Assert.IsType<LevelCompletedScreen>(GameHost.Screens.Single());
                Assert.Equal(TextDict.TXT_LevelCompleted, GameHost.Field<LevelText>(screen, "m_Text").Text);
                Assert.Equal(typeof(ZombieBase), level.KillStats.Keys.Single());
                Assert.True(level.LevelMoney > 100);
                Assert.Equal(money + level.LevelMoney, Game.PersistentData.Money);
                // Progress moves on to index 18 and is saved as well.
                Assert.Equal(18, Game.PersistentData.CurrentLevel);
                Assert.Contains(Game.Highscores, h => h.Gamertag == Game.PlayerName && h.Score == Game.PersistentData.Money);
            });
            Assert.Equal(18, Saved().Level);

            // The title alone for 6 s, then the kills by type and the scores.
            GameHost.Step(4.1f);
            // After 4.1 s the title has outlived its 4 s and the screen has dropped it. The kills
            // are not shown yet.
            GameHost.Run(() => { Assert.Null(GameHost.Field<LevelText>(screen, "m_Text")); Assert.False(GameHost.Field<bool>(screen, "m_bLevelCleared")); });
            GameHost.Step(2.0f);
            GameHost.Run(() => Assert.Equal(new[] { typeof(ZombieBase) }, GameHost.Field<List<Zombie>>(screen, "m_Zombies").Select(z => z.GetType())));
            GameHost.Press(Keys.Enter);
            // Enter before 8 s is ignored, so the stage stays at 0.
            GameHost.Run(() => Assert.Equal(0, Stage(screen)));

            // Enter works from 8 s: the reward unlocked, its page, then level 3-1 and its intro.
            GameHost.Step(2.2f);
            // Stage 1 shows the unlocked reward and stage 2 its page. The third Enter starts index
            // 18, level 3-1, with its intro.
            foreach (int stage in new[] { 1, 2 })
            {
                GameHost.Press(Keys.Enter);
                GameHost.Run(() => Assert.Equal(stage, Stage(screen)));
                GameHost.Step(1.1f);
            }
            GameHost.Press(Keys.Enter);
            GameHost.Run(() => { Assert.IsType<ThirdLevelIntroScreen>(GameHost.Screens.Single()); Assert.Same(Game.Levels[18], Game.CurrentGameLevel.LevelDesc); });
        }

        [Fact]
        public void PlayerDeadShowsCauseOffersExitBoxAndContinueRestartsFromTheSavedStart()
        {
            GameLevel level = ContinueAt(2);
            GameHost.Step(1.0f);
            int money = 0;
            PlayerDeadScreen dead = null;
            GameHost.Run(() =>
            {
                // Progress moved on after the level's start must not survive the restart.
                money = Game.PersistentData.Money;
                // These 500 are added after the level started, so the restart must drop them and
                // give back the saved value.
                Game.PersistentData.Money += 500;
                // A blast at the player's feet.
                level.Explosion(level.Player.Location, 100, 200);
                dead = Assert.IsType<PlayerDeadScreen>(GameHost.Screens.Single());
                Assert.True(level.IsPlayerDead);
                Assert.Equal(TextDict.TXT_DeadNormal, GameHost.Field<BounceText>(dead, "m_Text").Text);
            });

            // Nothing is offered until 3 s of preload and 5 s more have passed.
            GameHost.Step(4.0f);
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Escape);
            GameHost.Run(() => { Assert.False(dead.IsClosed); Assert.Equal(0, Stage(dead)); });
            // 4 + 4.5 comes to 8.5 s. Escape now opens the exit box at stage 1, and a second
            // Escape closes it again.
            GameHost.Step(4.5f);
            GameHost.Press(Keys.Escape);
            GameHost.Run(() => Assert.Equal(1, Stage(dead)));
            GameHost.Press(Keys.Escape);
            GameHost.Run(() => Assert.Equal(0, Stage(dead)));

            // Enter at stage 0 continues: the level restarts with full health and the money from
            // its start.
            GameHost.Press(Keys.Enter);
            GameHost.Run(() =>
            {
                Assert.Empty(GameHost.Screens);
                Assert.False(level.IsPlayerDead);
                Assert.Same(Game.Levels[2], level.LevelDesc);
                Assert.Equal(100.0f, level.Player.Health);
                Assert.Equal(money, Game.PersistentData.Money);
                Assert.True(LevelTime(level) < 0.5f);
            });
        }

        [Fact]
        public void ContinuePastTheLastLevelPlaysTheEndingThenTheEndInRedThenCredits()
        {
            Menu(0);
            // As the last level's completion does: the game is marked completed.
            GameHost.Run(() =>
            {
                // Setting the last index and completing it marks the game completed, just as
                // finishing the last level does.
                Game.PersistentData.CurrentLevel = Game.Levels.Count - 1;
                Game.OnLevelCompleted();
                Assert.True(Game.PersistentData.GameCompleted);
            });
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Enter);
            GameCompletedScreen ending = null;
            // Continue on a completed game plays the ending and sets progress back to level 0,
            // which is saved.
            GameHost.Run(() => { ending = Assert.IsType<GameCompletedScreen>(GameHost.Screens.Single()); Assert.Equal(0, Game.PersistentData.CurrentLevel); });
            var saved = Saved();
            Assert.Equal((0, true), (saved.Level, saved.Completed));

            Assert.True(GameHost.Step(40.0f, () => GameHost.Field<int>(ending, "m_iState") == 1));
            Assert.True(GameHost.Step(40.0f, () => GameHost.Field<LevelText>(ending, "m_BounceText") != null));
            GameHost.Run(() =>
            {
                LevelText end = GameHost.Field<LevelText>(ending, "m_BounceText");
                Assert.Equal(TextDict.TXT_TheEnd, end.Text);
                // Only red, green and blue are compared, since LevelText fades the alpha alone and
                // keeps the colour the caller set.
                Assert.Equal(new Color(255, 0, 0), new Color(end.Color.R, end.Color.G, end.Color.B));
            });
            Assert.True(GameHost.Step(5.0f, () => GameHost.Top<CreditsScreen>() != null));
            // The credits take the ending's place instead of opening on top of it.
            GameHost.Run(() => Assert.DoesNotContain(ending, GameHost.Screens));
        }
    }
}
