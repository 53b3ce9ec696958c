/*
 * Polls the keyboard, four gamepad slots, the mouse and a Steam controller manager once per frame
 * in Tick, and keeps each device's current and previous state so the queries can tell held,
 * just-pressed and just-released input apart. The most recently constructed instance is reachable
 * through Singleton. For playback, FillInputFrame copies the current keyboard and pad states into
 * a frame, and ApplyInputFrame writes recorded frames back over them, after which the same queries
 * read recorded input. GetDirection and its variants turn WASD, the arrow keys, the d-pad and the
 * thumbsticks into step or analog vectors, and the SomeonePressed helpers scan every device for
 * joins and confirms.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine.Graphics;
using Paris.Engine.System;
using System;
using System.Linq;
using Paris.Engine.System.Input;
using static Paris.Engine.Context.GameRecording;

namespace Paris.System.Input
{
    /// <summary>
    /// This class handles all of the inputs, it's a singleton, so it's always includable
    /// </summary>
    public class InputManager
    {
        /// <summary>
        /// Stick deflection must exceed this on an axis, in either direction, before that axis
        /// counts as pushed; for example, 0.4 is ignored and 0.6 counts.
        /// </summary>
        public const float INPUTMANAGER_THUMBSTICK_ACCEPTANCE = 0.5f;

        public enum RecordingState
        {
            Idle,
            Recording,
            Playing
        }
        static InputManager ms_singleton;
        public int mCurrentPlaybackFrameIndex;
        public float mPlaybackTime;
        public bool GameActive { get; set; }
        /// <summary>
        /// Rumble allowed, for each input type.
        /// </summary>
        public bool[] AllowRumble { get; set; }

        public RecordingState mRecordingState;

        KeyboardState m_keyboardState = Keyboard.GetState();
        KeyboardState m_keyboardOldState = Keyboard.GetState();

        /// <summary>
        /// Sizes every per-pad array and bounds every pad loop; the pad queries send indices above
        /// MAX_CONTROLLERS - 1 to pad 0.
        /// </summary>
        public const int MAX_CONTROLLERS = 4;

        GamePadState[] m_gamePadState = new GamePadState[MAX_CONTROLLERS];
        GamePadState[] m_gamePadOldState = new GamePadState[MAX_CONTROLLERS];
        /// <summary>
        /// Digital direction computed in the previous Tick; GetDirectionJustPressed compares
        /// against it to report only changes.
        /// </summary>
        Vector2[] m_gamePadOldDirection = new Vector2[MAX_CONTROLLERS];
        Vector2[] m_gamePadDirection = new Vector2[MAX_CONTROLLERS];
        /// <summary>
        /// Force and remaining time set by SetRumble; Tick counts the timer down by the frame time.
        /// </summary>
        float[] m_gamePadRumbleForce = new float[MAX_CONTROLLERS];
        float[] m_gamePadRumbleTimer = new float[MAX_CONTROLLERS];

        MouseState m_mouseState = Mouse.GetState();
        MouseState m_mouseOldState = Mouse.GetState();
        /// <summary>
        /// Screen-pixel mouse position that GetMouseDeltaPosition and GetOldMousePosition measure
        /// against; Tick sets it to the screen centre when it recentres a hidden cursor.
        /// </summary>
        Vector2 m_vOldMousePos = Vector2.Zero;

        /// <summary>
        /// Registers this instance as the singleton, so a second construction replaces the first.
        /// Rumble starts allowed for every input type, and the current pad states are read at once,
        /// while the previous pad states keep their default values until the first Tick shifts
        /// them.
        /// </summary>
        public InputManager()
        {
            ms_singleton = this;
            GameActive = true;
            AllowRumble = Enumerable.Repeat(true, (int)ParisInputType.Max).ToArray();

            for (int i = 0; i < MAX_CONTROLLERS; i++)
            {
                m_gamePadState[i] = GamePad.GetState((PlayerIndex)i);
            }
        }
        public static InputManager Singleton
        {
            get
            {
                return ms_singleton;
            }
        }
        /// <summary>
        /// Must run once per frame before any query, because every just-pressed or just-released
        /// test compares the two snapshots this method shifts.
        /// </summary>
        public void Tick(float i_fDeltaTime)
        {
            m_keyboardOldState = m_keyboardState;
            m_keyboardState = Keyboard.GetState();

            // The Steam controller manager is ticked even when the game is inactive.
            m_steamCtrlMgr.Tick();

            for (int i = 0; i < MAX_CONTROLLERS; i++)
            {
                // While the game is inactive the pad snapshots are not refreshed, and any running
                // rumble timer is cleared.
                if (GameActive)
                {
                    m_gamePadOldState[i] = m_gamePadState[i];
                    m_gamePadState[i] = GamePad.GetState((PlayerIndex)i);

                    m_gamePadOldDirection[i] = m_gamePadDirection[i];
                    // Reads m_gamePadState[i], which was refreshed on the line above, so the
                    // stored direction matches this frame's pad state. It is digital, so each axis
                    // is -1, 0 or 1.
                    m_gamePadDirection[i] = GetDirection((ParisInputType)i, false);

                    // The timer can drop below zero on its last frame, for example 0.01 - 0.016,
                    // and it then stays negative until SetRumble sets it again.
                    if (m_gamePadRumbleTimer[i] > 0.0f)
                    {
                        // Remove the rumble timer.
                        m_gamePadRumbleTimer[i] -= i_fDeltaTime;
                    }
                }
                else
                {
                    m_gamePadRumbleTimer[i] = 0.0f;
                }
            }

            m_mouseOldState = m_mouseState;

            // The previous position is taken from the last snapshot before the new one is read, so
            // delta is this frame's movement.
            m_vOldMousePos = new Vector2(m_mouseState.X, m_mouseState.Y);

            m_mouseState = Mouse.GetState();

            // With the cursor hidden and a mouse present, the cursor is put back at the screen
            // centre each frame and the centre becomes the reference point. Next frame, the delta
            // is the offset from the centre: on a 1280x720 screen the centre is (640,360), and a
            // mouse read at (650,355) gives a raw delta of (10,-5).
            if (!Renderer.Singleton.IsMouseVisible)
            {
                if (!Renderer.Singleton.HasNoMouse)
                {
                    int center_x = (int)Renderer.Singleton.ScreenSize.X / 2;
                    int center_y = (int)Renderer.Singleton.ScreenSize.Y / 2;
                    // Set the Mouse to the middle.
                    Mouse.SetPosition(center_x, center_y);

                    m_vOldMousePos = new Vector2(center_x, center_y);
                }
            }
        }

        /// <summary>
        /// Records only the keyboard and pad states plus pad directions; mouse input is not
        /// written. The frame's GamePad and PadDirection arrays need at least MAX_CONTROLLERS
        /// entries.
        /// </summary>
        public void FillInputFrame(InputFrame frame)
        {
            frame.Keyboard = m_keyboardState;
            for (int i = 0; i < MAX_CONTROLLERS; i++)
            {
                frame.GamePad[i] = m_gamePadState[i];
                frame.PadDirection[i] = m_gamePadDirection[i];
            }
        }

        /// <summary>
        /// Replaces the current keyboard and pad states with the recorded ones. The keyboard and
        /// Start reads use whatever Tick last stored, so calling this after Tick mixes in live
        /// input from the current frame. m_keyboardOldState is left as Tick set it.
        /// </summary>
        public void ApplyInputFrame(InputFrame previousFrame, InputFrame nextFrame, List<Keys> EnabledKeys)
        {
            // Live keys survive only if they are in EnabledKeys; they are then merged with the
            // recorded keys, so with EnabledKeys {Escape}, a live Escape plus a recorded W gives a
            // state with both keys down.
            var EnabledPressedKeys = EnabledKeys.Intersect(m_keyboardState.GetPressedKeys());
            var PlaybackKeys = nextFrame.Keyboard.GetPressedKeys();

            IEnumerable<Keys> keysToPress = EnabledPressedKeys.Union(PlaybackKeys);
            m_keyboardState = new KeyboardState(keysToPress.ToArray());

            for (int i = 0; i < MAX_CONTROLLERS; i++)
            {
                // Rebuilds the recorded button mask by OR-ing every Buttons value the recorded pad
                // has down; the seed 0 gives an empty mask when none is down.
                Buttons buttons = Enum.GetValues<Buttons>().Where(b => nextFrame.GamePad[i].IsButtonDown(b)).Aggregate((Buttons)0, (all, b) => all | b);
                // A live Start press is kept on top of the recorded buttons, so Start still
                // registers for that pad during playback.
                if (m_gamePadState[i].Buttons.Start == ButtonState.Pressed)
                {
                    buttons |= Buttons.Start;
                }

                var newGamePadState = nextFrame.GamePad[i];
                // Sticks, triggers and d-pad come from the recording unchanged; only the button
                // mask is rebuilt.
                m_gamePadState[i] = new GamePadState(newGamePadState.ThumbSticks, newGamePadState.Triggers, new GamePadButtons(buttons), newGamePadState.DPad);
                m_gamePadDirection[i] = nextFrame.PadDirection[i];

                // With no previous frame, the old state is an empty pad, so anything held in the
                // first recorded frame counts as just pressed.
                if (previousFrame == null)
                {
                    m_gamePadOldState[i] = new GamePadState();
                    m_gamePadOldDirection[i] = Vector2.Zero;
                }
                else
                {
                    m_gamePadOldState[i] = previousFrame.GamePad[i];
                    m_gamePadOldDirection[i] = previousFrame.PadDirection[i];
                }
            }
        }

        /// <summary>
        /// Reports every player index as signed in.
        /// </summary>
        public bool IsSignedIn(PlayerIndex i_playerIndex)
        {
            return true;
        }

        /// <summary>
        /// Returns the lowest index of a connected pad, or -1 when none of the four is connected.
        /// </summary>
        public int HasPluggedInController()
        {
            for (int i = 0; i < m_gamePadState.Length; i++)
            {
                if (m_gamePadState[i].IsConnected)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Keyboard mapping of the game keys, shared by every keyboard player; the game sets its
        /// own derived config at start and the settings save replaces it when loaded.
        /// </summary>
        public static KeyboardConfig KeyboardCfg { get; set; }

        /// <summary>
        /// Steam controllers, read by the controllers of the SteamCtrl input types.
        /// </summary>
        public SteamControllerManager SteamCtrlMgr
        {
            get { return m_steamCtrlMgr; }
        }
        /// <summary>
        /// Created with the manager and ticked at the start of each Tick.
        /// </summary>
        SteamControllerManager m_steamCtrlMgr = new SteamControllerManager();

        /// <summary>
        /// When set, A and B are exchanged for accepting and cancelling on pads.
        /// </summary>
        public bool SwapAcceptCancel { get; set; }

        /// <summary>
        /// Makes the current states the previous ones, so nothing counts as just pressed or just
        /// released until the next Tick reads new states. Used when a menu step consumed a press.
        /// </summary>
        public void Reset()
        {
            // Mouse positions are not touched, so GetMouseDeltaPosition is unaffected by Reset.
            m_keyboardOldState = m_keyboardState;
            for (int i = 0; i < MAX_CONTROLLERS; i++)
            {
                m_gamePadOldState[i] = m_gamePadState[i];
                m_gamePadOldDirection[i] = m_gamePadDirection[i];
            }
            m_mouseOldState = m_mouseState;
        }

        #region KeyBoardControle
        public bool IsKeyPressed(Keys key)
        {
            return m_keyboardState.IsKeyDown(key);
        }

        public bool IsKeyJustPressed(Keys key)
        {
            // Compares against the snapshot from the previous Tick or Reset; a key held across two
            // Ticks returns false on the second.
            return m_keyboardState.IsKeyDown(key) && !m_keyboardOldState.IsKeyDown(key);
        }

        public bool IsKeyJustReleased(Keys key)
        {
            return (!m_keyboardState.IsKeyDown(key) && m_keyboardOldState.IsKeyDown(key));
        }

        /// <summary>
        /// The first key pressed this frame, Keys.None when none was.
        /// </summary>
        public Keys KeyboardJustPressedKey()
        {
            foreach (Keys key in m_keyboardState.GetPressedKeys())
            {
                if (!m_keyboardOldState.IsKeyDown(key))
                    return key;
            }
            return Keys.None;
        }

        public bool IsKeyboardIdle()
        {
            // Any key counts, including modifier keys such as Shift or Control.
            return m_keyboardState.GetPressedKeys().Length == 0;
        }
        #endregion

        #region GamePadState
        /// <summary>
        /// Indices above MAX_CONTROLLERS - 1 fall back to pad 0, so 5 reports pad 0's connection;
        /// every pad query below applies the same mapping.
        /// </summary>
        public bool IsDisconnected(int playerID)
        {
            int playerIndex = playerID;
            if (playerIndex > MAX_CONTROLLERS - 1)
            {
                playerIndex = (int)PlayerIndex.One;
            }
            return !(m_gamePadState[playerIndex].IsConnected);
        }
        public bool IsButtonPressed(int playerID, Buttons button)
        {
            int playerIndex = playerID;
            if (playerIndex > MAX_CONTROLLERS - 1)
            {
                playerIndex = (int)PlayerIndex.One;
            }
            return m_gamePadState[playerIndex].IsButtonDown(button);
        }

        public bool IsButtonJustPressed(int playerID, Buttons button)
        {
            int playerIndex = playerID;
            if (playerIndex > MAX_CONTROLLERS - 1)
            {
                playerIndex = (int)PlayerIndex.One;
            }
            // True only on the Tick where the button goes from up to down; holding it afterwards
            // returns false.
            return m_gamePadState[playerIndex].IsButtonDown(button) && !m_gamePadOldState[playerIndex].IsButtonDown(button);
        }

        public bool IsButtonJustReleased(int playerID, Buttons button)
        {
            int playerIndex = playerID;
            if (playerIndex > MAX_CONTROLLERS - 1)
            {
                playerIndex = (int)PlayerIndex.One;
            }
            return !(m_gamePadState[playerIndex].IsButtonDown(button)) && m_gamePadOldState[playerIndex].IsButtonDown(button);
        }

        public GamePadThumbSticks GetThumbsticks(int playerID)
        {
            int playerIndex = playerID;
            if (playerIndex > MAX_CONTROLLERS - 1)
            {
                playerIndex = (int)PlayerIndex.One;
            }
            return m_gamePadState[playerIndex].ThumbSticks;
        }

        /// <summary>
        /// True when the pad has no button down and its sticks are at rest.
        /// </summary>
        public bool IsControllerIdle(int playerID)
        {
            int playerIndex = playerID;
            if (playerIndex > MAX_CONTROLLERS - 1)
            {
                playerIndex = (int)PlayerIndex.One;
            }
            GamePadState state = m_gamePadState[playerIndex];
            foreach (Buttons button in Enum.GetValues(typeof(Buttons)))
            {
                if (state.IsButtonDown(button))
                    return false;
            }
            // The mapped index is cast back to an input type, so pad slot 0 is checked as the
            // input type whose value is 0.
            return GetDirection((ParisInputType)playerIndex, false) == Vector2.Zero;
        }

        /// <summary>
        /// The first button pressed on the pad this frame, 0 when none was.
        /// </summary>
        public Buttons ControllerPressedKey(int playerID)
        {
            int playerIndex = playerID;
            if (playerIndex > MAX_CONTROLLERS - 1)
            {
                playerIndex = (int)PlayerIndex.One;
            }
            foreach (Buttons button in Enum.GetValues(typeof(Buttons)))
            {
                if (IsButtonJustPressed(playerIndex, button))
                    return button;
            }
            // 0 is returned as an empty Buttons value, which callers have to test for.
            return 0;
        }

        #endregion

        #region MouseState
        public bool IsMouseLeftClicked()
        {
            return m_mouseState.LeftButton == ButtonState.Pressed;
        }

        public bool IsMouseLeftJustClicked()
        {
            // Edge tests compare against the snapshot from the previous Tick, or Reset, not the
            // previous call.
            return (m_mouseState.LeftButton == ButtonState.Pressed
                && m_mouseOldState.LeftButton == ButtonState.Released);
        }

        public bool IsCtrlPressed()
        {
            return IsKeyPressed(Keys.LeftControl) || IsKeyPressed(Keys.RightControl);
        }

        public bool IsMouseLeftJustReleased()
        {
            return (m_mouseState.LeftButton == ButtonState.Released
                && m_mouseOldState.LeftButton == ButtonState.Pressed);
        }

        public bool IsMouseRightClicked()
        {
            return m_mouseState.RightButton == ButtonState.Pressed;
        }

        public bool IsMouseRightJustClicked()
        {
            return (m_mouseState.RightButton == ButtonState.Pressed
                && m_mouseOldState.RightButton == ButtonState.Released);
        }

        public bool IsMouseRightJustReleased()
        {
            return (m_mouseState.RightButton == ButtonState.Released
                && m_mouseOldState.RightButton == ButtonState.Pressed);
        }

        /// <summary>
        /// The raw pixel delta is divided by the game scale: a delta of (10,-5) at GameScale 2
        /// gives (5,-2.5) in game units. After a recentring Tick, this is the offset from the
        /// screen centre.
        /// </summary>
        public Vector2 GetMouseDeltaPosition()
        {
            float fScale = Renderer.Singleton.GameScale;

            Vector2 vDeltaMousePos = new Vector2(m_mouseState.X - m_vOldMousePos.X, m_mouseState.Y - m_vOldMousePos.Y);

            return vDeltaMousePos / fScale;
        }

        private Vector2 GetRotatedPosition(Vector2 l_vPosition, DisplayOrientation l_orientation)
        {
            switch (l_orientation)
            {
                case DisplayOrientation.LandscapeRight:
                    return new Vector2(l_vPosition.Y, l_vPosition.X);

                case DisplayOrientation.Portrait:
                    return new Vector2(480 - l_vPosition.Y, l_vPosition.X);
            }

            return l_vPosition;
        }
        /// <summary>
        /// Converts window pixels to game units, for example x = 300 at GameScale 2 gives 150.
        /// </summary>
        public Vector2 GetMousePosition()
        {
            float fScale = Renderer.Singleton.GameScale;

            return new Vector2(m_mouseState.X / fScale, m_mouseState.Y / fScale);
        }

        /// <summary>
        /// After a frame where Tick recentred a hidden cursor, this returns the scaled screen
        /// centre rather than where the mouse last was.
        /// </summary>
        public Vector2 GetOldMousePosition()
        {
            float fScale = Renderer.Singleton.GameScale;

            return new Vector2(m_vOldMousePos.X / fScale, m_vOldMousePos.Y / fScale);
        }

        public bool MouseScrolledUp()
        {
            // Compares the cumulative wheel values of the last two snapshots, so any upward scroll
            // between Ticks counts once.
            return m_mouseState.ScrollWheelValue > m_mouseOldState.ScrollWheelValue;
        }

        public bool MouseScrolledDown()
        {
            return m_mouseState.ScrollWheelValue < m_mouseOldState.ScrollWheelValue;
        }
        #endregion

        /// <summary>
        /// Keyboard uses WASD, with W as +Y; pads use the d-pad, then the left stick. On each axis
        /// the first key or button checked wins, so A and D together give -1. Other input types
        /// return zero.
        /// </summary>
        public Vector2 GetDirection(ParisInputType i_controllerType, bool i_acceptRatio)
        {
            Vector2 direction = Vector2.Zero;

            if (i_controllerType == ParisInputType.Keyboard)
            {
                if (IsKeyPressed(Keys.A))
                {
                    direction.X = -1;
                }
                else if (IsKeyPressed(Keys.D))
                {
                    direction.X = 1;
                }

                if (IsKeyPressed(Keys.W))
                {
                    direction.Y = 1;
                }
                else if (IsKeyPressed(Keys.S))
                {
                    direction.Y = -1;
                }
            }
            else if (i_controllerType >= ParisInputType.Controller1 && i_controllerType <= ParisInputType.Controller4)
            {
                // The input type value is used directly as the pad array index, so Controller1
                // through Controller4 must map to slots 0 to 3.
                int index = (int)i_controllerType;

                if (m_gamePadState[index].IsButtonDown(Buttons.DPadLeft))
                {
                    direction.X = -1;
                }
                else if (m_gamePadState[index].IsButtonDown(Buttons.DPadRight))
                {
                    direction.X = 1;
                }
                if (m_gamePadState[index].IsButtonDown(Buttons.DPadUp))
                {
                    direction.Y = 1;
                }
                else if (m_gamePadState[index].IsButtonDown(Buttons.DPadDown))
                {
                    direction.Y = -1;
                }

                // A stick past the threshold overrides the d-pad on that axis: d-pad left (-1)
                // with stick X 0.8 gives 0.8 when analog, or 1 when digital. A stick within the
                // threshold leaves the d-pad value in place.
                Vector2 vPos = this.GetThumbsticks(index).Left;
                if (vPos.X < -INPUTMANAGER_THUMBSTICK_ACCEPTANCE)
                {
                    if (i_acceptRatio)
                        direction.X = (float)vPos.X;
                    else
                        direction.X = -1;
                }
                else if (vPos.X > INPUTMANAGER_THUMBSTICK_ACCEPTANCE)
                {
                    if (i_acceptRatio)
                        direction.X = (float)vPos.X;
                    else
                        direction.X = 1;
                }
                if (vPos.Y < -INPUTMANAGER_THUMBSTICK_ACCEPTANCE)
                {
                    if (i_acceptRatio)
                        direction.Y = (float)vPos.Y;
                    else
                        direction.Y = -1;
                }
                else if (vPos.Y > INPUTMANAGER_THUMBSTICK_ACCEPTANCE)
                {
                    if (i_acceptRatio)
                        direction.Y = (float)vPos.Y;
                    else
                        direction.Y = 1;
                }
            }
            return direction;
        }

        /// <summary>
        /// Same rules as GetDirection, but the keyboard uses the arrow keys and pads use only the
        /// right stick, with no d-pad.
        /// </summary>
        public Vector2 GetDirectionRightThumb(ParisInputType i_controllerType, bool i_acceptRatio)
        {
            Vector2 direction = Vector2.Zero;

            if (i_controllerType == ParisInputType.Keyboard)
            {
                if (IsKeyPressed(Keys.Left))
                {
                    direction.X = -1;
                }
                else if (IsKeyPressed(Keys.Right))
                {
                    direction.X = 1;
                }

                if (IsKeyPressed(Keys.Up))
                {
                    direction.Y = 1;
                }
                else if (IsKeyPressed(Keys.Down))
                {
                    direction.Y = -1;
                }
            }
            else if (i_controllerType >= ParisInputType.Controller1 && i_controllerType <= ParisInputType.Controller4)
            {
                int index = (int)i_controllerType;
                Vector2 vPos = this.GetThumbsticks(index).Right;
                if (vPos.X < -INPUTMANAGER_THUMBSTICK_ACCEPTANCE)
                {
                    if (i_acceptRatio)
                        direction.X = (float)vPos.X;
                    else
                        direction.X = -1;
                }
                else if (vPos.X > INPUTMANAGER_THUMBSTICK_ACCEPTANCE)
                {
                    if (i_acceptRatio)
                        direction.X = (float)vPos.X;
                    else
                        direction.X = 1;
                }
                if (vPos.Y < -INPUTMANAGER_THUMBSTICK_ACCEPTANCE)
                {
                    if (i_acceptRatio)
                        direction.Y = (float)vPos.Y;
                    else
                        direction.Y = -1;
                }
                else if (vPos.Y > INPUTMANAGER_THUMBSTICK_ACCEPTANCE)
                {
                    if (i_acceptRatio)
                        direction.Y = (float)vPos.Y;
                    else
                        direction.Y = 1;
                }
            }
            return direction;
        }

        /// <summary>
        /// Keyboard axes are set only for keys first pressed this frame. Pad axes are set when the
        /// digital direction is non-zero and differs from the one stored at the previous Tick, so
        /// going from (-1,0) to (1,0) reports X = 1, while holding (1,0) reports zero.
        /// </summary>
        public Vector2 GetDirectionJustPressed(ParisInputType i_controllerType)
        {
            Vector2 vResult = Vector2.Zero;
            if (i_controllerType == ParisInputType.Keyboard)
            {
                if (IsKeyJustPressed(Keys.A))
                {
                    vResult.X = -1;
                }
                else if (IsKeyJustPressed(Keys.D))
                {
                    vResult.X = 1;
                }

                if (IsKeyJustPressed(Keys.W))
                {
                    vResult.Y = 1;
                }
                else if (IsKeyJustPressed(Keys.S))
                {
                    vResult.Y = -1;
                }
            }
            else if (i_controllerType >= ParisInputType.Controller1 && i_controllerType <= ParisInputType.Controller4)
            {
                // This is recomputed from the current pad state rather than read from
                // m_gamePadDirection, so after ApplyInputFrame it follows the recorded buttons and
                // sticks.
                Vector2 direction = this.GetDirection(i_controllerType, false);

                int index = (int)i_controllerType;
                if (direction.X != 0 && direction.X != m_gamePadOldDirection[index].X)
                {
                    vResult.X = direction.X;
                }
                if (direction.Y != 0 && direction.Y != m_gamePadOldDirection[index].Y)
                {
                    vResult.Y = direction.Y;
                }
            }
            return vResult;
        }

        /// <summary>
        /// Ignored while the game is inactive, for non-pad input types, or when AllowRumble is off
        /// for that type. A new call overwrites any force and duration still running on that pad.
        /// </summary>
        public void SetRumble(ParisInputType i_controllerType, float i_force, float i_fDuration)
        {
            if (GameActive)
            {
                if (i_controllerType >= ParisInputType.Controller1 && i_controllerType <= ParisInputType.Controller4 && AllowRumble[(int)i_controllerType])
                {
                    int index = (int)i_controllerType;
                    m_gamePadRumbleForce[index] = i_force;
                    m_gamePadRumbleTimer[index] = i_fDuration;
               }
            }
        }

        /// <summary>
        /// Makes the stored position and snapshot match the cursor now, so the delta is zero until
        /// it moves. m_mouseOldState is not changed, so button edges still compare against the last
        /// Tick.
        /// </summary>
        public void ResetMouse()
        {
            m_vOldMousePos = new Vector2(Mouse.GetState().X, Mouse.GetState().Y);
            m_mouseState = Mouse.GetState();
        }

        /// <summary>
        /// Non-pad input types and pads with no settings entry both report Xbox360.
        /// </summary>
        public GamePadButtonType GetButtonType(ParisInputType i_controllerType)
        {
            if (i_controllerType >= ParisInputType.Controller1 && i_controllerType <= ParisInputType.Controller4)
            {
                if (GamePad.Settings[(int)i_controllerType] == null)
                    return GamePadButtonType.Xbox360;
                return GamePad.Settings[(int)i_controllerType].ButtonType;
            }
            return GamePadButtonType.Xbox360;
        }

        /// <summary>
        /// Players without a controller are skipped.
        /// </summary>
        public bool SomeoneUsingKeyboard()
        {
            foreach (PlayerInfo player in PlayerManager.Singleton.Players)
            {
                if (player.Controller != null && player.Controller.GetControllerType() == ParisInputType.Keyboard)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Pads are checked in order 0 to 3, so the lowest pad pressing Start wins. By operator
        /// precedence the keyboard branch is (Enter just pressed with neither Alt key held) or
        /// (mouse clicks allowed and a left click); either one returns Keyboard. Alt+Enter alone
        /// returns None.
        /// </summary>
        public ParisInputType SomeonePressedStart(bool i_bAllowMouseClick)
        {
            for (int i = 0; i <= 3; i++)
            {
                if (Singleton.IsButtonJustPressed(i, Buttons.Start)) { return (ParisInputType)i; }
            }
            if ((Singleton.IsKeyJustPressed(Keys.Enter) && !Singleton.IsKeyPressed(Keys.LeftAlt) && !Singleton.IsKeyPressed(Keys.RightAlt)
                || (i_bAllowMouseClick && Singleton.IsMouseLeftJustClicked())))
                return ParisInputType.Keyboard;
            return ParisInputType.None;
        }

        /// <summary>
        /// When i_bNotAnActivePlayer is set, a pad whose index equals some player's Input value is
        /// passed over and the search goes on to the next pad. The Enter and click path returns
        /// Keyboard without that check.
        /// </summary>
        public ParisInputType SomeonePressedA(bool i_bAllowMouseClick, bool i_bNotAnActivePlayer)
        {
            for (int i = 0; i <= 3; i++)
            {
                if (Singleton.IsButtonJustPressed(i, Buttons.A))
                {
                    bool bAlreadyPlaying = false;
                    if (i_bNotAnActivePlayer)
                    {
                        foreach (PlayerInfo player in PlayerManager.Singleton.Players)
                        {
                            if ((int)player.Input == i)
                                bAlreadyPlaying = true;
                        }
                    }
                    if (!bAlreadyPlaying)
                        return (ParisInputType)i;
                }
            }
            if ((Singleton.IsKeyJustPressed(Keys.Enter) && !Singleton.IsKeyPressed(Keys.LeftAlt) && !Singleton.IsKeyPressed(Keys.RightAlt)
                || (i_bAllowMouseClick && Singleton.IsMouseLeftJustClicked())))
                return ParisInputType.Keyboard;
            return ParisInputType.None;
        }

        /// <summary>
        /// On pads, only face buttons, Start, Back, shoulders and triggers count; d-pad and stick
        /// movement do not. On the keyboard every Keys value is tested, and on the mouse a left or
        /// right click counts.
        /// </summary>
        public bool SomeonePressedSomething()
        {
            for (int i = 0; i < 4; i++)
            {
                if (IsButtonJustPressed(i, Buttons.A)
                    || IsButtonJustPressed(i, Buttons.B)
                    || IsButtonJustPressed(i, Buttons.X)
                    || IsButtonJustPressed(i, Buttons.Y)
                    || IsButtonJustPressed(i, Buttons.Back)
                    || IsButtonJustPressed(i, Buttons.Start)
                    || IsButtonJustPressed(i, Buttons.LeftShoulder)
                    || IsButtonJustPressed(i, Buttons.RightShoulder)
                    || IsButtonJustPressed(i, Buttons.LeftTrigger)
                    || IsButtonJustPressed(i, Buttons.RightTrigger))
                {
                    return true;
                }
            }

            foreach (Keys key in Enum.GetValues(typeof(Keys)))
            {
                if (IsKeyJustPressed(key))
                {
                    return true;
                }
            }

            if (IsMouseLeftJustClicked()
                || IsMouseRightJustClicked())
            {
                return true;
            }
            return false;
        }
    }
}
