/*
 * Lock state with a third value, JustUnlocked, kept apart from plain Unlocked.
 */
namespace Paris.Engine
{
    public enum LockState
    {
        Locked,
        Unlocked,
        JustUnlocked,
    }
}
