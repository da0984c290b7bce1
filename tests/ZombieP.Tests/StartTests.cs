/*
 * Tests the start-up path and the audio manager. The first test opens a fresh LogoScreen and
 * advances game time. It expects the logo to close after 4.8 seconds and before 5.3 seconds,
 * leaving a main menu. It then restarts and reads private fields by reflection to check the menu
 * music, the player name and the stage. The second test calls several methods on a new AudioMgr
 * and passes if none of them throws.
 */
using System;
using Microsoft.Xna.Framework.Audio;
using Xunit;
using ZombieP;

namespace ZombieP.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesMainMenuWithMusicAndSignsInUnderAccountName()
        {
            // The logo shows for five seconds, its fades included, then hands over to the main menu.
            LogoScreen logo = null;
            GameHost.Run(() =>
            {
                GameHost.Screens.Clear();
                logo = new LogoScreen();
                GameHost.Game.OpenScreen(logo);
            });
            Assert.IsType<LogoScreen>(GameHost.StartScreen);
            // Step returns whether the condition came true within the given seconds, so the logo
            // must still be open at 4.8 seconds and closed by 5.3.
            Assert.False(GameHost.Step(4.8f, () => logo.IsClosed));
            Assert.True(GameHost.Step(0.5f, () => logo.IsClosed));
            GameHost.Run(() => Assert.NotNull(GameHost.Top<MainMenuScreen>()));

            GameHost.Restart();

            Cue music = null;
            GameHost.Run(() => music = GameHost.Field<Cue>(GameHost.Game.Audio, "m_MusicCue"));
            Assert.Equal("MusicGameOver", music.Name);
            // The cue may take a moment to start, so the test steps up to one second.
            Assert.True(GameHost.Step(1, () => music.IsPlaying));

            GameHost.Run(() =>
            {
                Assert.NotNull(GameHost.Game.PersistentData);
                Assert.Equal(Environment.UserName, GameHost.Field<string>(GameHost.Game, "m_PlayerName"));
                // The first screen's private m_iStage must be 1 after the restart.
                Assert.Equal(1, GameHost.Field<int>(GameHost.Screens[0], "m_iStage"));
            });
        }

        [Fact]
        public void WithoutAudioHardwareTheGamePlaysSilently()
        {
            GameHost.Run(() =>
            {
                // Initialize leaves the manager so when the machine has no audio hardware.
                AudioMgr audio = new AudioMgr();
                audio.FadeInMenuCategory();
                audio.Update(0.1f);
                audio.MusicVolume = 0.5f;
                audio.EffectsVolume = 0.5f;
                audio.PlayTalkCue();
                audio.PlayHumanTalkCue("MaleTalk");
            });
        }
    }
}
