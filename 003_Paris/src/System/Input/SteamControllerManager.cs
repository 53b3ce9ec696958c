using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Paris.System.Input
{
    /// <summary>
    /// Steam controllers, indexed 0-15 (input types SteamCtrl1 to SteamCtrl16). Each controller
    /// reads its actions (buttons) and analog inputs through its current action set: 0 for the
    /// game, 1 for the menus. SetActionState/SetAnalog take the data Steam Input reports and Tick
    /// keeps the previous frame for the "just pressed" tests; the Steam wrapper of this build
    /// reports no Steam controller, so no action is ever down.
    /// </summary>
    public class SteamControllerManager
    {
        public const int MAX_STEAM_CONTROLLERS = 16;

        private int[] m_actionSets = new int[MAX_STEAM_CONTROLLERS];
        private HashSet<int>[] m_actionsDown = new HashSet<int>[MAX_STEAM_CONTROLLERS];
        private HashSet<int>[] m_actionsDownOld = new HashSet<int>[MAX_STEAM_CONTROLLERS];
        private Dictionary<int, Vector2>[] m_analogs = new Dictionary<int, Vector2>[MAX_STEAM_CONTROLLERS];

        public SteamControllerManager()
        {
            for (int i = 0; i < MAX_STEAM_CONTROLLERS; i++)
            {
                m_actionsDown[i] = new HashSet<int>();
                m_actionsDownOld[i] = new HashSet<int>();
                m_analogs[i] = new Dictionary<int, Vector2>();
            }
        }

        private static bool IsValid(int i_controller)
        {
            return i_controller >= 0 && i_controller < MAX_STEAM_CONTROLLERS;
        }

        /// <summary>
        /// Call once per frame before the new action states are set.
        /// </summary>
        public void Tick()
        {
            for (int i = 0; i < MAX_STEAM_CONTROLLERS; i++)
            {
                m_actionsDownOld[i] = new HashSet<int>(m_actionsDown[i]);
            }
        }

        public void SetActionState(int i_controller, int i_action, bool i_bDown)
        {
            if (!IsValid(i_controller))
                return;
            if (i_bDown)
                m_actionsDown[i_controller].Add(i_action);
            else
                m_actionsDown[i_controller].Remove(i_action);
        }

        public void SetAnalog(int i_controller, int i_action, Vector2 i_vValue)
        {
            if (IsValid(i_controller))
                m_analogs[i_controller][i_action] = i_vValue;
        }

        /// <summary>
        /// Back to the game action set.
        /// </summary>
        public void SetActionSet(int i_controller)
        {
            SetActionSet(i_controller, 0);
        }

        /// <summary>
        /// Indices that are not Steam controllers (e.g. a pad type shifted below 0) are ignored.
        /// </summary>
        public void SetActionSet(int i_controller, int i_actionSet)
        {
            if (IsValid(i_controller))
                m_actionSets[i_controller] = i_actionSet;
        }

        public int GetCurrentActionSet(int i_controller)
        {
            return IsValid(i_controller) ? m_actionSets[i_controller] : 0;
        }

        public bool IsButtonPressed(int i_controller, int i_action)
        {
            return IsValid(i_controller) && m_actionsDown[i_controller].Contains(i_action);
        }

        public bool IsButtonJustPressed(int i_controller, int i_action)
        {
            return IsButtonPressed(i_controller, i_action) && !m_actionsDownOld[i_controller].Contains(i_action);
        }

        /// <summary>
        /// Without i_bAcceptRatio the value is cut to -1, 0 or 1 on each axis past the pad's
        /// thumbstick acceptance.
        /// </summary>
        public Vector2 GetAnalog(int i_controller, int i_action, bool i_bAcceptRatio)
        {
            Vector2 vValue;
            if (!IsValid(i_controller) || !m_analogs[i_controller].TryGetValue(i_action, out vValue))
                return Vector2.Zero;

            if (!i_bAcceptRatio)
            {
                vValue.X = vValue.X > InputManager.INPUTMANAGER_THUMBSTICK_ACCEPTANCE ? 1 : (vValue.X < -InputManager.INPUTMANAGER_THUMBSTICK_ACCEPTANCE ? -1 : 0);
                vValue.Y = vValue.Y > InputManager.INPUTMANAGER_THUMBSTICK_ACCEPTANCE ? 1 : (vValue.Y < -InputManager.INPUTMANAGER_THUMBSTICK_ACCEPTANCE ? -1 : 0);
            }
            return vValue;
        }
    }
}
