// STAND-IN for the pad button-layout type of the maker's MonoGame fork (MonoGame 3.8.3 has none): the
// layout whose button prompts a pad shows. Only the layout the game names is here.
namespace Microsoft.Xna.Framework.Input
{
    public enum GamePadButtonType
    {
        Xbox360,
    }
}
