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
        // Steam controllers 1-16 (Steam controller index = type - SteamCtrl1), after Max so that
        // the arrays sized by Max stay for the four pads, keyboard, touch and network.
        SteamCtrl1, SteamCtrl2, SteamCtrl3, SteamCtrl4, SteamCtrl5, SteamCtrl6, SteamCtrl7, SteamCtrl8,
        SteamCtrl9, SteamCtrl10, SteamCtrl11, SteamCtrl12, SteamCtrl13, SteamCtrl14, SteamCtrl15, SteamCtrl16,
    }
}
