using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Paris.System.Input
{
    public enum ParisInputType
    {
        Controller1,
        Controller2,
        Controller3,
        Controller4,
        Keyboard,
        Touch,
        Network,
        Max,
        /// <summary>
        /// None equals Max (7), which is both the number of real inputs and the "no input" value.
        /// </summary>
        None = Max,
    }
}
