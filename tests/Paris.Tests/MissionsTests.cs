/*
 * Booted-game tests of MissionData's missions. Helpers bring the keyboard player into the camp,
 * set the mission rank and index, and send StartingMission. They then wait until the mission scene
 * is ready and the player is idle. Each play action drives the player only through
 * RunningGame.PressedKeys. ReportAndBackToCamp alternates the confirm key until the report closes
 * into the camp, and the report's reward controls are read afterwards by reflection. Other tests
 * load every mission scene directly and check what its objectives look up, let a mission's time
 * run out, abandon one from the transceiver, open the hunting grounds, and check NPC names in the
 * scene JSON files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Scene;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.Game.Mission;
using Paris.Game.Mission.MissionTypes;
using Microsoft.Xna.Framework.Input;
using Paris.Engine.Controller;
using Paris.Menu;
using Paris.Engine.Messaging;
using Paris.Engine.Save;
using Paris.Engine.System;
using Paris.Game;
using Paris.Engine.Scene.HUD;
using Paris.Game.HUD;
using Paris.Game.HUD.SubMenu;
using Paris.System.FSM;
using Xunit;
using static Paris.Tests.RunningGame;

namespace Paris.Tests
{
    /// <summary>
    /// The missions of MissionData in the running game: their scenes, and each mission type played
    /// from the camp to its report and back.
    /// </summary>
    [Collection("Boot")]
    public class MissionsTests
    {
        /// <summary>
        /// Looks only at fields declared on the object's runtime type (and protected or internal
        /// ones it inherits); private fields of a base class are not found this way.
        /// </summary>
        internal static T Field<T>(object i_object, string i_sName)
        {
            return (T)i_object.GetType().GetField(i_sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(i_object);
        }

        /// <summary>Pumps frames until the condition holds (at most the given game time).</summary>
        private static void StepUntil(RunningGame.SteppedGame i_game, Func<bool> i_condition, float i_fSeconds = 60.0f)
        {
            // The limit is counted as 60 frames per second: 60 s allows at most 3600 steps. When
            // the condition already holds, no step is taken; when it never holds, the loop just
            // lets that time pass.
            for (int frame = 0; frame < i_fSeconds * 60 && !i_condition(); ++frame)
                i_game.Step(STEP);
        }

        private static Player SpawnedPlayer()
        {
            // The first non-null player of the spawner, or null while the scene has no spawner.
            return PlayerSpawner.Singleton == null ? null : PlayerSpawner.Singleton.Players.FirstOrDefault(p => p != null);
        }

        /// <summary>
        /// The keyboard player's character (bound and written as the character selection does),
        /// in the camp.
        /// </summary>
        private static void ToCamp(RunningGame.SteppedGame i_game)
        {
            StepUntil(i_game, () => SaveSystemBase.Singleton.Ready);
            // A save is bound only when the keyboard player has none yet, so the character carries
            // over across tests.
            if (PlayerManager.Singleton.Players[0].Save == null)
                RunningGame.BindKeyboardSave().RequestSave = true;
            MissionData.OnIntro = false;
            // Already in the camp, nothing is reloaded. Otherwise the mission is cleared first so
            // that GoToHQ brings the player into the camp.
            if (RunningGame.Current() != MissionData.HQ_SCENE)
            {
                GameInfo.Singleton.CurrentMission = GameInfo.INVALID_MISSION;
                MissionData.GoToHQ(false);
                StepUntil(i_game, () => RunningGame.Current() == MissionData.HQ_SCENE && Scene2d.Active != null && Scene2d.Active.Ready);
            }
        }

        /// <summary>
        /// From the camp, the mission as the Colonel's menu sets it, then started as the player's
        /// ready-up starts it; back when the player stands in it.
        /// </summary>
        internal static Player StartMission(RunningGame.SteppedGame i_game, int i_iRank, int i_iMission)
        {
            ToCamp(i_game);
            // The rank is set before the mission index; MissionData.CurrentMission then reflects
            // the pair.
            GameInfo.Singleton.CurrentMissionRank = i_iRank;
            GameInfo.Singleton.CurrentMission = i_iMission;
            MissionInfo mission = MissionData.CurrentMission;
            // The scene path as RunningGame.Current reports it: the mission's scene name under
            // 2d\Level\Scene2d\.
            string scene = "2d\\Level\\Scene2d\\" + Field<string>(mission, "m_sSceneName");
            MessageSystem.Singleton.SendMessage(SpawnedPlayer(), (int)MessageType.StartingMission, null, true, true);
            StepUntil(i_game, () => RunningGame.Current() == scene && Scene2d.Active != null && Scene2d.Active.Ready
                                    && SpawnedPlayer() != null && State(SpawnedPlayer()) == "StateIdle");
            // Null when the mission scene was not reached within StepUntil's default 60 s.
            return RunningGame.Current() == scene ? SpawnedPlayer() : null;
        }

        /// <summary>Holds the key down until the condition holds (at most the given game time).</summary>
        private static void HoldUntil(RunningGame.SteppedGame i_game, Keys i_key, Func<bool> i_condition, float i_fSeconds = 60.0f)
        {
            // The key stays down for the whole wait and is released even when the wait ran out.
            RunningGame.PressedKeys().Add(i_key);
            StepUntil(i_game, i_condition, i_fSeconds);
            RunningGame.PressedKeys().Remove(i_key);
        }

        /// <summary>Taps the key: down one frame, up the next.</summary>

        /// <summary>
        /// Walks right shooting (the fire key down and up in turn, a reload now and then), and
        /// stops to pick up (down) what lies at its feet, until the condition holds (at most the
        /// given game time).
        /// </summary>
        private static void FightRightUntil(RunningGame.SteppedGame i_game, Player i_player, Func<bool> i_condition, float i_fSeconds = 90.0f)
        {
            // PressedKeys is a list, and the code checks that D is not already in it before adding
            // it, so a single Remove releases it.
            List<Keys> keys = RunningGame.PressedKeys();
            for (int frame = 0; frame < i_fSeconds * 60 && !i_condition(); ++frame)
            {
                // S (pick up) is released every frame and pressed again only where the pickup
                // branch asks for it, so each pickup is a fresh press.
                keys.Remove(Keys.S);
                // With a pickup in reach, walking and firing stop. S is pressed only once the
                // player stands idle, so the pickup starts from standing.
                if (Field<Pickup>(i_player, "m_availablePickup") != null && State(i_player) != "StatePickup")
                {
                    keys.Remove(Keys.D);
                    keys.Remove(Keys.J);
                    if (State(i_player) == "StateIdle")
                        keys.Add(Keys.S);
                }
                else if (State(i_player) != "StatePickup")
                {
                    if (!keys.Contains(Keys.D)) keys.Add(Keys.D);
                    // J is down on frames 0–3 and up on frames 4–7 of every eight. Space is down
                    // from frame 200 to 203 of every 240, about once every four seconds.
                    if (frame % 8 == 0) keys.Add(Keys.J);
                    if (frame % 8 == 4) keys.Remove(Keys.J);
                    if (frame % 240 == 200) keys.Add(Keys.Space);
                    if (frame % 240 == 204) keys.Remove(Keys.Space);
                }
                i_game.Step(STEP);
            }
            // Every key this loop can press is released, so later steps start with none held.
            keys.Remove(Keys.S);
            keys.Remove(Keys.D);
            keys.Remove(Keys.J);
            keys.Remove(Keys.Space);
        }

        /// <summary>
        /// From the completed objective through the victory, the banner and the mission report (its
        /// window on the player's own HUD) to the camp, confirmed with the confirm key. Returns the
        /// report as it was shown.
        /// </summary>
        internal static MissionReport ReportAndBackToCamp(RunningGame.SteppedGame i_game, Player i_player)
        {
            MissionReport report = null;
            // Waits until the player's HUD shows a MissionReport as its current menu.
            StepUntil(i_game, () => (report = Field<HUDSubMenu>(i_player.PersonalHUD, "m_currentMenu") as MissionReport) != null, 60.0f);
            // K goes down one frame and up the next, so each pair of frames is a new confirm
            // press. This runs for at most 600 frames and stops once the camp is current.
            for (int frame = 0; frame < 600 && report != null && RunningGame.Current() != MissionData.HQ_SCENE; ++frame)
            {
                if (!RunningGame.PressedKeys().Remove(Keys.K))
                    RunningGame.PressedKeys().Add(Keys.K);
                i_game.Step(STEP);
            }
            RunningGame.PressedKeys().Remove(Keys.K);
            StepUntil(i_game, () => RunningGame.Current() == MissionData.HQ_SCENE);
            // The report object is kept after it closes, so its reward values can still be read.
            return report;
        }

        private static float ReportValue(MissionReport i_report, string i_sControl)
        {
            // The number a FloatTextControl field of the report showed, such as m_missionReward.
            return Field<FloatTextControl>(i_report, i_sControl).Value;
        }

        /// <summary>
        /// Results read inside RunningGame.Run, so they can be asserted after the run has returned.
        /// </summary>
        private class Played
        {
            public bool Completed;
            public MissionReport Report;
            public string Camp;
            public float Money;
            public float Reward(string i_sControl) { return ReportValue(Report, i_sControl); }
        }

        /// <summary>
        /// The mission started from the camp, played by the given action, then its report
        /// confirmed back to the camp.
        /// </summary>
        private static Played Play(int i_iRank, int i_iMission, Action<RunningGame.SteppedGame, Player, MissionInfo> i_play)
        {
            var played = new Played();
            // A failure inside the run comes back as an exception instead of being thrown, and is
            // asserted as null before anything else.
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartMission(i_game, i_iRank, i_iMission);
                MissionInfo mission = MissionData.CurrentMission;
                i_play(i_game, player, mission);
                played.Completed = mission.MainMission.Completed;
                played.Report = ReportAndBackToCamp(i_game, player);
                played.Camp = RunningGame.Current();
                // Read after the return to camp, so it includes whatever the report paid out.
                played.Money = player.Invntry.Money;
            });
            Assert.Null(failure);
            Assert.True(played.Completed);
            Assert.NotNull(played.Report);
            Assert.Equal(MissionData.HQ_SCENE, played.Camp);
            return played;
        }

        /// <summary>What in the active scene the objective looks up, or why it can't be met there.</summary>
        private static string Unmet(MissionType i_objective)
        {
            Scene2d scene = Scene2d.Active;
            switch (i_objective)
            {
                case MissionRescue rescue:
                    // At least as many hostages in the scene as the mission must free.
                    return scene.GetGameObjectsOfType<Hostage>().Count() >= Field<int>(rescue, "m_iHostagesToFree") ? null : "hostages";
                case MissionGathering gathering:
                    // Counts only the breakables whose drop is the gathered item type.
                    return scene.GetGameObjectsOfType<BreakableObject>().Count(b => b.GetItemDrop() == Field<ItemType>(gathering, "m_itemType"))
                        >= Field<int>(gathering, "m_iItemCount") ? null : "items";
                case MissionAssassination kill:
                    // IsAssignableFrom also counts enemies of subclasses of the target type.
                    return scene.GetGameObjectsOfType<Enemy>().Count(e => kill.EnemyType.IsAssignableFrom(e.GetType()))
                        >= Field<int>(kill, "m_iKillsNeeded") ? null : kill.EnemyType.Name;
                case MissionCapture capture:
                    // Unlike assassination, only enemies of exactly the capture type count.
                    return scene.GetGameObjectsOfType<Enemy>().Count(e => e.GetType() == capture.EnemyType)
                        >= Field<int>(capture, "m_iCountNeeded") ? null : capture.EnemyType.Name;
                case MissionRendezVous rendezVous:
                    // The rendezvous is met when the object placed under the mission's Guid is an
                    // NPC.
                    GameObjectLayer.GameObjectData npc = scene.GetGameObjectDataByID(Field<Guid>(rendezVous, "m_npcGuid"));
                    return npc != null && npc.m_gameObject is NPC ? null : "rendezvous NPC";
                case MissionExtermination extermination:
                    var zone = scene.GetGameObject2dByName(Field<string>(extermination, "m_sExterminationZone")) as ExterminationZone;
                    if (zone == null)
                        return "extermination zone";
                    Rectangle area = zone.Zone;
                    // The zone rectangle is relative to the zone's position. For example, Zone
                    // (0,0,100,50) at position (300,20) covers x 300–399 and y 20–69, and one
                    // enemy standing in it is enough.
                    area.Offset((int)zone.Position.X, (int)zone.Position.Y);
                    return scene.GetGameObjectsOfType<Enemy>().Any(e => area.Contains((int)e.Position.X, (int)e.Position.Y)) ? null : "enemies in the zone";
                case MissionSabotage sabotage:
                    // Both the object's exact class and its BreakableType must match the target.
                    return scene.GetGameObjectsOfType<BreakableObject>().Count(b => b.GetType() == Field<Type>(sabotage, "m_objectType") && b.BreakableType == sabotage.TargetType)
                        >= Field<int>(sabotage, "m_iKillsNeeded") ? null : sabotage.TargetType.ToString();
                case MissionInfiltrate infiltrate:
                    // The infiltrate zone must be an object of the named kind ExtractionZone.
                    return scene.GetGameObject2dByName(Field<string>(infiltrate, "m_sInfiltrateZone")) is ExtractionZone ? null : "infiltrate zone";
            }
            return null;
        }

        [Fact]
        public void Missions_EverySceneOfMissionDataLoadsWithWhatItsObjectivesLookUp()
        {
            var unmet = new List<string>();
            var scenes = new List<string>();
            Exception failure = RunningGame.Run(i_game =>
            {
                // From the camp, whose objects share no Id with a mission's.
                ToCamp(i_game);
                var missions = MissionData.MISSION_INFO.Where(rank => rank != null).SelectMany(rank => rank).ToList();
                // Missions come first in paths and the jungle levels follow, so i < missions.Count
                // marks a mission scene.
                missions.Add(MissionData.INTRO_LEVEL);
                var paths = missions.Select(m => "2d\\Level\\Scene2d\\" + Field<string>(m, "m_sSceneName")).ToList();
                paths.AddRange(MissionData.JUNGLE_LEVELS);
                // The engine's static list of open scenes; a snapshot of it before each load tells
                // which scenes that load added.
                var open = (List<Scene2d>)typeof(Scene2d).GetField("ms_opennedScenes", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                for (int i = 0; i < paths.Count; ++i)
                {
                    var before = open.ToList();
                    try
                    {
                        Scene2d scene = ContextManager.Singleton.LoadContent<Scene2d>(paths[i]);
                        Assert.Same(scene, Scene2d.Active);
                        scenes.Add(paths[i]);
                        // && binds tighter than ||, so a missing playfield or spawner fails any
                        // scene, while a missing ExtractionZone fails only a mission scene.
                        if (scene.Playfield == null || scene.GetGameObject2dByName("PlayerSpawner") == null || scene.GetGameObject2dByName("ExtractionZone") == null && i < missions.Count)
                            unmet.Add(paths[i] + ": playfield, spawner or extraction");
                        if (i < missions.Count)
                        {
                            MissionInfo mission = missions[i];
                            // The main, secret and secondary objectives, with absent ones (null)
                            // skipped.
                            var objectives = new List<MissionType> { mission.MainMission, mission.SecretMission };
                            objectives.AddRange(mission.SecondaryMissions ?? new MissionType[0]);
                            foreach (MissionType objective in objectives.Where(o => o != null))
                            {
                                string missing = Unmet(objective);
                                if (missing != null)
                                    unmet.Add(paths[i] + ": " + missing);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A scene that throws is recorded and the loop goes on with the next path.
                        unmet.Add(paths[i] + ": " + e.Message);
                    }
                    finally
                    {
                        // Out of the open scenes and the registry again: the game goes on in its own scene.
                        foreach (Scene2d loaded in open.Except(before).ToList())
                        {
                            // Each object of the scene is unregistered before the scene leaves the
                            // open list.
                            foreach (GameObjectLayer.GameObjectData data in loaded.GameObject2dList.Where(d => d.m_gameObject != null))
                                data.m_gameObject.Unregister();
                            open.Remove(loaded);
                        }
                    }
                }
            });

            Assert.Null(failure);
            // Every mission, the intro, and the hunting grounds in its five states.
            Assert.True(unmet.Count == 0, string.Join("\n", unmet));
            // One scene per mission, plus the intro, plus the five jungle levels.
            Assert.Equal(MissionData.GetMissionCount() + 1 + 5, scenes.Count);
        }

        [Fact]
        public void Missions_InfiltrateEndsWhenThePlayerReachesTheZone()
        {
            // Lieutenant 5, Powerhouse Alpha: reach the extraction zone.
            Played played = Play(4, 5, (i_game, i_player, i_mission) =>
                HoldUntil(i_game, Keys.D, () => i_mission.MainMission.Completed, 90.0f));
            // The report's mission reward for this mission.
            Assert.Equal(2600.0f, played.Reward("m_missionReward"));
        }

        [Fact]
        public void Missions_RendezVousEndsWhenThePlayerIsDoneTalkingToTheNPC()
        {
            // Recruit 6, The Biologist: talk to the NPC with the mission's Id, through to the end.
            Played played = Play(0, 6, (i_game, i_player, i_mission) =>
            {
                // Walks right until an NPC is in range, then J opens the talk.
                HoldUntil(i_game, Keys.D, () => Field<object>(i_player, "m_npcInRange") != null);
                Tap(i_game, Keys.J, 1);
                // K is tapped roughly every ten frames to advance the talk. The counter moves by
                // 10 per pass, so there are at most 60 passes whatever the waits take.
                for (int frame = 0; frame < 600 && !i_mission.MainMission.Completed; frame += 10)
                {
                    Tap(i_game, Keys.K, 1);
                    // With the limit given as 8 * STEP, StepUntil runs 8 * STEP * 60 frames.
                    StepUntil(i_game, () => false, 8 * STEP);
                }
            });
            Assert.Equal(500.0f, played.Reward("m_missionReward"));
        }

        [Fact]
        public void Missions_GatheringEndsWithTheItemsPickedUpAndPaysForTheSideObjectives()
        {
            bool sideCompleted = false;
            float moneyBefore = 0;
            // Recruit 3, Raw Materials: 10 lead from the crates; 4 wood and 2 glass on the side.
            Played played = Play(0, 3, (i_game, i_player, i_mission) =>
            {
                // Taken once the mission has started, so only this mission's payout is compared.
                moneyBefore = i_player.Invntry.Money;
                FightRightUntil(i_game, i_player, () => i_mission.MainMission.Completed);
                sideCompleted = i_mission.SecondaryMissions.All(m => m.Completed);
            });
            Assert.True(sideCompleted);
            Assert.Equal(650.0f, played.Reward("m_missionReward"));
            // Two side objectives at 150 each.
            Assert.Equal(150.0f + 150.0f, played.Reward("m_submissionsReward"));
            // The report's total lands in the inventory on the way back to camp.
            Assert.Equal(moneyBefore + played.Reward("m_totalReward"), played.Money);
        }

        [Fact]
        public void Missions_RescueEndsWhenTheHostageIsShotFree()
        {
            // Recruit 2, Torture Cabin: free the hostage; the secret gold coin on the way.
            Played played = Play(0, 2, (i_game, i_player, i_mission) =>
                FightRightUntil(i_game, i_player, () => i_mission.MainMission.Completed));
            Assert.Equal(500.0f, played.Reward("m_missionReward"));
        }

        [Fact]
        public void Missions_AssassinationEndsWhenEveryTargetIsDead()
        {
            // Recruit 5, Snipers Spotted: kill the 8 snipers.
            Played played = Play(0, 5, (i_game, i_player, i_mission) =>
                FightRightUntil(i_game, i_player, () => i_mission.MainMission.Completed, 180.0f));
            Assert.Equal(800.0f, played.Reward("m_missionReward"));
        }

        [Fact]
        public void Missions_ExterminationEndsWhenTheZoneIsCleared()
        {
            // Recruit 8, Spelunker: clear the Underground Passage.
            Played played = Play(0, 8, (i_game, i_player, i_mission) =>
                FightRightUntil(i_game, i_player, () => i_mission.MainMission.Completed, 180.0f));
            Assert.Equal(800.0f, played.Reward("m_missionReward"));
        }

        [Fact]
        public void Missions_SabotageEndsWhenTheTargetIsBroken()
        {
            // Major 2, The Stone Gate: break the stone gate.
            Played played = Play(6, 2, (i_game, i_player, i_mission) =>
                FightRightUntil(i_game, i_player, () => i_mission.MainMission.Completed, 180.0f));
            Assert.Equal(3400.0f, played.Reward("m_missionReward"));
        }

        [Fact]
        public void Missions_CaptureEndsWhenTheTargetIsStunned()
        {
            // Private 7, Under Siege: the hostile cook, stunned as a shock grenade stuns what it hits.
            Played played = Play(1, 7, (i_game, i_player, i_mission) =>
            {
                Type target = ((MissionCapture)i_mission.MainMission).EnemyType;
                // Stuns the first enemy of exactly the target type for 5 s directly. The mission
                // then has at most one second to register the capture.
                Scene2d.Active.GetGameObjectsOfType<Enemy>().First(e => e.GetType() == target).Stun(5.0f);
                StepUntil(i_game, () => i_mission.MainMission.Completed, 1.0f);
            });
            Assert.Equal(600.0f, played.Reward("m_missionReward"));
        }

        /// <summary>
        /// Looked up on GameHUD, the type that declares the private field, so it also reads the
        /// field on a derived HUD such as MainHUD.
        /// </summary>
        internal static readonly FieldInfo ms_hudFsm = typeof(GameHUD).GetField("m_fsm", BindingFlags.Instance | BindingFlags.NonPublic);

        [Fact]
        public void Missions_TimeRunningOutFailsTheMissionAndSendsThePlayerToCamp()
        {
            var hudStates = new List<string>();
            bool timeUp = false, completed = true;
            string camp = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                // Lieutenant 5, Powerhouse Alpha: 300 s to reach the zone; the player stands still.
                StartMission(i_game, 4, 5);
                MissionInfo mission = MissionData.CurrentMission;
                // Steps of 0.1 s, at most 6000 of them, give up to 600 s of game time, more than
                // the 300 s limit.
                for (int frame = 0; frame < 6000 && RunningGame.Current() != MissionData.HQ_SCENE; ++frame)
                {
                    i_game.Step(0.1f);
                    // Accumulated with |=, so a TimeUp seen on any step counts even if it clears
                    // later.
                    timeUp |= mission.TimeUp;
                    if (Scene2d.Active != null && Scene2d.Active.HUD is MainHUD)
                    {
                        string state = ((FSM)ms_hudFsm.GetValue(Scene2d.Active.HUD)).CurrentStateName;
                        // A state is recorded only when it differs from the last one recorded, so
                        // the list is the sequence of distinct states in order.
                        if (hudStates.LastOrDefault() != state)
                            hudStates.Add(state);
                    }
                }
                completed = mission.MainMission.Completed;
                camp = RunningGame.Current();
            });

            Assert.Null(failure);
            Assert.True(timeUp);
            Assert.False(completed);
            Assert.Contains("StateShowFailure", hudStates);
            Assert.Contains("StateMissionFailed", hudStates);
            Assert.DoesNotContain("StateShowMissionReport", hudStates);
            Assert.Equal(MissionData.HQ_SCENE, camp);
        }

        /// <summary>
        /// Declared on HUDSubMenu, so it also reads the field on StartSubMenu.
        /// </summary>
        private static readonly FieldInfo ms_subMenuFsm = typeof(HUDSubMenu).GetField("m_fsm", BindingFlags.Instance | BindingFlags.NonPublic);

        [Fact]
        public void Missions_AbandoningFromTheTransceiverReturnsToCamp()
        {
            var states = new List<string>();
            bool completed = true;
            string camp = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartMission(i_game, 4, 5);
                MissionInfo mission = MissionData.CurrentMission;
                StartSubMenu menu = Field<StartSubMenu>(player.PersonalHUD, "m_subMenu");
                FSM fsm = (FSM)ms_subMenuFsm.GetValue(menu);
                // F takes the transceiver in hand and the fire key calls on it: the operator first.
                Tap(i_game, Keys.F);
                Tap(i_game, Keys.J);
                states.Add(fsm.CurrentStateName);
                // Confirm calls him; once his talk has run, his question and its Yes/No.
                Tap(i_game, Keys.K);
                // The operator's talk runs first, so this waits up to 10 s for the confirm state.
                StepUntil(i_game, () => fsm.CurrentStateName == "StateTransceiverConfirm", 10.0f);
                states.Add(fsm.CurrentStateName);
                // Yes: the abandon warning; Yes again leaves the mission.
                Tap(i_game, Keys.K);
                states.Add(fsm.CurrentStateName);
                Tap(i_game, Keys.K);
                StepUntil(i_game, () => RunningGame.Current() == MissionData.HQ_SCENE);
                completed = mission.MainMission.Completed;
                camp = RunningGame.Current();
            });

            Assert.Null(failure);
            Assert.Equal(new[] { "StateTransceiverMain", "StateTransceiverConfirm", "StateAbandonMission" }, states);
            Assert.False(completed);
            Assert.Equal(MissionData.HQ_SCENE, camp);
        }

        [Fact]
        public void Missions_TheHuntingGroundsLoadFromTheCamp()
        {
            string hunting = null;
            Scene2d.LevelType type = Scene2d.LevelType.None;
            Exception failure = RunningGame.Run(i_game =>
            {
                ToCamp(i_game);
                // The recon, as the player's ready-up starts it on its own.
                GameInfo.Singleton.CurrentMission = GameInfo.INVALID_MISSION;
                MissionData.UpdateCurrentHuntingGround();
                MessageSystem.Singleton.SendMessage(SpawnedPlayer(), (int)MessageType.StartingMission, null, true, true);
                // Waits for any scene other than the camp that is ready and has a spawned player.
                StepUntil(i_game, () => RunningGame.Current() != null && RunningGame.Current() != MissionData.HQ_SCENE && Scene2d.Active.Ready && SpawnedPlayer() != null);
                hunting = RunningGame.Current();
                type = Scene2d.Active.TypeOfLevel;
            });

            Assert.Null(failure);
            // The first jungle level, and a scene whose level type is HuntingGrounds.
            Assert.Equal(MissionData.JUNGLE_LEVELS[0], hunting);
            Assert.Equal(Scene2d.LevelType.HuntingGrounds, type);
        }

        [Fact]
        public void Missions_TalkingNPCsShowTheirNameAndTalkText()
        {
            // Recruit 6, The Biologist: J at the rendezvous NPC shows his name over his line.
            string shown = null;
            Exception failure = RunningGame.Run(i_game =>
            {
                Player player = StartMission(i_game, 0, 6);
                HoldUntil(i_game, Keys.D, () => Field<object>(player, "m_npcInRange") != null);
                Tap(i_game, Keys.J, 10);
                shown = NPCFirstTalkTests.TalkShown(player);
            });

            // Every talking NPC a scene places has a name and a talk text of the table.
            var unset = new List<string>();
            // Reads the scene files copied next to the test binaries, outside the run. Each placed
            // TalkingNPC must give NpcName and TalkText.
            foreach (string file in global::System.IO.Directory.GetFiles(global::System.IO.Path.Combine(AppContext.BaseDirectory, "Content", "2d", "Level", "Scene2d"), "*.json", global::System.IO.SearchOption.AllDirectories))
                foreach (var npc in Newtonsoft.Json.Linq.JObject.Parse(global::System.IO.File.ReadAllText(file)).SelectTokens("GameObjectPropertyList.Items[*]").Where(i => (string)i["ObjectXML"] == @"2d\Actor2d\NPC\TalkingNPC"))
                    foreach (string option in new[] { "NpcName", "TalkText" })
                        if (!Enum.TryParse((string)npc["InstanceOptions"].FirstOrDefault(o => (string)o["Name"] == option)?["PropertyValue"], out LocID id) || id == LocID.mnuConfirm || id == LocID.Count)
                            unset.Add(file + " " + npc["Id"] + " " + option);

            Assert.Null(failure);
            // The NPC's name, one space, then his first talk line.
            Assert.Equal(LocID.npcBiologist.GetText() + " " + LocID.npcBiologistTalk1.GetText(), shown);
            Assert.True(unset.Count == 0, string.Join("\n", unset));
        }
    }
}
