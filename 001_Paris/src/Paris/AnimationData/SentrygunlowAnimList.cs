
/*
 * Sentrygunlow animation clips: Idle 0, Fire 1, Die 2, Turn 3.
 */
namespace Paris.AnimationData
{
    public enum SentrygunlowAnimList
    {
        Idle,
        Fire,
        Die,
        Turn
    }
}
