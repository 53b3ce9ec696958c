using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.System.Input;

namespace Paris.Engine.Controller
{
    /// <summary>
    /// Input source of one player or menu: bound to one input type by SetController. The base
    /// reads directions from the InputManager for that type; the game's controllers override the
    /// buttons with their own mapping.
    /// </summary>
    public class BaseController
    {
        private ParisInputType m_inputType = ParisInputType.None;

        public virtual void SetController(ParisInputType i_iControllerType)
        {
            m_inputType = i_iControllerType;
        }

        public virtual ParisInputType GetControllerType()
        {
            return m_inputType;
        }

        public virtual GamePadButtonType GetButtonType()
        {
            return InputManager.Singleton.GetButtonType(GetControllerType());
        }

        /// <summary>
        /// Called once per frame by the owner; i_bInMenu tells that the input goes to a menu.
        /// </summary>
        public virtual void Tick(float i_fDeltaTime, bool i_bInMenu = false)
        {
        }

        public virtual bool Disconnected()
        {
            return false;
        }

        /// <summary>
        /// Y is positive upward, as InputManager.GetDirection gives it.
        /// </summary>
        public virtual Vector2 GetDirection(bool i_bGetMouseDelta = false)
        {
            return InputManager.Singleton.GetDirection(GetControllerType(), false);
        }

        public virtual Vector2 GetMenuDirection(bool i_bJust)
        {
            if (i_bJust)
                return InputManager.Singleton.GetDirectionJustPressed(GetControllerType());
            return InputManager.Singleton.GetDirection(GetControllerType(), false);
        }

        public virtual Vector2 GetSightDirection()
        {
            return InputManager.Singleton.GetDirectionRightThumb(GetControllerType(), false);
        }

        public virtual bool JustPressedUp()
        {
            return GetMenuDirection(true).Y > 0.0f;
        }

        public virtual bool JustPressedDown()
        {
            return GetMenuDirection(true).Y < 0.0f;
        }

        public virtual bool JustPressedLeft()
        {
            return GetMenuDirection(true).X < 0.0f;
        }

        public virtual bool JustPressedRight()
        {
            return GetMenuDirection(true).X > 0.0f;
        }

        // The buttons below belong to the game's key mapping: a controller without one has none
        // of them pressed.
        public virtual bool Accept()
        {
            return false;
        }

        public virtual bool Cancel()
        {
            return false;
        }

        public virtual bool MouseAccept()
        {
            return false;
        }

        public virtual bool Overwrite()
        {
            return false;
        }

        public virtual bool PressedStart()
        {
            return false;
        }

        public virtual bool PressedBack()
        {
            return false;
        }
    }
}
