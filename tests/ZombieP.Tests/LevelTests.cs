using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using ZombieP;

namespace ZombieP.Tests
{
    public class LevelTests
    {
        static GameLevel StartNewGame()
        {
            GameHost.ToMainMenu();
            GameHost.Run(() => GameHost.Game.NewGame());
            // The intro's three pages, then the level runs.
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Enter);
            GameLevel level = null;
            GameHost.Run(() => level = GameHost.Game.CurrentGameLevel);
            return level;
        }

        static Zombie LivingZombie(GameLevel level)
        {
            return level.Actors.OfType<Zombie>().FirstOrDefault(z => z.Health > 0);
        }

        [Fact]
        public void LevelOneWalksAndClearsTheElevatorWaveForMoney()
        {
            GameLevel level = StartNewGame();
            float x = 0;
            GameHost.Run(() => x = level.Player.Location.X);
            GameHost.Press(Keys.D);
            GameHost.Run(() => Assert.True(level.Player.Location.X > x));

            Assert.True(GameHost.Step(20, () => LivingZombie(level) != null));
            Assert.True(GameHost.Step(60, () =>
            {
                Zombie zombie = LivingZombie(level);
                if (zombie != null)
                {
                    level.Player.ShootTarget(zombie.Location - new Vector2(0, zombie.CollisionHeight * 0.5f));
                }
                return level.IsLevelCompleted;
            }));

            GameHost.Run(() =>
            {
                Assert.Equal(6, level.KillStats[typeof(ZombieBase)]);
                Assert.True(level.LevelMoney > 0);
            });
        }

        [Fact]
        public void GrenadeTrajectoryIsQueuedOnTheLineDrawerAndRenderEmptiesIt()
        {
            GameLevel level = StartNewGame();
            GameHost.Run(() =>
            {
                Veldetor player = level.Player;
                List<VertexPositionColor> queue = GameHost.Field<List<VertexPositionColor>>(GameHost.Game.LineDrawer, "m_Vertices");
                SpriteBatch batch = new SpriteBatch(GameHost.Game.GraphicsDevice);

                batch.Begin();
                player.Draw(batch, Vector2.Zero);
                batch.End();
                Assert.Empty(queue);

                WeaponGrenade grenade = new WeaponGrenade();
                grenade.Ammo = 3;
                player.AddWeapon(grenade);
                player.EquipWeapon(typeof(WeaponGrenade));
                player.SetLaunchStatus(0.5f);
                batch.Begin();
                player.Draw(batch, Vector2.Zero);
                batch.End();
                Assert.NotEmpty(queue);

                GameHost.Game.LineDrawer.Render();
                Assert.Empty(queue);
            });
        }
    }
}
