using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine.Context;
using Paris.Engine.Save;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Engine.System.Input;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.Game.Menu;
using Paris.Game.Menu.Control;
using Paris.System.FSM;
using Paris.System.Input;
using Xunit;
using static Paris.Tests.RunningGame;

namespace Paris.Tests
{
    /// <summary>
    /// The main menu's links, key mapping and slot selection, each followed through the running game by key presses.
    /// </summary>
    [Collection("Boot")]
    public class MainMenuKeysTests
    {
        private static readonly string MAIN_MENU = typeof(MainMenu).AssemblyQualifiedName;

        /// <summary>The key goes down for one frame and up the next.</summary>
        private static void Tap(RunningGame.SteppedGame i_game, Keys i_key)
        {
            RunningGame.PressedKeys().Add(i_key);
            try
            {
                i_game.Step(STEP);
            }
            finally
            {
                RunningGame.PressedKeys().Remove(i_key);
            }
            i_game.Step(STEP);
        }

        private static object Field(object i_object, string i_sName)
        {
            for (Type type = i_object.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(i_sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return field.GetValue(i_object);
            }
            return null;
        }

        private static object CurrentContext()
        {
            IList contexts = (IList)Field(ContextManager.Singleton, "m_contextInfo");
            return Field(contexts[contexts.Count - 1], "Context");
        }

        /// <summary>The name of the main menu's current state.</summary>
        private static string State(MainMenu i_menu)
        {
            Type states = typeof(MainMenu).GetNestedType("States", BindingFlags.NonPublic);
            return Enum.GetName(states, (int)((FSM)Field(i_menu, "m_fsm")).CurrentState);
        }

        private static MainMenu OpenMainMenu(RunningGame.SteppedGame i_game)
        {
            ContextManager.Singleton.SwitchToContext(MAIN_MENU, 1.0f, Color.Black);
            StepUntil(i_game, () => RunningGame.Current() == MAIN_MENU);
            MainMenu menu = (MainMenu)CurrentContext();
            StepUntil(i_game, () => State(menu) == "Main");
            return menu;
        }

        [Fact]
        public void SocialLink_GoesToTheSystemHandlerAndTheListStays()
        {
            string stateAfter = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                MainMenu menu = OpenMainMenu(i_game);
                Tap(i_game, Keys.S);
                Tap(i_game, Keys.K);
                // No outside address: the links get a scheme no handler knows.
                foreach (SelectionItem item in ((SelectionMenuControl)Field(menu, "m_socialSelection")).Items)
                    item.Tag = "paris-test:social";
                Tap(i_game, Keys.K);
                stateAfter = State(menu);
            });

            Assert.Null(failure);
            Assert.Equal("Social", stateAfter);
        }

        [Fact]
        public void KeyMapping_OneRowPerPressAndARebindConfirmKeyGoesBackToTheList()
        {
            var rows = new List<int>();
            string stateAfterRebind = null;
            Keys boundConfirm = Keys.None;
            Exception failure = RunningGame.Run(i_game =>
            {
                MainMenu menu = OpenMainMenu(i_game);
                SelectionMenuControl mapping = (SelectionMenuControl)Field(menu, "m_keyboardMappingSelection");
                Tap(i_game, Keys.S);
                Tap(i_game, Keys.S);
                Tap(i_game, Keys.K);
                for (int i = 0; i < 5; ++i)
                    Tap(i_game, Keys.S);
                Tap(i_game, Keys.K);
                Assert.Equal("KeyboardMapping", State(menu));

                // Down to Confirm (row 4), one row a press.
                for (int i = 0; i < 4; ++i)
                {
                    Tap(i_game, Keys.S);
                    rows.Add(mapping.Selection);
                }
                Tap(i_game, Keys.K);
                Assert.Equal("KeyboardMappingChangeKey", State(menu));
                Tap(i_game, Keys.U);
                i_game.Step(STEP);
                stateAfterRebind = State(menu);
                boundConfirm = InputManager.KeyboardCfg.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Confirm);

                // Back to the default keys (the menu action key), and out.
                Tap(i_game, Keys.Space);
                Tap(i_game, Keys.Escape);
            });
            // The keyboard config is shared by the whole run.
            RunningGame.Run(i_game => InputManager.KeyboardCfg.Reset());

