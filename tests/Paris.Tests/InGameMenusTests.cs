using System;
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
        private const float STEP = 1.0f / 60.0f;
        private const string INTRO_CUTSCENE = "2d\\Level\\Scene2d\\Intro";
        private const string INTRO_LEVEL = "2d\\Level\\Scene2d\\Levels\\jungle\\Intro";
        private const string CAMP = "2d\\Level\\Scene2d\\Levels\\Camp";

        private static readonly FieldInfo ms_currentMenu = typeof(MKHud).GetField("m_currentMenu", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly FieldInfo ms_menu = typeof(HUDSubMenu).GetField("m_menu", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly FieldInfo ms_fsm = typeof(Actor2d).GetField("m_fsm", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly FieldInfo ms_cutsceneLine = typeof(CutsceneMenu).GetField("m_iCurrentLine", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly FieldInfo ms_selectionMenu = typeof(CharacterSelectionMenuHUD).GetField("m_menu", BindingFlags.Instance | BindingFlags.NonPublic);

        private static void StepUntil(RunningGame.SteppedGame i_game, Func<bool> i_condition, int i_iMaxFrames = 3600)
        {
            for (int frame = 0; frame < i_iMaxFrames && !i_condition(); ++frame)
                i_game.Step(STEP);
        }

        /// <summary>The key goes down for one frame and up the next.</summary>
        private static void Tap(RunningGame.SteppedGame i_game, Keys i_key)
        {
            RunningGame.PressedKeys().Add(i_key);
            i_game.Step(STEP);
            RunningGame.PressedKeys().Remove(i_key);
            for (int frame = 0; frame < 4; ++frame)
                i_game.Step(STEP);
        }

        private static bool Drawn(MenuObject i_object)
        {
            return i_object != null && i_object.Visible && (i_object.Parent == null || Drawn(i_object.Parent));
        }

        private static HUDSubMenu OpenMenu(Player i_player)
        {
            return (HUDSubMenu)ms_currentMenu.GetValue(i_player.PersonalHUD);
        }

        private static T Control<T>(HUDSubMenu i_menu, string i_sName) where T : MenuObject
        {
            return (T)((GameMenu)ms_menu.GetValue(i_menu)).GetGameObjectByName(i_sName);
        }

        private static Player SpawnedPlayer()
        {
            if (PlayerSpawner.Singleton == null || Scene2d.Active == null || !Scene2d.Active.Started)
                return null;
            return PlayerSpawner.Singleton.Players.FirstOrDefault(p => p != null && p.PersonalHUD != null);
        }

        /// <summary>
        /// A new character on the keyboard player's first slot, then the intro cutscene, which
        /// Start skips into the intro mission.
        /// </summary>
        private static Player StartIntroMission(RunningGame.SteppedGame i_game)
        {
            StepUntil(i_game, () => SaveSystemBase.Singleton.Ready);
            PlayerInfo keyboardPlayer = PlayerManager.Singleton.Players[0];
            SaveGame save = SaveSystemBase.Singleton.Saves.OfType<SaveGame>().First(s => s.PlayerIndex == keyboardPlayer.PlayerID);
            save.m_playerType = PlayerType.King;
            save.WontSave = false;
            keyboardPlayer.Save = save;
            save.Used = true;

            ContextManager.Singleton.SwitchToContext(INTRO_CUTSCENE, 1, Color.Black, false, false, (BaseController)null);
            StepUntil(i_game, () => RunningGame.Current() == INTRO_CUTSCENE);
            for (int frame = 0; frame < 600 && RunningGame.Current() == INTRO_CUTSCENE; ++frame)
            {
                if (!RunningGame.PressedKeys().Remove(Keys.Enter))
                    RunningGame.PressedKeys().Add(Keys.Enter);
                i_game.Step(STEP);
            }
            RunningGame.PressedKeys().Remove(Keys.Enter);
            StepUntil(i_game, () => RunningGame.Current() == INTRO_LEVEL && SpawnedPlayer() != null);
            // The player parachutes in; the HUD takes menus once it stands.
            StepUntil(i_game, () => ((Paris.System.FSM.FSM)ms_fsm.GetValue(SpawnedPlayer())).CurrentStateName == "StateIdle"
                && SpawnedPlayer().Camera != null && SpawnedPlayer().Camera.Fader.Fadestate == Paris.Engine.Graphics.FadeState.FadedIn);
            return SpawnedPlayer();
        }

        /// <summary>The intro mission's objective is to reach its extraction zone, to the right.</summary>
        private static void WalkToTheExtraction(RunningGame.SteppedGame i_game, Player i_player)
        {
            RunningGame.PressedKeys().Add(Keys.D);
            StepUntil(i_game, () => OpenMenu(i_player) is MissionReport, 1800);
            RunningGame.PressedKeys().Remove(Keys.D);
        }

        [Fact]
        public void PauseMenu_DrawsItsEntriesAndItsAchievementsMarkTheUnlockedOne()
        {
            string[] entries = null;
            bool selectionDrawn = false, achievementsDrawn = false, unlockedMarked = true, othersMarked = true;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartIntroMission(i_game);
                Tap(i_game, Keys.Escape);
                StartMenu pause = (StartMenu)OpenMenu(player);
                SelectionMenuControl selection = Control<SelectionMenuControl>(pause, "StartMenuSelection");
                selectionDrawn = Drawn(selection);
                entries = selection.Items.Where(i => !i.Hidden).Select(i => i.ToString()).ToArray();

                AchievementManager.Singleton.UnlockAchievement((int)AchievementID.Medic, player.PlayerNetID);
                // Voice chat is disabled offline, so Down goes from Resume to Achievements.
                Tap(i_game, Keys.S);
                Tap(i_game, Keys.K);
                SelectionMenuControl achievements = Control<SelectionMenuControl>(pause, "AchievementSelection");
                achievementsDrawn = Drawn(achievements);
                unlockedMarked = ((AchievementSelectionItem)achievements.Items[(int)AchievementID.Medic]).Unlocked;
                othersMarked = achievements.Items.Where((item, i) => i != (int)AchievementID.Medic).Any(item => ((AchievementSelectionItem)item).Unlocked);
                Tap(i_game, Keys.L);
                Tap(i_game, Keys.L);
            });

            Assert.Null(failure);
            Assert.True(selectionDrawn);
            // Leaderboards and Unlock full game stay hidden.
            Assert.Equal(new[] { "MNURESUME", "MNUVOICECHAT", "MNUACHIEVEMENTS", "MNUHELPANDOPTIONS", "MNUKEYBOARDMAPPING", "MNULEAVEGAME", "MNUEXITGAME" }, entries);
            Assert.True(achievementsDrawn);
            Assert.True(unlockedMarked);
            Assert.False(othersMarked);
        }

        [Fact]
        public void StatusMenu_StatusShowsThePlayersNameAndRank()
        {
            bool rankDrawn = false, nameDrawn = false;
            LocID rank = LocID.Count, expectedRank = LocID.Count;
            string name = null, expectedName = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartIntroMission(i_game);
                Tap(i_game, Keys.Enter);
                HUDSubMenu status = OpenMenu(player);
                Assert.IsType<StartSubMenu>(status);
                // Status is the first entry of the status menu.
                Tap(i_game, Keys.K);
                MenuTextControl rankText = Control<MenuTextControl>(status, "StatusRank");
                MenuTextControl nameText = Control<MenuTextControl>(status, "StatusPlayerName");
                rankDrawn = Drawn(rankText);
                nameDrawn = Drawn(nameText);
                rank = rankText.Text;
                name = nameText.OverrideString;
                expectedRank = (LocID)PlayerSettings.RANK_LOC_ID[(int)player.Rank];
                expectedName = player.CurrentSave.PlayerName;
                Tap(i_game, Keys.L);
                Tap(i_game, Keys.L);
            });

            Assert.Null(failure);
            Assert.True(rankDrawn);
            Assert.True(nameDrawn);
            Assert.Equal(expectedRank, rank);
            Assert.Equal(expectedName, name);
        }

        [Fact]
        public void MissionReport_ShowsTheResultsThenTheRadioTalkInCampGoesOnWithConfirm()
        {
            bool reportDrawn = false, rewardDrawn = false, lineDrawn = false;
            string missionName = null, context = null;
            float reward = -1;
            int firstLine = -1, nextLine = -1;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartIntroMission(i_game);
                WalkToTheExtraction(i_game, player);
                MissionReport report = (MissionReport)OpenMenu(player);
                StepUntil(i_game, () => Drawn(Control<MenuObject>(report, "MissionName")), 600);
                reportDrawn = Drawn(Control<MenuObject>(report, "MissionName"));
                rewardDrawn = Drawn(Control<MenuObject>(report, "MRMissionReward"));
                missionName = Control<MenuTextControl>(report, "MissionName").OverrideString;
                reward = Control<FloatTextControl>(report, "MRMissionReward").Value;

                // Done: back to the camp, where the first arrival opens the radio talk.
                for (int i = 0; i < 3 && RunningGame.Current() == INTRO_LEVEL; ++i)
                {
                    Tap(i_game, Keys.K);
                    StepUntil(i_game, () => RunningGame.Current() != INTRO_LEVEL, 120);
                }
                StepUntil(i_game, () => RunningGame.Current() == CAMP && SpawnedPlayer() != null && OpenMenu(SpawnedPlayer()) is CutsceneMenu);
                context = RunningGame.Current();
                CutsceneMenu radio = (CutsceneMenu)OpenMenu(SpawnedPlayer());
                DialogControl dialog = Control<DialogControl>(radio, "TextDialog");
                lineDrawn = Drawn(dialog);
                StepUntil(i_game, () => !dialog.Dlg.IsPlaying, 600);
                firstLine = (int)ms_cutsceneLine.GetValue(radio);
                Tap(i_game, Keys.K);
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
            PlayerType chosenType = PlayerType.Count;
            byte chosenPalette = 0;
            Exception failure = RunningGame.Run(i_game =>
            {
                ContextManager.Singleton.SwitchToContext(typeof(CharacterSelection).AssemblyQualifiedName, 1, Color.Black);
                StepUntil(i_game, () => RunningGame.Current() == typeof(CharacterSelection).AssemblyQualifiedName && Scene2d.Active.Started);
                var hud = (CharacterSelectionMenuHUD)Scene2d.Active.GameCameras[0].HUD;
                GameMenu menu = (GameMenu)ms_selectionMenu.GetValue(hud);
                var slots = (SelectionMenuControl)menu.GetGameObjectByName("CharacterSlotsSelection");
                StepUntil(i_game, () => Drawn(slots) && menu.Focus == slots);
                // A slot no earlier test has used.
                for (int i = 0; i < 3 && !((CharacterSelectionSlot)slots.SelectedItem).NewGame; ++i)
                    Tap(i_game, Keys.S);
                save = (SaveGame)((CharacterSelectionSlot)slots.SelectedItem).Save;

                Tap(i_game, Keys.K);
                var character = (PlayerSelector)menu.GetGameObjectByName("PlayerSelector");
                characterDrawn = Drawn(character);
                Tap(i_game, Keys.D);
                chosenType = character.PlayerType;

                Tap(i_game, Keys.K);
                var colour = (FashionColorSelector)menu.GetGameObjectByName("FashionColorSelector");
                colourDrawn = Drawn(colour);
                Tap(i_game, Keys.D);
                chosenPalette = (byte)colour.CurrentSelection;

                Tap(i_game, Keys.K);
                var name = (TextEditControl)menu.GetGameObjectByName("NameEdit");
                nameDrawn = Drawn(name);
                name.Value = "";
                Tap(i_game, Keys.Z);
                Tap(i_game, Keys.O);
                Tap(i_game, Keys.Enter);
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
            Assert.True(save.RequestSave || save.Loaded);
        }
    }
}
