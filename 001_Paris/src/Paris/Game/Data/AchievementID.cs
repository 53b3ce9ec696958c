/*
 * Achievement identifiers, BaronBashing 0 through FiveStarGeneral 25; Count is 26, the number of
 * achievements.
 */
namespace Paris.Game.Data
{
    public enum AchievementID
    {
        BaronBashing,
        Blastfighter,
        ColdHearted,
        Denied,
        Executioner,
        Favorite,
        GrimReaper,
        Hoarder,
        IsThatAKnife,
        JackOfAllTrades,
        KickstarterContributor,
        Liberator,
        Medic,
        Millionaire,
        Poacher,
        Untouchable,
        Coronation,
        Craftsmanship,
        Foodie,
        MajorPain,
        PistolPro,
        SpeedRunner,
        BionicMerc,
        Decorator,
        WorldHero,
        FiveStarGeneral,
        /// <summary>
        /// Count must stay last so that its value keeps matching the number of members above it.
        /// </summary>
        Count
    }
}
