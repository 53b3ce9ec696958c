/*
 * Orders ranks from Recruit, 0, to General5Star, 10, and Count is 11.
 */
namespace Paris.Game.Data
{
    public enum Ranks
    {
        Recruit,
        Private,
        Corporal,
        Sergeant,
        Lieutenant,
        Captain,
        Major,
        LieutenantColonel,
        Colonel,
        General,
        General5Star,
        Count
    }
}
