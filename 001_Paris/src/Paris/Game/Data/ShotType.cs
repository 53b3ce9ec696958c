/*
 * Three firing modes valued 0 to 2, with no Count member.
 */
namespace Paris.Game.Data
{
    public enum ShotType
    {
        SemiAutomatic,
        Automatic,
        Burst
    }
}
