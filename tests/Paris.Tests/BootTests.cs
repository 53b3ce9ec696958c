using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Paris.Engine.Context;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.Game.HUD;
using Paris.Game.Menu;
using Xunit;

namespace Paris.Tests
{
    [CollectionDefinition("Boot", DisableParallelization = true)]
    public class BootCollection
    {
    }

    /// <summary>
    /// The real game class booted under Xvfb (CI: xvfb-run -a dotnet test), from the logos to the
    /// main menu, with frames pumped at a fixed step.
    /// </summary>
    [Collection("Boot")]
    public class BootTests
    {
        private class SteppedGame : ParisGame
        {
            private static readonly MethodInfo ms_runUIThreadWork = typeof(Microsoft.Xna.Framework.Game).Assembly
                .GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            /// <summary>
            /// One pass of MonoGame's own SDL loop with a fixed step: update, the work other threads
            /// (the context loader) queued for the UI thread, draw.
            /// </summary>
            public void Step(float i_fDeltaTime)
            {
                Tick(i_fDeltaTime);
                ms_runUIThreadWork.Invoke(null, null);
                Draw(new Microsoft.Xna.Framework.GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(i_fDeltaTime)));
            }
        }

        /// <summary>
        /// MonoGame's DesktopGL keyboard reads its pressed keys from one list that its SDL event loop
        /// fills; the test fills it the same way a key press would.
        /// </summary>
        private static List<Keys> PressedKeys()
        {
            FieldInfo field = typeof(Keyboard).GetFields(BindingFlags.Static | BindingFlags.NonPublic)
                .First(f => f.FieldType == typeof(List<Keys>));
            var keys = (List<Keys>)field.GetValue(null);
            if (keys == null)
            {
                keys = new List<Keys>();
                field.SetValue(null, keys);
            }
            return keys;
        }

        /// <summary>
        /// OpenAL reads the process environment natively, which Environment.SetEnvironmentVariable
        /// does not reach on Linux.
        /// </summary>
        [DllImport("libc", EntryPoint = "setenv")]
        private static extern int SetNativeEnvironmentVariable(string i_sName, string i_sValue, int i_iOverwrite);

        private static string Current()
        {
            ContextManager manager = ContextManager.Singleton;
            return (manager == null || !manager.ContextLoaded || manager.Loading) ? null : manager.CurrentContextPath;
        }

        /// <summary>
        /// Pumps frames until the main menu is up (or 100 s of game time), noting each context that
        /// came up. On the title, Enter goes down one frame and up the next: the first press skips
        /// the title's intro, the next one is Start.
        /// </summary>
        private static void BootToMainMenu(SteppedGame i_game, List<string> i_seen, ref bool i_bTitleHadItsHUD)
        {
            i_game.RunOneFrame();
            for (int frame = 0; frame < 3000 && !i_seen.Contains(typeof(MainMenu).AssemblyQualifiedName); ++frame)
            {
                i_game.Step(1.0f / 30.0f);
                string current = Current();
                if (current != null && (i_seen.Count == 0 || i_seen[i_seen.Count - 1] != current))
                    i_seen.Add(current);

                List<Keys> keys = PressedKeys();
                if (current == "2d\\Level\\Scene2d\\TitleScreen" && Scene2d.Active != null && Scene2d.Active.Started)
                {
                    i_bTitleHadItsHUD |= Scene2d.Active.HUD is TitleScreenHUD;
                    if (!keys.Remove(Keys.Enter))
                        keys.Add(Keys.Enter);
                }
                else
                {
                    keys.Remove(Keys.Enter);
                }

                // The context loader works on its own thread.
                if (ContextManager.Singleton != null && ContextManager.Singleton.Loading)
                    Thread.Sleep(5);
            }
        }

        [Fact]
        public void Boot_GoesFromTheLogosThroughTheTitleToTheMainMenu()
        {
            // The game fills its item table once at start; tests run before this one in the same
            // process may have filled it already.
            ItemData.ItemInfos.Clear();
            // No sound card on CI: OpenAL's null driver.
            SetNativeEnvironmentVariable("ALSOFT_DRIVERS", "null", 1);
            // The settings save goes under HOME: a scratch one.
            string home = Environment.GetEnvironmentVariable("HOME");
            string tempHome = Path.Combine(Path.GetTempPath(), "BootTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tempHome);

            var seen = new List<string>();
            bool titleHadItsHUD = false;
            Exception failure = null;

            // MonoGame takes the thread that first uses it as its UI thread, so the game lives on one.
            var thread = new Thread(() =>
            {
                SteppedGame game = null;
                try
                {
                    Environment.SetEnvironmentVariable("HOME", tempHome);
                    Directory.SetCurrentDirectory(AppContext.BaseDirectory);
                    Microsoft.Xna.Framework.Threading.EnsureUIThread();
                    game = new SteppedGame();
                    BootToMainMenu(game, seen, ref titleHadItsHUD);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                try
                {
                    if (game != null)
                        game.Dispose();
                }
                catch (Exception e)
                {
                    failure = failure ?? e;
                }
            });
            thread.Start();
            thread.Join();
            Environment.SetEnvironmentVariable("HOME", home);
            try { Directory.Delete(tempHome, true); } catch (IOException) { }

            Assert.Null(failure);
            Assert.Equal(new[]
            {
                "Paris.Game.Menu.LogoScreen",
                typeof(SaveWarningScreen).AssemblyQualifiedName,
                "2d\\Level\\Scene2d\\TitleScreen",
                typeof(MainMenu).AssemblyQualifiedName,
            }, seen);
            Assert.True(titleHadItsHUD);
        }
    }
}
