using Microsoft.Xna.Framework.Input;

namespace Paris.Engine.System.Input
{
    /// <summary>
    /// Keyboard mapping of the base keys: the four directions (D-pad), Start and the right thumb (camera)
    /// directions. A game derives from it for its own keys and is saved with the settings.
    /// </summary>
    public class KeyboardConfig
    {
        public Keys DpadUp { get; set; }
        public Keys DpadLeft { get; set; }
        public Keys DpadDown { get; set; }
        public Keys DpadRight { get; set; }
        public Keys Start { get; set; }
        public Keys RightThumbUp { get; set; }
        public Keys RightThumbLeft { get; set; }
        public Keys RightThumbDown { get; set; }
        public Keys RightThumbRight { get; set; }

        public KeyboardConfig()
        {
            Reset();
        }

        public virtual void Reset()
        {
            DpadUp = Keys.W;
            DpadLeft = Keys.A;
            DpadDown = Keys.S;
            DpadRight = Keys.D;
            Start = Keys.Enter;
            RightThumbUp = Keys.Up;
            RightThumbLeft = Keys.Left;
            RightThumbDown = Keys.Down;
            RightThumbRight = Keys.Right;
        }

        public virtual void SetConfigKey(BaseGameKeys i_gameKey, Keys i_key)
        {
            switch (i_gameKey)
            {
                case BaseGameKeys.Up:
                    DpadUp = i_key;
                    break;
                case BaseGameKeys.Left:
                    DpadLeft = i_key;
                    break;
                case BaseGameKeys.Down:
                    DpadDown = i_key;
                    break;
                case BaseGameKeys.Right:
                    DpadRight = i_key;
                    break;
            }
        }

        /// <summary>
        /// Keys.None for a key this config does not map.
        /// </summary>
        public virtual Keys GetConfigKey(BaseGameKeys i_gameKey)
        {
            switch (i_gameKey)
            {
                case BaseGameKeys.Up:
                    return DpadUp;
                case BaseGameKeys.Left:
                    return DpadLeft;
                case BaseGameKeys.Down:
                    return DpadDown;
                case BaseGameKeys.Right:
                    return DpadRight;
            }
            return Keys.None;
        }
    }
}
