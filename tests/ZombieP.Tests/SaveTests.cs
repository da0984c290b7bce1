/*
 * Checks that progress and options outlive a restart only through the save file on disk. The first
 * test uses menu key presses to start a game. Inside GameHost.Run it sets money and completes a
 * level, and through the options menu it lowers the music and rebinds walk left. It then
 * overwrites those values in memory, restarts, and checks that the saved ones come back. The
 * second test restarts with no save and expects the values of a fresh PersistentData.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;
using ZombieP;

namespace ZombieP.Tests
{
    public class SaveTests
    {
        [Fact]
        public void NewGameLevelAndOptionsAreSavedAndReadBackAtTheNextStart()
        {
            GameHost.DeleteSave();
            GameHost.Restart();
            GameHost.ToMainMenu();

            // Play Game with no progress asks for the difficulty; Enter takes Normal.
            GameHost.Press(Keys.Enter);
            // The save file must exist right after the difficulty is picked, before any level is
            // finished.
            GameHost.Press(Keys.Enter);
            Assert.True(File.Exists(GameHost.SaveFile));

            GameHost.Run(() =>
            {
                // 4321 is the score that the highscore check looks for after the restart.
                GameHost.Game.PersistentData.Money = 4321;
                // Kills of an enemy class that this build does not have; the rest still reads back.
                GameHost.Game.PersistentData.KillStats[typeof(SaveTests)] = 1;
                // After the restart the test expects CurrentLevel 1 and a 4321 highscore, and both
                // come from this call.
                GameHost.Game.OnLevelCompleted();
            });

            // Options > Audio: music down a step; Escape saves. Controls: walk left on K.
            GameHost.ToMainMenu();
            GameHost.Press(Keys.Down);
            GameHost.Press(Keys.Down);
            GameHost.Press(Keys.Down);
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Left);
            GameHost.Press(Keys.Escape);
            // Escape goes back to the options list, then one Down and two Enters reach the
            // walk-left binding in Controls.
            GameHost.Press(Keys.Down);
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.K);
            GameHost.Press(Keys.Escape);

            // Nothing of this run is left in memory: the next start reads it all from disk.
            GameHost.Run(() =>
            {
                // If Restart kept these objects, the checks below would see full volume and no
                // highscores, and they would fail.
                GameHost.Game.Audio.MusicVolume = 1.0f;
                GameHost.Game.Highscores.Clear();
            });
            MainMenuScreen menu = GameHost.Restart();

            GameHost.Run(() =>
            {
                Game1 game = GameHost.Game;
                Assert.Equal(1, game.PersistentData.CurrentLevel);
                // The volume is a float, so it is compared to three decimal places.
                Assert.Equal(0.6f, game.Audio.MusicVolume, 3);
                Assert.Equal(Keys.K, game.PersistentData.KeyMapWalkLeft);
                // The entry is filed under Environment.UserName, the name the game signs in with.
                Assert.Contains(game.Highscores, h => h.Gamertag == Environment.UserName && h.Score == 4321);
            });

            GameHost.Press(Keys.Enter);
            // Saved progress makes the first menu entry begin with the Continue text.
            GameHost.Run(() => Assert.StartsWith(TextDict.TXT_Continue, GameHost.Field<System.Collections.Generic.List<string>>(menu, "m_Options")[0]));
            GameHost.Press(Keys.Enter);
            // Continuing from CurrentLevel 1 opens the level with id Level 1 - 2.
            GameHost.Run(() => Assert.Equal("Level 1 - 2", GameHost.Game.CurrentGameLevel.LevelDesc.LevelId));
        }

        [Fact]
        public void WithNoSavedFileTheStartKeepsTheDefaults()
        {
            GameHost.DeleteSave();
            // The change in memory must not reach disk, and Restart must drop it.
            GameHost.Run(() => GameHost.Game.PersistentData.CurrentLevel = 5);
            GameHost.Restart();

            GameHost.Run(() =>
            {
                PersistentData defaults = new PersistentData();
                Assert.Equal(0, GameHost.Game.PersistentData.CurrentLevel);
                Assert.Equal(defaults.KeyMapWalkLeft, GameHost.Game.PersistentData.KeyMapWalkLeft);
                Assert.Equal(defaults.MusicVolume, GameHost.Game.Audio.MusicVolume);
            });
            // A start without a save must not create the file.
            Assert.False(File.Exists(GameHost.SaveFile));
        }
    }
}
