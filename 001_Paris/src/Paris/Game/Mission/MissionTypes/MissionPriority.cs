/*
 * Mission priorities run from MainMission, 0, to Secret, 3, and Count is 4.
 */
namespace Paris.Game.Mission.MissionTypes
{
    public enum MissionPriority
    {
        MainMission,
        SubMissionA,
        SubMissionB,
        Secret,
        Count,
    }
}
