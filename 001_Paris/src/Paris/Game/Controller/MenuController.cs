/*
 * Reads menu input for one chosen device through the shared InputManager. Directions pass straight
 * through. Select and Back map to fixed keys or pad buttons and count only on the frame they are
 * first pressed. Any input type other than the keyboard or the four pads gets false from both.
 */
using Paris.System.Input;
using Microsoft.Xna.Framework;

namespace Paris.Game.Controller
{
    public class MenuController
    {
        ParisInputType m_controllerType = ParisInputType.Controller1;
        /// <summary>
        /// This class only stores and exposes the flag and never checks it.
        /// </summary>
        bool m_bAvailable = true;

        public MenuController(ParisInputType i_controllerType)
        {
            m_controllerType = i_controllerType;
        }

        public bool Available
        {
            get { return m_bAvailable; }
            set { m_bAvailable = value; }
        }
        public Vector2 GetDirection()
        {
            return InputManager.Singleton.GetDirection(m_controllerType, false);
        }
        /// <summary>
        /// Returns the direction only when it was just pressed, unlike GetDirection, which returns
        /// it while it is held.
        /// </summary>
        public Vector2 GetNewDirection()
        {
            return InputManager.Singleton.GetDirectionJustPressed(m_controllerType);
        }
        public bool Select()
        {
            if (m_controllerType == ParisInputType.Keyboard)
            {
                return InputManager.Singleton.IsKeyJustPressed(Microsoft.Xna.Framework.Input.Keys.Enter);
            }
            else if (m_controllerType >= ParisInputType.Controller1 && m_controllerType <= ParisInputType.Controller4)
            {
                // The pad index is the offset from Controller1, so Controller3 gives index 2.
                // Either A or Start counts as Select.
                return (InputManager.Singleton.IsButtonJustPressed((int)m_controllerType - (int)ParisInputType.Controller1, Microsoft.Xna.Framework.Input.Buttons.A) ||
                        InputManager.Singleton.IsButtonJustPressed((int)m_controllerType - (int)ParisInputType.Controller1, Microsoft.Xna.Framework.Input.Buttons.Start));
            }
            return false;
        }
        public bool Back()
        {
            if (m_controllerType == ParisInputType.Keyboard)
            {
                return InputManager.Singleton.IsKeyJustPressed(Microsoft.Xna.Framework.Input.Keys.Escape);
            }
            else if (m_controllerType >= ParisInputType.Controller1 && m_controllerType <= ParisInputType.Controller4)
            {
                // Either B or the Back button on the same pad index counts as Back.
                return (InputManager.Singleton.IsButtonJustPressed((int)m_controllerType - (int)ParisInputType.Controller1, Microsoft.Xna.Framework.Input.Buttons.B) ||
                        InputManager.Singleton.IsButtonJustPressed((int)m_controllerType - (int)ParisInputType.Controller1, Microsoft.Xna.Framework.Input.Buttons.Back));
            }
            return false;
        }
    }
}
