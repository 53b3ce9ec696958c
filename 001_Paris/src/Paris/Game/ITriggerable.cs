/*
 * An internal contract whose implementer receives the Trigger passed to OnTriggered.
 */
namespace Paris.Game
{
    internal interface ITriggerable
    {
        void OnTriggered(Trigger trigger);
    }
}
