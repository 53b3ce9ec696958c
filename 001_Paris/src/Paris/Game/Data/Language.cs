
/*
 * Declares two int-backed enums numbering languages and levels from zero, each ending with a Count
 * member.
 */
namespace Paris.Game.Data
{
    public enum Languages : int
    {
        English,
        French,
        Japanese,

        /// <summary>
        /// Count is 3, the number of languages above it.
        /// </summary>
        Count
    }

    public enum Level : int
    {
        HQ,
        JunglePath,
        JungleArea,
        JungleMaze,
        HuntingGrounds,
        CityPath,
        CityArea,
        CityMaze,
        DamPath,
        DamArea,
        DamMaze,
        DamSteelSoldier,
        TemplePath,
        TempleArea,
        TempleMaze,
        FacilityPath,
        FacilityArea,
        FacilityMaze,
        NeilSanctuary,

        /// <summary>
        /// Count is 19, one past NeilSanctuary at 18.
        /// </summary>
        Count
    }
}
