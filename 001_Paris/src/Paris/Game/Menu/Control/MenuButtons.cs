/*
 * Menu buttons as single-bit values that combine with OR; All, 0x7FFFFFFF, sets every non-sign
 * bit.
 */
namespace Paris.Game.Menu.Control
{
    public enum MenuButtons
    {
        Cancel = 0x1,
        Confirm = 0x2,
        Talk = 0x4,
        MenuActionX = 0x8,
        MenuActionY = 0x10,
        Back = 0x20,
        ScrollMinimap = 0x200000,
        All = 0x7FFFFFFF,
    }
}
