using Xunit;
using ZombieP;

namespace ZombieP.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesMainMenuWithPlayerSignedIn()
        {
            GameHost.Run(() => GameHost.Game.ExitToMainMenu());
            GameHost.SignIn();

            Assert.NotNull(GameHost.Game.PersistentData);
            Assert.Equal(System.Environment.UserName, GameHost.Field<string>(GameHost.Game, "m_PlayerName"));
        }
    }
}