            Assert.Null(failure);
            Assert.Equal(new[] { 1, 2, 3, 4 }, rows);
            Assert.Equal(Keys.U, boundConfirm);
            Assert.Equal("KeyboardMapping", stateAfterRebind);
        }

        /// <summary>
        /// A new character on the keyboard player's last slot plays the intro (its prologue is
        /// skipped with Start) and finishes it into the camp, which writes the slot. The slot is
        /// then read again from its file and chosen in the character selection, as after a restart.
        /// </summary>
        [Fact]
        public void ReloadedSlotThatFinishedTheIntro_StartsInTheCamp()
        {
            string before = null, after = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                StepUntil(i_game, () => SaveSystemBase.Singleton.Ready);
                PlayerInfo keyboardPlayer = PlayerManager.Singleton.Players[0];
                SaveGame save = SaveSystemBase.Singleton.Saves.OfType<SaveGame>().Last(s => s.PlayerIndex == keyboardPlayer.PlayerID);
                save.Reset();
                save.m_playerType = PlayerType.King;
                save.WontSave = false;
                keyboardPlayer.Save = save;
                save.Used = true;
                save.RequestSave = true;

                // The player of the intro level now running, once spawned.
                Func<Player> spawned = () => RunningGame.Current() == INTRO_LEVEL && PlayerSpawner.Singleton != null
                    ? PlayerSpawner.Singleton.Players.FirstOrDefault(p => p != null && p.PersonalHUD != null) : null;
                ContextManager.Singleton.SwitchToContext(INTRO_CUTSCENE, 1, Color.Black, false, false, (Paris.Engine.Controller.BaseController)null);
                StepUntil(i_game, () => RunningGame.Current() == INTRO_CUTSCENE);
                StepUntil(i_game, () =>
                {
                    if (!RunningGame.PressedKeys().Remove(Keys.Enter))
                        RunningGame.PressedKeys().Add(Keys.Enter);
                    return RunningGame.Current() != INTRO_CUTSCENE;
                });
                RunningGame.PressedKeys().Remove(Keys.Enter);
                // The prologue plays on the radio while the player hangs from the parachute; Start
                // ends it (one press: a second one would open the status menu).
                StepUntil(i_game, () => spawned() != null && spawned().PersonalHUD.IsWatchingCutscene());
                for (int i = 0; i < 3 && spawned().PersonalHUD.IsWatchingCutscene(); ++i)
                {
                    RunningGame.Tap(i_game, Keys.Enter, 0);
                    RunningGame.StepUntil(i_game, () => !spawned().PersonalHUD.IsWatchingCutscene(), 120);
                }

                // To the extraction zone, then through the report to the camp.
                RunningGame.PressedKeys().Add(Keys.D);
                StepUntil(i_game, () => MissionData.CurrentMission.MainMission.Completed);
                RunningGame.PressedKeys().Remove(Keys.D);
                StepUntil(i_game, () =>
                {
                    if (!RunningGame.PressedKeys().Remove(Keys.K))
                        RunningGame.PressedKeys().Add(Keys.K);
                    return RunningGame.Current() == MissionData.HQ_SCENE;
                });
                RunningGame.PressedKeys().Remove(Keys.K);
                before = RunningGame.Current();
                // The camp's HUD asked for the save on its way in.
                StepUntil(i_game, () => !save.RequestSave);

                // Restart: the slot is read from its file, and no player holds a save.
                save.Used = false;
                keyboardPlayer.Save = null;
                save.RequestLoad = true;
                StepUntil(i_game, () => !save.RequestLoad && save.Ready);
                ContextManager.Singleton.SwitchToContext(typeof(CharacterSelection).AssemblyQualifiedName, 1, Color.Black);
                StepUntil(i_game, () => RunningGame.Current() == typeof(CharacterSelection).AssemblyQualifiedName);
                SelectionMenuControl slots = null;
                StepUntil(i_game, () =>
                {
                    var hud = Scene2d.Active.GameCameras[0].HUD;
                    slots = (SelectionMenuControl)Field(hud, "m_selectSlotSelection");
                    return slots.Visible && ((FSM)Field(hud, "m_fsm")).CurrentState == 3;
                });
                for (int i = 0; i < 12 && ((CharacterSelectionSlot)slots.SelectedItem).Save != save; ++i)
                    Tap(i_game, Keys.S);
                Tap(i_game, Keys.K);
                StepUntil(i_game, () => RunningGame.Current() == INTRO_CUTSCENE || RunningGame.Current() == MissionData.HQ_SCENE);
                after = RunningGame.Current();
            });

            Assert.Null(failure);
            Assert.Equal(MissionData.HQ_SCENE, before);
            Assert.Equal(MissionData.HQ_SCENE, after);
        }
    }
}
