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
using Xunit;

namespace Paris.Tests
{
    /// <summary>
    /// The missions of MissionData in the running game: their scenes, and each mission type played
    /// from the camp to its report and back.
    /// </summary>
    [Collection("Boot")]
    public class MissionsTests
    {
        private static T Field<T>(object i_object, string i_sName)
        {
            return (T)i_object.GetType().GetField(i_sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(i_object);
        }

        /// <summary>What in the active scene the objective looks up, or why it can't be met there.</summary>
        private static string Unmet(MissionType i_objective)
        {
            Scene2d scene = Scene2d.Active;
            switch (i_objective)
            {
                case MissionRescue rescue:
                    return scene.GetGameObjectsOfType<Hostage>().Count() >= Field<int>(rescue, "m_iHostagesToFree") ? null : "hostages";
                case MissionGathering gathering:
                    return scene.GetGameObjectsOfType<BreakableObject>().Count(b => b.GetItemDrop() == Field<ItemType>(gathering, "m_itemType"))
                        >= Field<int>(gathering, "m_iItemCount") ? null : "items";
                case MissionAssassination kill:
                    return scene.GetGameObjectsOfType<Enemy>().Count(e => kill.EnemyType.IsAssignableFrom(e.GetType()))
                        >= Field<int>(kill, "m_iKillsNeeded") ? null : kill.EnemyType.Name;
                case MissionCapture capture:
                    return scene.GetGameObjectsOfType<Enemy>().Count(e => e.GetType() == capture.EnemyType)
                        >= Field<int>(capture, "m_iCountNeeded") ? null : capture.EnemyType.Name;
                case MissionRendezVous rendezVous:
                    GameObjectLayer.GameObjectData npc = scene.GetGameObjectDataByID(Field<Guid>(rendezVous, "m_npcGuid"));
                    return npc != null && npc.m_gameObject is NPC ? null : "rendezvous NPC";
                case MissionExtermination extermination:
                    var zone = scene.GetGameObject2dByName(Field<string>(extermination, "m_sExterminationZone")) as ExterminationZone;
                    if (zone == null)
                        return "extermination zone";
                    Rectangle area = zone.Zone;
                    area.Offset((int)zone.Position.X, (int)zone.Position.Y);
                    return scene.GetGameObjectsOfType<Enemy>().Any(e => area.Contains((int)e.Position.X, (int)e.Position.Y)) ? null : "enemies in the zone";
                case MissionSabotage sabotage:
                    return scene.GetGameObjectsOfType<BreakableObject>().Count(b => b.BreakableType == sabotage.TargetType)
                        >= Field<int>(sabotage, "m_iKillsNeeded") ? null : sabotage.TargetType.ToString();
                case MissionInfiltrate infiltrate:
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
                var missions = MissionData.MISSION_INFO.Where(rank => rank != null).SelectMany(rank => rank).ToList();
                missions.Add(MissionData.INTRO_LEVEL);
                var paths = missions.Select(m => "2d\\Level\\Scene2d\\" + Field<string>(m, "m_sSceneName")).ToList();
                paths.AddRange(MissionData.JUNGLE_LEVELS);
                for (int i = 0; i < paths.Count; ++i)
                {
                    Scene2d scene;
                    try
                    {
                        scene = ContextManager.Singleton.LoadContent<Scene2d>(paths[i]);
                    }
                    catch (Exception e)
                    {
                        unmet.Add(paths[i] + ": " + e.Message);
                        continue;
                    }
                    try
                    {
                        Assert.Same(scene, Scene2d.Active);
                        scenes.Add(paths[i]);
                        if (scene.Playfield == null || scene.GetGameObject2dByName("PlayerSpawner") == null || scene.GetGameObject2dByName("ExtractionZone") == null && i < missions.Count)
                            unmet.Add(paths[i] + ": playfield, spawner or extraction");
                        if (i < missions.Count)
                        {
                            MissionInfo mission = missions[i];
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
                    finally
                    {
                        foreach (GameObjectLayer.GameObjectData data in scene.GameObject2dList)
                            data.m_gameObject.Unregister();
                        var open = (List<Scene2d>)typeof(Scene2d).GetField("ms_opennedScenes", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                        open.Remove(scene);
                    }
                }
            });

            Assert.Null(failure);
            // Every mission, the intro, and the hunting grounds in its five states.
            Assert.True(unmet.Count == 0, string.Join("\n", unmet));
            Assert.Equal(MissionData.GetMissionCount() + 1 + 5, scenes.Count);
        }
    }
}
