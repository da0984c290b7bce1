/*
 * Plays whole levels on the shared game from GameHost, reaching each one either through a new
 * game's intro or by starting it directly with StartLevel. GameHost.Step then runs frames, and its
 * condition acts on and reads the level each frame. Every read of level state sits inside
 * GameHost.Run or a Step condition, so it happens on the game's own thread. The tests share one
 * Game1, so each starting helper first returns to the main menu and drops whatever an earlier test
 * left open.
 */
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
            // NewGame opens the intro over the main menu, and the three Enter presses below step
            // through its pages.
            GameHost.Run(() => GameHost.Game.NewGame());
            // The intro's three pages, then the level runs.
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Enter);
            GameHost.Press(Keys.Enter);
            GameLevel level = null;
            // CurrentGameLevel is read only after the intro has been pressed through, so it is the
            // level the intro led into.
            GameHost.Run(() => level = GameHost.Game.CurrentGameLevel);
            return level;
        }

        static Zombie LivingZombie(GameLevel level)
        {
            // Yields null when no zombie with health above zero is on the level, which the step
            // conditions treat as no wave yet.
            return level.Actors.OfType<Zombie>().FirstOrDefault(z => z.Health > 0);
        }

        [Fact]
        public void LevelOneWalksAndClearsTheElevatorWaveForMoney()
        {
            GameLevel level = StartNewGame();
            float x = 0;
            GameHost.Run(() => x = level.Player.Location.X);
            // D is the default walk-right key, so one press should move the player to the right.
            GameHost.Press(Keys.D);
            GameHost.Run(() => Assert.True(level.Player.Location.X > x));

            // Step returns false if the 20 seconds pass with no living zombie, and that fails the
            // assertion.
            Assert.True(GameHost.Step(20, () => LivingZombie(level) != null));
            Assert.True(GameHost.Step(60, () =>
            {
                Zombie zombie = LivingZombie(level);
                if (zombie != null)
                {
                    // Aims at a point above the zombie's Location by half its collision height: a
                    // zombie at (500, 600) with CollisionHeight 80 is shot at (500, 560).
                    level.Player.ShootTarget(zombie.Location - new Vector2(0, zombie.CollisionHeight * 0.5f));
                }
                return level.IsLevelCompleted;
            }));

            GameHost.Run(() =>
            {
                // All six kills of the wave are counted under the ZombieBase key.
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
                // The line drawer's private vertex list is read by reference, so the later checks
                // see what Draw and Render do to it.
                List<VertexPositionColor> queue = GameHost.Field<List<VertexPositionColor>>(GameHost.Game.LineDrawer, "m_Vertices");
                // The batch uses the game's GraphicsDevice, whose GL context belongs to the game
                // thread, which is why this runs inside Run.
                SpriteBatch batch = new SpriteBatch(GameHost.Game.GraphicsDevice);

                batch.Begin();
                player.Draw(batch, Vector2.Zero);
                batch.End();
                // With the starting weapon equipped, drawing the player queues no lines.
                Assert.Empty(queue);

                WeaponGrenade grenade = new WeaponGrenade();
                grenade.Ammo = 3;
                player.AddWeapon(grenade);
                player.EquipWeapon(typeof(WeaponGrenade));
                // The player is given a launch status with the grenade equipped, and the next Draw
                // queues the trajectory as line vertices.
                player.SetLaunchStatus(0.5f);
                batch.Begin();
                player.Draw(batch, Vector2.Zero);
                batch.End();
                Assert.NotEmpty(queue);

                // Render draws the queued vertices and leaves the list empty for the next frame.
                GameHost.Game.LineDrawer.Render();
                Assert.Empty(queue);
            });
        }

        /// <summary>
        /// Starts the level as a restart does, without its intro screen.
        /// </summary>
        static GameLevel StartLevel(int iLevel)
        {
            GameLevel level = null;
            GameHost.ToMainMenu();
            GameHost.Run(() =>
            {
                // Clears the main menu that ToMainMenu opened, so only the level's own screens are
                // open once it starts.
                GameHost.Screens.Clear();
                GameHost.Game.StartLevel(GameHost.Game.Levels[iLevel], true);
                level = GameHost.Game.CurrentGameLevel;
            });
            return level;
        }

        [Fact]
        public void HelicopterLevelDropsItsZombiesAndCompletesWhenTheyAreDead()
        {
            GameLevel level = StartLevel(17);

            bool bHelicopterSeen = false;
            int iLanded = 0;
            // Fails if 120 seconds pass before the level counts as completed.
            Assert.True(GameHost.Step(120, () =>
            {
                // The helicopter only needs to appear in some frame, so the flag is ORed in and
                // never reset.
                bHelicopterSeen |= level.Actors.OfType<Helicopter>().Any();
                // Each zombie that reaches the ground is caught in a blast of its own.
                foreach (Zombie zombie in level.Actors.OfType<Zombie>().Where(z => z.Health > 0 && !(z is Helicopter) && z.Location.Y > 700).ToList())
                {
                    // ToList copies the matching zombies before damage is applied, so the actor
                    // list is not walked while the damage changes it. A zombie that survives its
                    // blast is counted again in the next frame.
                    zombie.ApplyRadialDamage(100, 200, zombie.Location);
                    iLanded++;
                }
                return level.IsLevelCompleted;
            }));

            Assert.True(bHelicopterSeen);
            Assert.True(iLanded > 0);
            GameHost.Run(() => Assert.False(level.IsPlayerDead));
        }

        [Fact]
        public void CoasterCarCarriesItsZombieAlongTheRailUntilTheSpawnerReleasesIt()
        {
            GameLevel level = StartLevel(19);
            RollerCoasterSpawner spawner = null;
            // Single throws unless the level's spawners include exactly one RollerCoasterSpawner.
            GameHost.Run(() => spawner = GameHost.Field<Dictionary<string, ZombieSpawner>>(level, "m_Spawners").Values.OfType<RollerCoasterSpawner>().Single());

            RollerCoasterCarActor car = null;
            Actor passenger = null;
            Assert.True(GameHost.Step(30, () =>
            {
                List<RollerCoasterCarActor> cars = GameHost.Field<List<RollerCoasterCarActor>>(spawner, "m_SpawnCars");
                List<Actor> zombies = GameHost.Field<List<Actor>>(spawner, "m_Zombies");
                // m_SpawnCars can be null before the spawner has made any car. The chosen car is
                // the first one carrying any of the spawner's zombies.
                car = cars == null ? null : cars.FirstOrDefault(c => zombies.Any(c.HasPassenger));
                passenger = car == null ? null : zombies.First(car.HasPassenger);
                return car != null;
            }));

            Vector2 carFrom = Vector2.Zero, passengerFrom = Vector2.Zero;
            GameHost.Run(() => { carFrom = car.Location; passengerFrom = passenger.Location; });
            // Over 0.2 seconds of frames both the car and its rider must move more than 10 pixels,
            // while the rider stays out of the level's actor list.
            GameHost.Step(0.2f);
            GameHost.Run(() =>
            {
                Assert.True(car.HasPassenger(passenger));
                Assert.True(Vector2.Distance(carFrom, car.Location) > 10);
                Assert.True(Vector2.Distance(passengerFrom, passenger.Location) > 10);
                Assert.DoesNotContain(passenger, level.Actors);
            });

            Assert.True(GameHost.Step(30, () => !car.HasPassenger(passenger)));
            // Once the spawner lets it go, the rider is back among the level's actors.
            GameHost.Run(() => Assert.Contains(passenger, level.Actors));
        }
    }
}
