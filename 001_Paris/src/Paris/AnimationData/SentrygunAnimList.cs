
/*
 * Sentry gun clips in two sets, A (0 to 2) and B (3 to 5), followed by Die at 6.
 */
namespace Paris.AnimationData
{
    public enum SentrygunAnimList
    {
        IdleA,
        FireA,
        TurnA,
        IdleB,
        FireB,
        TurnB,
        Die
    }
}
