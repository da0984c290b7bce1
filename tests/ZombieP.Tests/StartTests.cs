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
            GameHost.Step(0.1f);
            // The logo screen hands over to the main menu on its first update.
            Assert.IsType<MainMenuScreen>(GameHost.StartScreen);

            GameHost.Restart();

            Cue music = null;
            GameHost.Run(() => music = GameHost.Field<Cue>(GameHost.Game.Audio, "m_MusicCue"));
            Assert.Equal("MusicGameOver", music.Name);
            Assert.True(GameHost.Step(1, () => music.IsPlaying));

            GameHost.Run(() =>
            {
                Assert.NotNull(GameHost.Game.PersistentData);
                Assert.Equal(Environment.UserName, GameHost.Field<string>(GameHost.Game, "m_PlayerName"));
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
