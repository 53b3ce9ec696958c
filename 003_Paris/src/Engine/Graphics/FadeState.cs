/*
 * Four fade states: the two settled ends and the two transitions between them.
 */
namespace Paris.Engine.Graphics
{
    public enum FadeState
    {
        FadedIn,
        FadedOut,
        FadingIn,
        FadingOut,
    }
}
