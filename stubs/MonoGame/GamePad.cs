// STAND-IN for the GamePad members of the maker's MonoGame fork that MonoGame 3.8.3 lacks (per-pad
// settings with the pad's button layout, and the light bar colour), added to MonoGame's GamePad as
// static extension members. Only the members the game calls are here. Whether a pad is there comes
// from MonoGame; the stand-in knows one button layout, and MonoGame 3.8.3 has no light bar to set,
// so the colour is only kept.
namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// The settings of one connected pad.
    /// </summary>
    public class GamePadSettings
    {
        public GamePadButtonType ButtonType { get; } = GamePadButtonType.Xbox360;
    }

    public static class GamePadForkExtensions
    {
        private const int PAD_COUNT = 4;
        private static readonly GamePadSettings[] ms_settings = new GamePadSettings[PAD_COUNT];
        private static readonly Color[] ms_lightBarColors = new Color[PAD_COUNT];

        extension(GamePad)
        {
            /// <summary>
            /// One entry per pad (PlayerIndex order); null where no pad is connected.
            /// </summary>
            public static GamePadSettings[] Settings
            {
                get
                {
                    for (int i = 0; i < PAD_COUNT; i++)
                    {
                        if (GamePad.GetCapabilities((PlayerIndex)i).IsConnected)
                            ms_settings[i] = ms_settings[i] ?? new GamePadSettings();
                        else
                            ms_settings[i] = null;
                    }
                    return ms_settings;
                }
            }

            public static void SetLightBarEXT(PlayerIndex i_index, Color i_color)
            {
                ms_lightBarColors[(int)i_index] = i_color;
            }
        }
    }
}
