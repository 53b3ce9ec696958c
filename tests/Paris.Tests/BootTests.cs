using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Controller;
using Paris.Engine.Graphics;
using Paris.Engine.Save;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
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
    /// main menu, with frames pumped at a fixed step. MonoGame keeps one UI thread and one window per
    /// process, so the test process runs one game, on one thread of its own: the first test of the
    /// Boot collection that asks for it boots it, and the others go on from where it is.
    /// </summary>
    internal static class RunningGame
    {
        public class SteppedGame : ParisGame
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
                // The context loader works on its own thread.
                if (ContextManager.Singleton != null && ContextManager.Singleton.Loading)
                    Thread.Sleep(5);
            }
        }

        /// <summary>The frame step the in-game tests pump at.</summary>
        public const float STEP = 1.0f / 60.0f;
        public const string INTRO_CUTSCENE = "2d\\Level\\Scene2d\\Intro";
        public const string INTRO_LEVEL = "2d\\Level\\Scene2d\\Levels\\jungle\\Intro";

        private static readonly FieldInfo ms_fsm = typeof(Actor2d).GetField("m_fsm", BindingFlags.Instance | BindingFlags.NonPublic);

        public static string State(Actor2d i_actor)
        {
            return ((Paris.System.FSM.FSM)ms_fsm.GetValue(i_actor)).CurrentStateName;
        }

        /// <summary>Pumps frames until the condition holds (at most the given frames).</summary>
        public static void StepUntil(SteppedGame i_game, Func<bool> i_condition, int i_iMaxFrames = 3600)
        {
            for (int frame = 0; frame < i_iMaxFrames && !i_condition(); ++frame)
                i_game.Step(STEP);
        }

        /// <summary>The key goes down for one frame and up the next; then the given frames run.</summary>
        public static void Tap(SteppedGame i_game, Keys i_key, int i_iFramesAfter = 4)
        {
            PressedKeys().Add(i_key);
            i_game.Step(STEP);
            PressedKeys().Remove(i_key);
            for (int frame = 0; frame < i_iFramesAfter; ++frame)
                i_game.Step(STEP);
        }

        /// <summary>The first player, with its HUD, that the spawner of the started scene holds.</summary>
        public static Player SpawnedPlayer()
        {
            if (PlayerSpawner.Singleton == null || Scene2d.Active == null || !Scene2d.Active.Started)
                return null;
            return PlayerSpawner.Singleton.Players.FirstOrDefault(p => p != null && p.PersonalHUD != null);
        }

        /// <summary>
        /// A new character on the keyboard player's first slot, bound to him as the character
        /// selection binds it; the caller asks for it to be written.
        /// </summary>
        public static SaveGame BindKeyboardSave()
        {
            PlayerInfo keyboardPlayer = PlayerManager.Singleton.Players[0];
            SaveGame save = SaveSystemBase.Singleton.Saves.OfType<SaveGame>().First(s => s.PlayerIndex == keyboardPlayer.PlayerID);
            save.m_playerType = PlayerType.King;
            save.WontSave = false;
            keyboardPlayer.Save = save;
            save.Used = true;
            return save;
        }

        /// <summary>
        /// A new character on the keyboard player's first slot, bound and written as the character
        /// selection does; then the intro cutscene, which Start skips into the intro mission. There
        /// the player parachutes in under the prologue talk, which a new save plays once and Start
        /// skips too; returns the player once it stands in the faded-in level.
        /// </summary>
        public static Player StartIntroMission(SteppedGame i_game)
        {
            StepUntil(i_game, () => SaveSystemBase.Singleton.Ready);
            SaveGame save = BindKeyboardSave();
            save.RequestSave = true;

            ContextManager.Singleton.SwitchToContext(INTRO_CUTSCENE, 1, Color.Black, false, false, (BaseController)null);
            StepUntil(i_game, () => Current() == INTRO_CUTSCENE);
            for (int frame = 0; frame < 600 && Current() == INTRO_CUTSCENE; ++frame)
            {
                if (!PressedKeys().Remove(Keys.Enter))
                    PressedKeys().Add(Keys.Enter);
                i_game.Step(STEP);
            }
            PressedKeys().Remove(Keys.Enter);
            StepUntil(i_game, () => Current() == INTRO_LEVEL && SpawnedPlayer() != null);
            for (int i = 0; i < 3 && SpawnedPlayer().PersonalHUD.IsWatchingCutscene(); ++i)
            {
                Tap(i_game, Keys.Enter, 0);
                StepUntil(i_game, () => !SpawnedPlayer().PersonalHUD.IsWatchingCutscene(), 120);
            }
            StepUntil(i_game, () => State(SpawnedPlayer()) == "StateIdle"
                && SpawnedPlayer().Camera != null && SpawnedPlayer().Camera.Fader.Fadestate == FadeState.FadedIn);
            return SpawnedPlayer();
        }

        private static readonly BlockingCollection<Action> ms_work = new BlockingCollection<Action>();
        private static SteppedGame ms_game;

        /// <summary>The contexts that came up from the logos to the main menu.</summary>
        public static readonly List<string> BootContexts = new List<string>();
        public static bool TitleHadItsHUD;
        public static Exception BootFailure;

        /// <summary>
        /// MonoGame's DesktopGL keyboard reads its pressed keys from one list that its SDL event loop
        /// fills; the tests fill it the same way a key press would.
        /// </summary>
        public static List<Keys> PressedKeys()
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

        public static string Current()
        {
            ContextManager manager = ContextManager.Singleton;
            return (manager == null || !manager.ContextLoaded || manager.Loading) ? null : manager.CurrentContextPath;
        }

        /// <summary>
        /// Runs the action on the game's thread and waits for it; the first call boots the game to
        /// the main menu. Returns what the action threw.
        /// </summary>
        public static Exception Run(Action<SteppedGame> i_action)
        {
            lock (ms_work)
            {
                if (ms_game == null && BootFailure == null)
                {
                    var thread = new Thread(() =>
                    {
                        foreach (Action work in ms_work.GetConsumingEnumerable())
                            work();
                    });
                    thread.IsBackground = true;
                    thread.Start();
                    RunOnGameThread(Boot);
                }
            }
            if (BootFailure != null)
                return BootFailure;
            return RunOnGameThread(() => i_action(ms_game));
        }

        private static Exception RunOnGameThread(Action i_action)
        {
            Exception failure = null;
            using (var done = new ManualResetEventSlim())
            {
                ms_work.Add(() =>
                {
                    try { i_action(); }
                    catch (Exception e) { failure = e; }
                    done.Set();
                });
                done.Wait();
            }
            return failure;
        }

        private static void Boot()
        {
            // The game fills its item table once at start; tests run before in the same process may
            // have filled it already.
            ItemData.ItemInfos.Clear();
            // No sound card on CI: OpenAL's null driver.
            SetNativeEnvironmentVariable("ALSOFT_DRIVERS", "null", 1);
            // The settings and saves go under HOME: a scratch one.
            string home = Environment.GetEnvironmentVariable("HOME");
            string tempHome = Path.Combine(Path.GetTempPath(), "BootTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tempHome);
            try
            {
                Environment.SetEnvironmentVariable("HOME", tempHome);
                Directory.SetCurrentDirectory(AppContext.BaseDirectory);
                // MonoGame takes the thread that first uses it as its UI thread.
                Microsoft.Xna.Framework.Threading.EnsureUIThread();
                ms_game = new SteppedGame();
                BootToMainMenu(ms_game);
            }
            catch (Exception e)
            {
                BootFailure = e;
            }
            Environment.SetEnvironmentVariable("HOME", home);
        }

        /// <summary>
        /// Pumps frames until the main menu is up (or 100 s of game time), noting each context that
        /// came up. On the title, Enter goes down one frame and up the next: the first press skips
        /// the title's intro, the next one is Start.
        /// </summary>
        private static void BootToMainMenu(SteppedGame i_game)
        {
            i_game.RunOneFrame();
            for (int frame = 0; frame < 3000 && !BootContexts.Contains(typeof(MainMenu).AssemblyQualifiedName); ++frame)
            {
                i_game.Step(1.0f / 30.0f);
                string current = Current();
                if (current != null && (BootContexts.Count == 0 || BootContexts[BootContexts.Count - 1] != current))
                    BootContexts.Add(current);

                List<Keys> keys = PressedKeys();
                if (current == "2d\\Level\\Scene2d\\TitleScreen" && Scene2d.Active != null && Scene2d.Active.Started)
                {
                    TitleHadItsHUD |= Scene2d.Active.HUD is TitleScreenHUD;
                    if (!keys.Remove(Keys.Enter))
                        keys.Add(Keys.Enter);
                }
                else
                {
                    keys.Remove(Keys.Enter);
                }
            }
        }
    }

    [Collection("Boot")]
    public class BootTests
    {
        [Fact]
        public void Boot_GoesFromTheLogosThroughTheTitleToTheMainMenu()
        {
            Assert.Null(RunningGame.Run(i_game => { }));
            Assert.Equal(new[]
            {
                "Paris.Game.Menu.LogoScreen",
                typeof(SaveWarningScreen).AssemblyQualifiedName,
                "2d\\Level\\Scene2d\\TitleScreen",
                typeof(MainMenu).AssemblyQualifiedName,
            }, RunningGame.BootContexts);
            Assert.True(RunningGame.TitleHadItsHUD);
        }
    }
}
