/*
 * Runs the real game through RunningGame: each test gives Run a lambda that starts a scene, taps
 * keys and copies what the menus show into locals. The assertions come after Run returns, and the
 * exception it returns is checked for null first. Reflection reads private fields to reach the
 * open HUD submenu, its GameMenu, the cutscene's current line and the character selection's menu.
 * Controls are then found by name in that GameMenu. From the steps used here, K confirms, L backs
 * out, S moves down, D moves right and Enter opens the status menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Controller;
using Paris.Engine.Save;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Engine.System.Achievements;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.Game.HUD;
using Paris.Game.HUD.SubMenu;
using Paris.Game.Menu;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Xunit;

namespace Paris.Tests
{
    /// <summary>
    /// The menus opened inside a scene (pause, status, mission report, radio talk, character
    /// selection), in the running game, driven by key presses. A control is drawn when it and every
    /// control it sits in are visible: the menu renders only its visible controls and their visible
    /// children.
    /// </summary>
    [Collection("Boot")]
    public class InGameMenusTests
    {
        /// <summary>
        /// An alias kept so the level check at the end of each test reads alongside CAMP.
        /// </summary>
        private const string INTRO_LEVEL = RunningGame.INTRO_LEVEL;
        private const string CAMP = "2d\\Level\\Scene2d\\Levels\\Camp";

        /// <summary>
        /// If a private field is renamed, GetField yields null and the first GetValue call throws.
        /// </summary>
        private static readonly FieldInfo ms_currentMenu = typeof(MKHud).GetField("m_currentMenu", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly FieldInfo ms_menu = typeof(HUDSubMenu).GetField("m_menu", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly FieldInfo ms_cutsceneLine = typeof(CutsceneMenu).GetField("m_iCurrentLine", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly FieldInfo ms_selectionMenu = typeof(CharacterSelectionMenuHUD).GetField("m_menu", BindingFlags.Instance | BindingFlags.NonPublic);

        private static bool Drawn(MenuObject i_object)
        {
            // Null counts as not drawn; otherwise the control and every parent up to the root must
            // be Visible.
            return i_object != null && i_object.Visible && (i_object.Parent == null || Drawn(i_object.Parent));
        }

        private static HUDSubMenu OpenMenu(Player i_player)
        {
            // Null when no submenu is open; the transceiver test relies on this to see the radio
            // has closed.
            return (HUDSubMenu)ms_currentMenu.GetValue(i_player.PersonalHUD);
        }

        private static T Control<T>(HUDSubMenu i_menu, string i_sName) where T : MenuObject
        {
            // The cast to T throws if the named control is of another type.
            return (T)((GameMenu)ms_menu.GetValue(i_menu)).GetGameObjectByName(i_sName);
        }

        /// <summary>Where the window a control sits in comes in its menu's drawing: later windows draw over earlier ones.</summary>
        private static int DrawOrder(HUDSubMenu i_menu, MenuObject i_object)
        {
            // Climbs to the top-level window, because ObjectList holds the windows and their index
            // gives the drawing order.
            while (i_object.Parent != null)
                i_object = i_object.Parent;
            return ((GameMenu)ms_menu.GetValue(i_menu)).ObjectList.IndexOf(i_object);
        }

        /// <summary>The intro mission's objective is to reach its extraction zone, to the right.</summary>
        private static void WalkToTheExtraction(RunningGame.SteppedGame i_game, Player i_player)
        {
            // D is held, not tapped, for up to 1800 steps until the mission report opens, then
            // released so later taps do not also walk.
            RunningGame.PressedKeys().Add(Keys.D);
            RunningGame.StepUntil(i_game, () => OpenMenu(i_player) is MissionReport, 1800);
            RunningGame.PressedKeys().Remove(Keys.D);
        }

        [Fact]
        public void PauseMenu_DrawsItsEntriesAndItsAchievementsMarkTheUnlockedOne()
        {
            string[] entries = null;
            // These are written inside the lambda and asserted after Run returns, so a failing
            // step shows up both in the returned exception and in a false flag.
            bool selectionDrawn = false, achievementsDrawn = false, unlockedMarked = false;
            var marksUnlike = new List<int>();
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = RunningGame.StartIntroMission(i_game);
                RunningGame.Tap(i_game, Keys.Escape);
                StartMenu pause = (StartMenu)OpenMenu(player);
                SelectionMenuControl selection = Control<SelectionMenuControl>(pause, "StartMenuSelection");
                selectionDrawn = Drawn(selection);
                // Items marked Hidden are left out; each visible item's ToString is its loc id, as
                // the expected array shows.
                entries = selection.Items.Where(i => !i.Hidden).Select(i => i.ToString()).ToArray();

                // The save keeps what earlier play unlocked: one still locked is unlocked now.
                LockState[] before = (LockState[])player.CurrentSave.AchievementLockState.Clone();
                // Cloning keeps a snapshot from before the unlock, so the other items can be
                // compared with their earlier state.
                int unlocked = Array.IndexOf(before, LockState.Locked);
                AchievementManager.Singleton.UnlockAchievement(unlocked, player.PlayerNetID);
                // Voice chat is disabled offline, so Down goes from Resume to Achievements.
                RunningGame.Tap(i_game, Keys.S);
                // K on Achievements opens the achievement list.
                RunningGame.Tap(i_game, Keys.K);
                SelectionMenuControl achievements = Control<SelectionMenuControl>(pause, "AchievementSelection");
                achievementsDrawn = Drawn(achievements);
                unlockedMarked = ((AchievementSelectionItem)achievements.Items[unlocked]).Unlocked;
                // Every item except the new one must show unlocked exactly when its snapshot entry
                // was not Locked; mismatched indices are collected so the assertion can name them.
                for (int i = 0; i < achievements.Items.Count; ++i)
                    if (i != unlocked && ((AchievementSelectionItem)achievements.Items[i]).Unlocked != (before[i] != LockState.Locked))
                        marksUnlike.Add(i);
                // The two L taps back out of the achievement list and then the pause menu.
                RunningGame.Tap(i_game, Keys.L);
                RunningGame.Tap(i_game, Keys.L);
            });

            Assert.Null(failure);
            Assert.True(selectionDrawn);
            // Leaderboards and Unlock full game stay hidden.
            Assert.Equal(new[] { "MNURESUME", "MNUVOICECHAT", "MNUACHIEVEMENTS", "MNUHELPANDOPTIONS", "MNUKEYBOARDMAPPING", "MNULEAVEGAME", "MNUEXITGAME" }, entries);
            Assert.True(achievementsDrawn);
            Assert.True(unlockedMarked);
            // The others are marked as the save has them.
            Assert.Empty(marksUnlike);
        }

        [Fact]
        public void StatusMenu_StatusShowsThePlayersNameAndRank()
        {
            bool rankDrawn = false, nameDrawn = false;
            // LocID.Count serves as a sentinel that matches no real id, so a value left unset
            // fails the equality checks.
            LocID rank = LocID.Count, expectedRank = LocID.Count;
            string name = null, expectedName = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = RunningGame.StartIntroMission(i_game);
                RunningGame.Tap(i_game, Keys.Enter);
                HUDSubMenu status = OpenMenu(player);
                Assert.IsType<StartSubMenu>(status);
                // Status is the first entry of the status menu.
                RunningGame.Tap(i_game, Keys.K);
                MenuTextControl rankText = Control<MenuTextControl>(status, "StatusRank");
                MenuTextControl nameText = Control<MenuTextControl>(status, "StatusPlayerName");
                rankDrawn = Drawn(rankText);
                nameDrawn = Drawn(nameText);
                rank = rankText.Text;
                name = nameText.OverrideString;
                // The player's rank indexes RANK_LOC_ID to give the loc id the rank text should
                // hold.
                expectedRank = (LocID)PlayerSettings.RANK_LOC_ID[(int)player.Rank];
                expectedName = player.CurrentSave.PlayerName;
                RunningGame.Tap(i_game, Keys.L);
                RunningGame.Tap(i_game, Keys.L);
            });

            Assert.Null(failure);
            Assert.True(rankDrawn);
            Assert.True(nameDrawn);
            Assert.Equal(expectedRank, rank);
            Assert.Equal(expectedName, name);
        }

        [Fact]
        public void Transceiver_AbandonWarningDrawsOverTheRadioAndNoGoesBackToTheCalls()
        {
            bool questionDrawn = false, warningDrawn = false, backToQuestion = false, backToCalls = false, closed = false;
            int radioOrder = -1, warningOrder = -1;
            string level = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = RunningGame.StartIntroMission(i_game);
                // F takes the transceiver in hand and the fire key calls on it: the operator first.
                RunningGame.Tap(i_game, Keys.F);
                RunningGame.Tap(i_game, Keys.J);
                HUDSubMenu radio = OpenMenu(player);
                MenuObject question = Control<MenuObject>(radio, "ConfirmSelection");
                MenuObject warning = Control<MenuObject>(radio, "QuitWarningsSelection");
                // K picks the operator; then the test waits up to 600 steps for the confirmation
                // question to be drawn.
                RunningGame.Tap(i_game, Keys.K);
                RunningGame.StepUntil(i_game, () => Drawn(question), 600);
                questionDrawn = Drawn(question);
                // Yes: the abandon warning, over the radio's see-through window.
                RunningGame.Tap(i_game, Keys.K);
                // The warning must be drawn and the question hidden at the same moment.
                warningDrawn = Drawn(warning) && !Drawn(question);
                // The warning must come later in ObjectList than TransceiverWindow, so it draws
                // over the radio.
                radioOrder = DrawOrder(radio, Control<MenuObject>(radio, "TransceiverWindow"));
                warningOrder = DrawOrder(radio, warning);
                // No goes back to the operator's question, and No there to the calls.
                RunningGame.Tap(i_game, Keys.D);
                RunningGame.Tap(i_game, Keys.K);
                backToQuestion = Drawn(question) && !Drawn(warning);
                RunningGame.Tap(i_game, Keys.D);
                RunningGame.Tap(i_game, Keys.K);
                // The calls list is shown when the question is hidden and the radio's arrows are
                // drawn.
                backToCalls = !Drawn(question) && Drawn(Control<MenuObject>(radio, "TransceiverMenuArrows"));
                RunningGame.Tap(i_game, Keys.L);
                closed = OpenMenu(player) == null;
                // The level is still the intro, so answering No twice never abandoned the mission.
                level = RunningGame.Current();
            });

            Assert.Null(failure);
            Assert.True(questionDrawn);
            Assert.True(warningDrawn);
            Assert.True(warningOrder > radioOrder);
            Assert.True(backToQuestion);
            Assert.True(backToCalls);
            Assert.True(closed);
            Assert.Equal(INTRO_LEVEL, level);
        }

        [Fact]
        public void MissionReport_ShowsTheResultsThenTheRadioTalkInCampGoesOnWithConfirm()
        {
            bool reportDrawn = false, rewardDrawn = false, lineDrawn = false;
            string missionName = null, context = null;
            // Sentinels of -1, which no checked value can equal.
            float reward = -1;
            int firstLine = -1, nextLine = -1;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = RunningGame.StartIntroMission(i_game);
                WalkToTheExtraction(i_game, player);
                MissionReport report = (MissionReport)OpenMenu(player);
                // The report's mission name may take up to 600 steps to appear.
                RunningGame.StepUntil(i_game, () => Drawn(Control<MenuObject>(report, "MissionName")), 600);
                reportDrawn = Drawn(Control<MenuObject>(report, "MissionName"));
                rewardDrawn = Drawn(Control<MenuObject>(report, "MRMissionReward"));
                missionName = Control<MenuTextControl>(report, "MissionName").OverrideString;
                reward = Control<FloatTextControl>(report, "MRMissionReward").Value;

                // Done: back to the camp, where the first arrival opens the radio talk.
                for (int i = 0; i < 3 && RunningGame.Current() == INTRO_LEVEL; ++i)
                {
                    // Each of the up to three K taps gets up to 120 steps to leave the intro
                    // level.
                    RunningGame.Tap(i_game, Keys.K);
                    RunningGame.StepUntil(i_game, () => RunningGame.Current() != INTRO_LEVEL, 120);
                }
                // The camp load, the spawned player and the open CutsceneMenu are all waited for,
                // since they arrive on different steps.
                RunningGame.StepUntil(i_game, () => RunningGame.Current() == CAMP && RunningGame.SpawnedPlayer() != null && OpenMenu(RunningGame.SpawnedPlayer()) is CutsceneMenu);
                context = RunningGame.Current();
                CutsceneMenu radio = (CutsceneMenu)OpenMenu(RunningGame.SpawnedPlayer());
                DialogControl dialog = Control<DialogControl>(radio, "TextDialog");
                lineDrawn = Drawn(dialog);
                // The test waits up to 600 steps for the first line to finish playing; the K tap
                // must then move the line index from 0 to 1.
                RunningGame.StepUntil(i_game, () => !dialog.Dlg.IsPlaying, 600);
                firstLine = (int)ms_cutsceneLine.GetValue(radio);
                RunningGame.Tap(i_game, Keys.K);
                nextLine = (int)ms_cutsceneLine.GetValue(radio);
            });

            Assert.Null(failure);
            Assert.True(reportDrawn);
            Assert.True(rewardDrawn);
            Assert.Equal(MissionData.INTRO_LEVEL.TitleString, missionName);
            Assert.True(reward > 0);
            Assert.Equal(CAMP, context);
            Assert.True(lineDrawn);
            Assert.Equal(0, firstLine);
            Assert.Equal(1, nextLine);
        }

        [Fact]
        public void CharacterSelection_NewSlotShowsCharacterColourAndNameAndTheSaveKeepsThem()
        {
            bool characterDrawn = false, colourDrawn = false, nameDrawn = false;
            SaveGame save = null;
            // PlayerType.Count and palette 0 are the starting values; the assertions require the
            // menu to have changed them.
            PlayerType chosenType = PlayerType.Count;
            byte chosenPalette = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                // The context is switched by the CharacterSelection type's assembly-qualified
                // name, which is also what Current() reports once it is active.
                ContextManager.Singleton.SwitchToContext(typeof(CharacterSelection).AssemblyQualifiedName, 1, Color.Black);
                RunningGame.StepUntil(i_game, () => RunningGame.Current() == typeof(CharacterSelection).AssemblyQualifiedName && Scene2d.Active.Started);
                var hud = (CharacterSelectionMenuHUD)Scene2d.Active.GameCameras[0].HUD;
                GameMenu menu = (GameMenu)ms_selectionMenu.GetValue(hud);
                var slots = (SelectionMenuControl)menu.GetGameObjectByName("CharacterSlotsSelection");
                // The test waits until the slot list is drawn and holds focus, so the following
                // taps reach it.
                RunningGame.StepUntil(i_game, () => Drawn(slots) && menu.Focus == slots);
                // A slot no earlier test has used.
                for (int i = 0; i < 3 && !((CharacterSelectionSlot)slots.SelectedItem).NewGame; ++i)
                    RunningGame.Tap(i_game, Keys.S);
                // The chosen slot's save is kept so the values written into it can be checked
                // after Run.
                save = (SaveGame)((CharacterSelectionSlot)slots.SelectedItem).Save;

                RunningGame.Tap(i_game, Keys.K);
                var character = (PlayerSelector)menu.GetGameObjectByName("PlayerSelector");
                characterDrawn = Drawn(character);
                // D moves off the default character; the assertions require the result not to be
                // King and to be stored in the save.
                RunningGame.Tap(i_game, Keys.D);
                chosenType = character.PlayerType;

                RunningGame.Tap(i_game, Keys.K);
                var colour = (FashionColorSelector)menu.GetGameObjectByName("FashionColorSelector");
                colourDrawn = Drawn(colour);
                RunningGame.Tap(i_game, Keys.D);
                // One D tap from the starting colour must give palette 1, which the save must then
                // hold.
                chosenPalette = (byte)colour.CurrentSelection;

                RunningGame.Tap(i_game, Keys.K);
                var name = (TextEditControl)menu.GetGameObjectByName("NameEdit");
                nameDrawn = Drawn(name);
                // The field is cleared so the typed Z and O give exactly "zo"; Enter then confirms
                // the name.
                name.Value = "";
                RunningGame.Tap(i_game, Keys.Z);
                RunningGame.Tap(i_game, Keys.O);
                RunningGame.Tap(i_game, Keys.Enter);
            });

            Assert.Null(failure);
            Assert.True(characterDrawn);
            Assert.True(colourDrawn);
            Assert.True(nameDrawn);
            Assert.NotEqual(PlayerType.King, chosenType);
            Assert.Equal(chosenType, save.m_playerType);
            Assert.Equal(1, chosenPalette);
            Assert.Equal(chosenPalette, save.m_playerPalette);
            Assert.Equal("zo", save.PlayerName);
            // Either flag shows the new slot's data was saved or loaded.
            Assert.True(save.RequestSave || save.Loaded);
        }

        [Fact]
        public void StatusMenu_HPShowsThePlayersHPAndMaxHP()
        {
            bool hpDrawn = false;
            string hp = null, expected = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = RunningGame.StartIntroMission(i_game);
                RunningGame.Tap(i_game, Keys.Enter);
                HUDSubMenu status = OpenMenu(player);
                RunningGame.Tap(i_game, Keys.K);
                MenuTextControl hpText = Control<MenuTextControl>(status, "StatusHP");
                hpDrawn = Drawn(hpText);
                hp = hpText.OverrideString;
                // The string table holds each LocID's name with a placeholder per value formatted into it.
                expected = "mnuHPFormat" + player.HP + player.MaxHP;
                RunningGame.Tap(i_game, Keys.L);
                RunningGame.Tap(i_game, Keys.L);
            });

            Assert.Null(failure);
            Assert.True(hpDrawn);
            Assert.Equal(expected, hp);
        }
    }
}
