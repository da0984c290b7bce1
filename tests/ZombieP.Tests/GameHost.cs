using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using ZombieP;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZombieP.Tests
{
    /// <summary>
    /// Runs one Game1, as Program starts it ("windowed"), on a thread of its own (its GL context
    /// belongs to that thread) and steps its own Update and Draw at 30 frames a second. Saves go to a
    /// fresh folder, so every run starts as a new user.
    /// </summary>
    public static class GameHost
    {
        static readonly BlockingCollection<Action> s_Work = new BlockingCollection<Action>();
        static readonly MethodInfo s_Update = typeof(Game).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo s_Draw = typeof(Game).GetMethod("Draw", BindingFlags.Instance | BindingFlags.NonPublic);
        static TimeSpan s_Total;

        public static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "zombiep-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string SaveFile = Path.Combine(DataFolder, "config", "ZombieP", "ZPData", "ZombiePData.dat");

        public static void DeleteSave()
        {
            if (File.Exists(SaveFile))
            {
                File.Delete(SaveFile);
            }
        }

        static GameHost()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(DataFolder, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(DataFolder, "data"));
            Thread thread = new Thread(() =>
            {
                Game1 game = new Game1(new[] { "windowed" });
                game.RunOneFrame();
                // The pointer rests in the window's corner, away from every menu option.
                Mouse.SetPosition(0, 0);
                StartScreen = Screens[0];
                // The logo hands over to the main menu, which signs the player in.
                while (!StartScreen.IsClosed)
                {
                    Frame();
                }
                foreach (Action work in s_Work.GetConsumingEnumerable())
                {
                    work();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// The screen on top after the game's first frame.
        /// </summary>
        public static Screen StartScreen;

        public static Game1 Game
        {
            get { return Game1.Instance; }
        }

        /// <summary>
        /// Runs the action on the game's thread and hands back what it threw.
        /// </summary>
        public static void Run(Action action)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                s_Work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
            {
                throw new Exception("on the game thread: " + error.Message, error);
            }
        }

        /// <summary>
        /// Steps the game's own loop, one Update and one Draw a frame, until the time has passed or
        /// the condition holds. Returns whether it held.
        /// </summary>
        public static bool Step(float fSeconds, Func<bool> until = null)
        {
            bool bHeld = false;
            Run(() =>
            {
                for (float t = 0; t < fSeconds && !bHeld; t += 1.0f / 30.0f)
                {
                    Frame();
                    bHeld = until != null && until();
                }
            });
            return bHeld;
        }

        static void Frame()
        {
            TimeSpan frame = TimeSpan.FromSeconds(1.0 / 30.0);
            s_Total += frame;
            GameTime time = new GameTime(s_Total, frame);
            // As the game loop does before each Update: among others, finished sounds give back
            // their OpenAL sources.
            FrameworkDispatcher.Update();
            s_Update.Invoke(Game, new object[] { time });
            s_Draw.Invoke(Game, new object[] { time });
        }

        /// <summary>
        /// The keys MonoGame's keyboard state reports as held; the game reads them each frame.
        /// </summary>
        public static List<Keys> KeysDown
        {
            get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
        }

        /// <summary>
        /// A frame with the key up, one with it down, one with it up again: a player's press.
        /// </summary>
        public static void Press(Keys key)
        {
            Step(0.01f);
            Run(() => KeysDown.Add(key));
            Step(0.01f);
            Run(() => KeysDown.Remove(key));
            Step(0.01f);
        }

        public static List<Screen> Screens
        {
            get { return Field<List<Screen>>(Game, "m_OpenedScreens"); }
        }

        public static T Top<T>() where T : Screen
        {
            return Screens.OfType<T>().FirstOrDefault();
        }

        public static T Field<T>(object target, string name)
        {
            Type type = target.GetType();
            FieldInfo field = null;
            while (field == null && type != null)
            {
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                type = type.BaseType;
            }
            return (T)field.GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Leaves whatever the last test left open and goes back to the main menu, as the pause
        /// menu's Exit to Main Menu does.
        /// </summary>
        public static MainMenuScreen ToMainMenu()
        {
            Run(() =>
            {
                Screens.Clear();
                Game.ExitToMainMenu();
            });
            return Top<MainMenuScreen>();
        }

        /// <summary>
        /// Opens the main menu as the start does, which signs the player in and reads the saved
        /// data again.
        /// </summary>
        public static MainMenuScreen Restart()
        {
            Run(() =>
            {
                Screens.Clear();
                Game.OpenScreen(new MainMenuScreen(false));
            });
            return Top<MainMenuScreen>();
        }
    }
}
