/*
 * Unit tests of the menu controls, plus one booted-game test of a camp NPC's first talk.
 * MenusTests builds a fresh InputManager and a GameMenu whose focus is a single control. Each test
 * then either feeds a keyboard or gamepad frame through ApplyInputFrame and ticks the menu, or
 * calls the control's methods directly. NPCFirstTalkTests runs the booted game, clears the save's
 * talk flags and walks the player up to two named camp NPCs. It then reads the open talk menu's
 * private title and dialog text by reflection; MissionsTests reuses TalkShown for the same
 * reading.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Controller;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.System.Input;
using Xunit;

namespace Paris.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time; these tests create engine objects such
    /// as InputManager and ContextManager.
    /// </summary>
    [Collection("Singletons")]
    public class MenusTests
    {
        /// <summary>Holds the given keys in the InputManager as this frame's keyboard, none held before.</summary>
        private static void HoldKeys(params Keys[] i_keys)
        {
            // Each call builds a whole new frame, so a key held by an earlier call counts as
            // released unless it is listed again.
            var frame = new GameRecording.InputFrame();
            frame.Keyboard = new KeyboardState(i_keys);
            InputManager.Singleton.ApplyInputFrame(null, frame, new List<Keys>());
        }

        private static void HoldPad(Buttons i_button)
        {
            var frame = new GameRecording.InputFrame();
            // The arguments are the left stick, right stick, left trigger, right trigger and
            // buttons: both sticks centred, no trigger, and only the given button down, on the
            // first pad.
            frame.GamePad[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, i_button);
            InputManager.Singleton.ApplyInputFrame(null, frame, new List<Keys>());
        }

        /// <summary>A menu whose focus is the given control, driven by the given input.</summary>
        private static GameMenu MakeMenu(MenuObject i_focus, ParisInputType i_input = ParisInputType.Keyboard)
        {
            // Created before the controller and menu that read input, and before any HoldKeys or
            // HoldPad call of the test.
            new InputManager();
            var controller = new BaseController();
            // Picks the device the menu reads: the keyboard by default, or Controller1 for the pad
            // test.
            controller.SetController(i_input);
            var menu = new GameMenu();
            menu.Add(i_focus);
            // The focused control is the one that receives the menu's input on Tick.
            menu.Focus = i_focus;
            menu.Ctrl = controller;
            return menu;
        }

        private static SelectionMenuControl MakeList(int i_count)
        {
            var list = new SelectionMenuControl();
            for (int i = 0; i < i_count; ++i)
                list.Add(new TextSelectionItem("Item" + i, 0, Color.White, Color.White, Color.Gray));
            return list;
        }

        [Fact]
        public void SelectionMenu_DownPastTheLastItemWrapsToTheFirst()
        {
            // With three rows starting at 0, holding S gives 0→1 on the first tick, 1→2 on the
            // second and 2→0 (wrap) on the third, as the key stays held without a new HoldKeys
            // call.
            SelectionMenuControl list = MakeList(3);
            GameMenu menu = MakeMenu(list);

            HoldKeys(Keys.S);
            menu.Tick(0.016f);
            Assert.Equal(1, list.Selection);
            menu.Tick(0.016f);
            menu.Tick(0.016f);
            Assert.Equal(0, list.Selection);

            // From row 0, W wraps upward to the last row, 2.
            HoldKeys(Keys.W);
            menu.Tick(0.016f);
            Assert.Equal(2, list.Selection);
        }

        [Fact]
        public void SelectionMenu_AcceptSelectsTheHighlightedItemAndNothingWhenAllAreDisabled()
        {
            SelectionMenuControl list = MakeList(2);
            var accepted = new List<SelectionItem>();
            foreach (SelectionItem item in list.Items)
                item.SelectCallback = accepted.Add;

            // Row 0 to row 1, then Accept calls row 1's SelectCallback, so the list holds exactly
            // that item.
            list.MoveDown();
            list.Accept();
            Assert.Same(list.Items[1], Assert.Single(accepted));

            // With every row disabled there is no highlighted item, so Accept calls no callback
            // and the list keeps its single entry.
            list.Items[0].Disabled = true;
            list.Items[1].Disabled = true;
            Assert.Null(list.SelectedItem);
            list.Accept();
            Assert.Single(accepted);
        }

        [Fact]
        public void LockStateItem_LockedIsSkippedUntilUnlockedAndSeenWhenHighlighted()
        {
            var services = new GameServiceContainer();
            // A ContextManager with a global content manager over the Content folder is set up
            // before the LockStateSelectionItem is made.
            new ContextManager(services) { GlobalContentManager = new ParisContentManager(services, "Content"), UseGlobalContentManager = true };
            var list = new SelectionMenuControl();
            var locked = new LockStateSelectionItem(LocID.mnuYes);
            list.Add(new TextSelectionItem("Play", 0, Color.White, Color.White, Color.Gray));
            list.Add(locked);
            list.Add(new TextSelectionItem("Quit", 0, Color.White, Color.White, Color.Gray));

            // The new lock item starts locked, so MoveDown from Play skips it and lands on Quit at
            // index 2.
            list.MoveDown();
            Assert.Equal(2, list.Selection);

            // Once JustUnlocked, the item is selectable: MoveUp from Quit stops on it, and one
            // Tick while it is highlighted turns it into Unlocked.
            locked.State = Paris.Engine.LockState.JustUnlocked;
            list.MoveUp();
            Assert.Same(locked, list.SelectedItem);
            list.Tick(0.016f);
            Assert.Equal(Paris.Engine.LockState.Unlocked, locked.State);
        }

        [Fact]
        public void TextEdit_KeyboardTypesLettersAndDigitsUpToMaxCharacters()
        {
            var field = new TextEditControl();
            field.MaxCharacters = 3;
            field.AllowSpaces = false;
            GameMenu menu = MakeMenu(field);

            // Shift with B types an uppercase B. In the next frame 7 is typed, while the comma
            // and, with AllowSpaces off, the space are not.
            HoldKeys(Keys.LeftShift, Keys.B);
            menu.Tick(0.016f);
            HoldKeys(Keys.D7, Keys.OemComma, Keys.Space);
            menu.Tick(0.016f);
            Assert.Equal("B7", field.Value);

            // Without Shift, X types a lowercase x, giving three characters; Y is then refused
            // because MaxCharacters is 3.
            HoldKeys(Keys.X);
            menu.Tick(0.016f);
            HoldKeys(Keys.Y);
            menu.Tick(0.016f);
            Assert.Equal("B7x", field.Value);

            // Back removes the last character: "B7x" becomes "B7".
            HoldKeys(Keys.Back);
            menu.Tick(0.016f);
            Assert.Equal("B7", field.Value);
        }

        [Fact]
        public void TextEdit_PadStepsTheLastLetterAndWrapsAtTheAlphabetEnds()
        {
            var field = new TextEditControl();
            field.MaxCharacters = 2;
            GameMenu menu = MakeMenu(field, ParisInputType.Controller1);

            // On an empty field, up starts a letter at A. Down from A wraps to Z, and up from Z
            // wraps back to A.
            HoldPad(Buttons.DPadUp);
            menu.Tick(0.016f);
            Assert.Equal("A", field.Value);
            HoldPad(Buttons.DPadDown);
            menu.Tick(0.016f);
            Assert.Equal("Z", field.Value);
            HoldPad(Buttons.DPadUp);
            menu.Tick(0.016f);
            Assert.Equal("A", field.Value);

            // Right held over two ticks appends a second letter starting at A. Left then drops the
            // last letter; MaxCharacters 2 bounds the field.
            HoldPad(Buttons.DPadRight);
            menu.Tick(0.016f);
            menu.Tick(0.016f);
            Assert.Equal("AA", field.Value);
            HoldPad(Buttons.DPadLeft);
            menu.Tick(0.016f);
            Assert.Equal("A", field.Value);
        }

        [Fact]
        public void TextSelectionItem_ShowsLiteralTextInItsCase()
        {
            var item = new TextSelectionItem("Resume", 0, Color.White, Color.White, Color.Gray);
            // Case only changes how ToString writes the literal text: "Resume" becomes "RESUME" or
            // "resume".
            item.Case = TextCase.Uppercase;
            Assert.Equal("RESUME", item.ToString());

            item.Case = TextCase.Lowercase;
            Assert.Equal("resume", item.ToString());
        }

        [Fact]
        public void CompendiumSelectionItem_LockedEntryHidesItsName()
        {
            var item = new CompendiumSelectionItem(LocID.mnuYes, 0);
            // A disabled compendium entry prints "???" in place of its localized name.
            item.Disabled = true;
            Assert.Equal("???", item.ToString());
        }

        [Fact]
        public void SteamControllerManager_ActionIsJustPressedOnlyOnItsFirstFrame()
        {
            var manager = new SteamControllerManager();
            // The action is set on controller index 0. It counts as just pressed until the next
            // Tick, and as pressed for as long as its state stays true.
            manager.SetActionState(0, 18, true);
            Assert.True(manager.IsButtonJustPressed(0, 18));
            Assert.True(manager.IsButtonPressed(0, 18));

            manager.Tick();
            Assert.False(manager.IsButtonJustPressed(0, 18));
            Assert.True(manager.IsButtonPressed(0, 18));
        }

        [Fact]
        public void SteamControllerManager_IgnoresIndicesThatAreNotSteamControllers()
        {
            var manager = new SteamControllerManager();
            // A pad or keyboard input type shifted by the Steam offset gives a negative index.
            manager.SetActionSet(-3, 1);
            manager.SetActionState(-3, 18, true);
            // Calls with the negative index leave nothing behind: the action set reads 0 and the
            // button reads as not pressed.
            Assert.Equal(0, manager.GetCurrentActionSet(-3));
            Assert.False(manager.IsButtonPressed(-3, 18));
        }
    }

    /// <summary>
    /// A camp NPC's first talk in the running game (a new save): the generic talk shows the NPC's
    /// name over its tutorial, which its template names.
    /// </summary>
    [Collection("Boot")]
    public class NPCFirstTalkTests
    {
        /// <summary>
        /// The declaring type is passed explicitly because GetField on a derived type does not
        /// return private fields declared on its base classes, and m_currentMenu and
        /// m_descriptionDlg live on MKHud and NPCMenu.
        /// </summary>
        private static T Field<T>(object i_object, global::System.Type i_type, string i_sName)
        {
            return (T)i_type.GetField(i_sName, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic).GetValue(i_object);
        }

        /// <summary>The open talk's title and its dialog's text, one space between.</summary>
        internal static string TalkShown(Paris.Game.Actor.Player i_player)
        {
            // The talk menu open on the player's HUD. Its title comes from GenericNPCTalkMenu, and
            // its dialog comes from the NPCMenu part, whose lines are joined with no separator.
            object talk = Field<object>(i_player.PersonalHUD, typeof(Paris.Game.HUD.MKHud), "m_currentMenu");
            return Field<MenuTextControl>(talk, typeof(Paris.Game.HUD.SubMenu.GenericNPCTalkMenu), "m_npcTitle").Text + " "
                + string.Join("", Field<List<string>>(Field<DialogControl>(talk, typeof(Paris.Game.HUD.SubMenu.NPCMenu), "m_descriptionDlg").Dlg, typeof(Paris.Engine.DialogSystem.Dialog), "m_sDialog"));
        }

        [Fact]
        public void NPC_TheFirstTalkShowsTheNPCsNameOverItsTutorial()
        {
            var shown = new List<string>();
            global::System.Exception failure = RunningGame.Run(i_game =>
            {
                RunningGame.StepUntil(i_game, () => Paris.Engine.Save.SaveSystemBase.Singleton.Ready);
                Paris.Game.SaveGame save = RunningGame.BindKeyboardSave();
                // Every talk flag is cleared so that each NPC's talk below counts as a first talk.
                for (int i = 0; i < save.NpcTalkedTo.Length; ++i)
                    save.NpcTalkedTo[i] = false;
                MissionData.GoToHQ(false);
                global::System.Func<Paris.Game.Actor.Player> player = () => RunningGame.Current() == MissionData.HQ_SCENE ? RunningGame.SpawnedPlayer() : null;
                // The player is only looked up once the camp is the current scene, and the loop
                // waits until that player stands idle.
                RunningGame.StepUntil(i_game, () => player() != null && RunningGame.State(player()) == "StateIdle");
                foreach (string name in new[] { "Colonel", "Bobby" })
                {
                    GameObject2d npc = Paris.Engine.Scene.Scene2d.Active.GetGameObject2dByName(name);
                    // Puts the player 4 units left of the NPC, keeping the player's own Y and Z.
                    // The wait with a condition that never holds just lets the scene settle before
                    // J is tapped.
                    player().Position = new Vector3(npc.Position.X - 4, player().Position.Y, player().Position.Z);
                    RunningGame.StepUntil(i_game, () => false, 10);
                    RunningGame.Tap(i_game, Keys.J, 10);
                    // Read while the talk is open, before L is tapped and the next NPC is visited.
                    shown.Add(TalkShown(player()));
                    RunningGame.Tap(i_game, Keys.L, 10);
                }
            });

            Assert.Null(failure);
            // Each entry is the title, one space and the tutorial text; the titles checked are
            // "npcColonel" and "npcBobby".
            Assert.Equal(new[] { "npcColonel " + LocID.npcColonelTutorial.GetText(), "npcBobby " + LocID.npcBobbyTutorial.GetText() }, shown);
        }
    }
}
