
/*
 * Splash effect clips in enter, in and exit triples for water (0 to 2), lava (3 to 5) and green
 * water (6 to 8).
 */
namespace Paris.AnimationData
{
    public enum SplasheffectsAnimList
    {
        EnterWater,
        InWater,
        ExitWater,
        EnterLava,
        InLava,
        ExitLava,
        EnterWaterGreen,
        InWaterGreen,
        ExitWaterGreen
    }
}
