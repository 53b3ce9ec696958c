    /*
     * Turns raw input from the keyboard and mouse, up to four gamepads, or a Steam controller slot
     * into yes/no action queries and direction vectors for one player. Each query branches on
     * m_iControllerType: the keyboard path reads keys from Config and mostly returns false while
     * SuspendKeyboardController is set, the Steam path converts the type into a slot index and
     * asks SteamCtrlMgr for numbered buttons, and the remaining path asks InputManager about
     * gamepad buttons at m_iControllerIndex. The static per-player arrays QuickItemSettings and
     * AllowDoubleTapToRoll decide whether the D-pad or left stick moves the player or selects
     * items, and whether a double tap counts as a roll. SetController must run first to bind the
     * device. Tick must run each frame before Roll so its double-tap state machine can raise the
     * one-frame roll flag, and DidTributeCode is polled to follow a fixed twelve-entry input
     * sequence.
     */
    using System;
    using System.IO;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Input;
    using NLog;
    using Paris.Engine.System.Input;
    using Paris.Game.Data;
    using Paris.System.Input;
    #pragma warning disable 0660, 0661

namespace Paris.Game.Controller
{
    /// <summary>
    /// One instance serves one player's device. Until SetController is called it reads the first
    /// gamepad slot, index 0, because both device fields start at their defaults.
    /// </summary>
    public class PlayerController
        : MainController
    {
        //--------------------------------------------------------------------------------------------------------------
        // CONSTANTS    
        //--------------------------------------------------------------------------------------------------------------

        public const int PLAYERCONTROLLER_SPEED_LEVELS          = 3;
        /// <summary>
        /// Length of each double-tap window, in the same units as the i_fDeltaTime passed to Tick.
        /// Each stage of the tap sequence must finish before the timer runs out. At a delta of
        /// about 0.0167 per tick, a window lasts about six ticks.
        /// </summary>
        private const float DOUBLETAP_TIME = 0.1f;

        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Speed values indexed by level, where level 0 gives 60, level 1 gives 80 and level 2
        /// gives 100.
        /// </summary>
        private static readonly float[] PLAYERCONTROLLER_SPEED = { 60, 80, 100 };
        /// <summary>
        /// Config falls back to this shared instance when InputManager.KeyboardCfg is not an
        /// MKKeyboardConfig. The tribute sequence on keyboard also always reads its keys from this
        /// instance, so rebinding keys in the active config does not change that sequence.
        /// </summary>
        private static readonly PlayerController.MKKeyboardConfig DEFAULT_KEYCONFIG = new PlayerController.MKKeyboardConfig();
        private const float JOYCON_SIGHT_RESET_CLICK_TIME       = 0.25f; 
        /// <summary>
        /// The twelve gamepad buttons DidTributeCode expects, in order.
        /// GetCurrentKeyboardKeyForTributeCode maps each position 0 to 11 onto a keyboard key by
        /// hand, so reordering or resizing this array means changing that switch as well.
        /// </summary>
        public static readonly Buttons[] TRIBUTE_CODE = { Buttons.DPadLeft, Buttons.DPadLeft, Buttons.DPadLeft, Buttons.DPadRight, Buttons.DPadRight, Buttons.DPadRight, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadUp, Buttons.DPadDown, Buttons.Y, Buttons.A };

        //--------------------------------------------------------------------------------------------------------------
        // STATIC    
        //--------------------------------------------------------------------------------------------------------------

        public static bool SuspendKeyboardController { get; set; } // Hack so we don't get shit from keyboard

        /// <summary>
        /// One QuickItemMapping per gamepad index, four slots in all. Every slot starts as Off, the
        /// enum's zero value, which leaves both the D-pad and the left stick free for movement.
        /// </summary>
        private static QuickItemMapping[] ms_quickItemMapping   = new QuickItemMapping[4];
        /// <summary>
        /// One flag per player ID, indexed by the byte that Roll receives rather than by the
        /// controller index. Every flag starts false, so double-tap rolling is off until a caller
        /// enables it.
        /// </summary>
        private static bool[] ms_bAllowDoubleTapToRoll = new bool[4];
        /// <summary>
        /// The setter swaps out the whole array that every instance shares. A replacement needs an
        /// entry for every player ID later passed to Roll, or Roll will index past its end.
        /// </summary>
        public static bool[] AllowDoubleTapToRoll {
            get { return PlayerController.ms_bAllowDoubleTapToRoll; }
            set { PlayerController.ms_bAllowDoubleTapToRoll = value; }
        }

        /// <summary>
        /// GetDirection, SwitchItem and the four Select methods index this array with
        /// m_iControllerIndex, so a replacement must cover every gamepad index in use. Setting a
        /// slot to DPad or Thumbstick takes that control away from movement and hands it to item
        /// selection.
        /// </summary>
        public static QuickItemMapping[] QuickItemSettings
        {
          get => ms_quickItemMapping;
          set => ms_quickItemMapping = value;
        }

        /// <summary>
        /// The type test yields the configured instance only when KeyboardCfg is an
        /// MKKeyboardConfig. A null value or a config of any other type gives the shared default
        /// instead, so callers never get null here.
        /// </summary>
        public static MKKeyboardConfig Config => InputManager.KeyboardCfg is MKKeyboardConfig mkKeyboardConfig ? mkKeyboardConfig : PlayerController.DEFAULT_KEYCONFIG;


        /// <summary>
        /// Adds one key property per game action on top of the base keyboard config. SetConfigKey
        /// and GetConfigKey translate GameKeysData.GameKeys values to and from these properties,
        /// while the four camera keys are stored in the base class's right-thumb properties.
        /// </summary>
        public class MKKeyboardConfig : KeyboardConfig
        {
            public Keys Accept { get; set; }
            public Keys Cancel { get; set; }
            public Keys Jump { get; set; }
            public Keys Roll { get; set; }
            public Keys Reload { get; set; }
            public Keys Shoot { get; set; }
            public Keys Melee { get; set; }
            public Keys SubMenu { get; set; }
            public Keys StartMenu { get; set; }
            public Keys SpeakMenu { get; set; }
            public Keys SwitchToGun { get; set; }
            public Keys SwitchToTransceiver { get; set; }
            public Keys SwitchToLeftItemSlot { get; set; }
            public Keys SwitchToRightItemSlot { get; set; }
            public Keys MenuUp { get; set; }
            public Keys MenuLeft { get; set; }
            public Keys MenuDown { get; set; }
            public Keys MenuRight { get; set; }
            public Keys MenuAction { get; set; }
            public Keys ShowInventory { get; set; }

            /// <summary>
            /// Runs the base reset first and then assigns the defaults, so these values win over
            /// anything the base sets for the same properties. Some actions share a key by default:
            /// K is both Accept and Jump, L is both Cancel and Roll, Space is both Reload and
            /// MenuAction, and Enter is both Start and SubMenu. One press of a shared key therefore
            /// satisfies both queries in the same frame.
            /// </summary>
            public override void Reset()
            {
                base.Reset();
                Start = Keys.Enter;
                Melee = Keys.I;
                Accept = Keys.K;
                Cancel = Keys.L;
                Jump = Keys.K;
                Roll = Keys.L;
                Reload = Keys.Space;
                StartMenu = Keys.Escape;
                SubMenu = Keys.Enter;
                SpeakMenu = Keys.LeftShift;
                Shoot = Keys.J;
                SwitchToGun = Keys.R;
                SwitchToTransceiver = Keys.F;
                SwitchToLeftItemSlot = Keys.C;
                SwitchToRightItemSlot = Keys.V;
                MenuUp = Keys.W;
                MenuLeft = Keys.A;
                MenuDown = Keys.S;
                MenuRight = Keys.D;
                MenuAction = Keys.Space;
                ShowInventory = Keys.P;
            }

            // This only works for the properties that actually have assigned config to them.
            public override void SetConfigKey(BaseGameKeys i_gameKey, Keys i_key)
            {
                // The base class records the binding first. The switch below then mirrors it onto
                // the matching property here, so a game key without a case is handled by the base
                // call alone.
                base.SetConfigKey(i_gameKey, i_key);
                // The incoming base key is cast to the game's own key enum, so the numbering of
                // i_gameKey must follow GameKeysData.GameKeys for the right case to match.
                switch ((GameKeysData.GameKeys)i_gameKey)
                {
                    case GameKeysData.GameKeys.Confirm:
                        Accept = i_key;
                        break;
                    case GameKeysData.GameKeys.Cancel:
                        Cancel = i_key;
                        break;
                    case GameKeysData.GameKeys.Jump:
                        Jump = i_key;
                        break;
                    case GameKeysData.GameKeys.ShowInventory:
                        ShowInventory = i_key;
                        break;
                    case GameKeysData.GameKeys.Shoot:
                        Shoot = i_key;
                        break;
                    case GameKeysData.GameKeys.Roll:
                        Roll = i_key;
                        break;
                    case GameKeysData.GameKeys.Melee:
                        Melee = i_key;
                        break;
                    case GameKeysData.GameKeys.Reload:
                        Reload = i_key;
                        break;
                    case GameKeysData.GameKeys.StartMenu:
                        StartMenu = i_key;
                        break;
                    case GameKeysData.GameKeys.SubMenu:
                        SubMenu = i_key;
                        break;
                    case GameKeysData.GameKeys.SpeakMenu:
                        SpeakMenu = i_key;
                        break;
                    case GameKeysData.GameKeys.SwitchToGun:
                        SwitchToGun = i_key;
                        break;
                    case GameKeysData.GameKeys.SwitchToTransceiver:
                        SwitchToTransceiver = i_key;
                        break;
                    case GameKeysData.GameKeys.SwitchToLeftItemSlot:
                        SwitchToLeftItemSlot = i_key;
                        break;
                    case GameKeysData.GameKeys.SwitchToRightItemSlot:
                        SwitchToRightItemSlot = i_key;
                        break;
                    case GameKeysData.GameKeys.MenuUp:
                        MenuUp = i_key;
                        break;
                    case GameKeysData.GameKeys.MenuLeft:
                        MenuLeft = i_key;
                        break;
                    case GameKeysData.GameKeys.MenuDown:
                        MenuDown = i_key;
                        break;
                    case GameKeysData.GameKeys.MenuRight:
                        MenuRight = i_key;
                        break;
                    case GameKeysData.GameKeys.MenuAction:
                        MenuAction = i_key;
                        break;
                    // The four camera bindings go into the base right-thumb key properties rather
                    // than into properties declared in this class.
                    case GameKeysData.GameKeys.CameraUp:
                        RightThumbUp = i_key;
                        break;
                    case GameKeysData.GameKeys.CameraLeft:
                        RightThumbLeft = i_key;
                        break;
                    case GameKeysData.GameKeys.CameraDown:
                        RightThumbDown = i_key;
                        break;
                    case GameKeysData.GameKeys.CameraRight:
                        RightThumbRight = i_key;
                        break;
                }
            }

            /// <summary>
            /// Handles the same set of game keys as SetConfigKey, so a key stored through that
            /// method reads back unchanged. The base lookup runs first, but its result is returned
            /// only when no case matches.
            /// </summary>
            public override Keys GetConfigKey(BaseGameKeys i_gameKey)
            {
                var ret = base.GetConfigKey(i_gameKey);
                switch ((GameKeysData.GameKeys)i_gameKey)
                {
                    case GameKeysData.GameKeys.Confirm:
                        return Accept;
                    case GameKeysData.GameKeys.Cancel:
                        return Cancel;
                    case GameKeysData.GameKeys.Jump:
                        return Jump;
                    case GameKeysData.GameKeys.Shoot:
                        return Shoot;
                    case GameKeysData.GameKeys.Roll:
                        return Roll;
                    case GameKeysData.GameKeys.Melee:
                        return Melee;
                    case GameKeysData.GameKeys.ShowInventory:
                        return ShowInventory;
                    case GameKeysData.GameKeys.Reload:
                        return Reload;
                    case GameKeysData.GameKeys.StartMenu:
                        return StartMenu;
                    case GameKeysData.GameKeys.SubMenu:
                        return SubMenu;
                    case GameKeysData.GameKeys.SpeakMenu:
                        return SpeakMenu;
                    case GameKeysData.GameKeys.SwitchToGun:
                        return SwitchToGun;
                    case GameKeysData.GameKeys.SwitchToTransceiver:
                        return SwitchToTransceiver;
                    case GameKeysData.GameKeys.SwitchToLeftItemSlot:
                        return SwitchToLeftItemSlot;
                    case GameKeysData.GameKeys.SwitchToRightItemSlot:
                        return SwitchToRightItemSlot;
                    case GameKeysData.GameKeys.MenuUp:
                        return MenuUp;
                    case GameKeysData.GameKeys.MenuLeft:
                        return MenuLeft;
                    case GameKeysData.GameKeys.MenuDown:
                        return MenuDown;
                    case GameKeysData.GameKeys.MenuRight:
                        return MenuRight;
                    case GameKeysData.GameKeys.MenuAction:
                        return MenuAction;
                    case GameKeysData.GameKeys.CameraUp:
                        return RightThumbUp;
                    case GameKeysData.GameKeys.CameraLeft:
                        return RightThumbLeft;
                    case GameKeysData.GameKeys.CameraDown:
                        return RightThumbDown;
                    case GameKeysData.GameKeys.CameraRight:
                        return RightThumbRight;
                }
                return ret;
            }

        }

        /// <summary>
        /// Off leaves both the D-pad and the left stick moving the player. DPad turns the D-pad
        /// into item selection, with up for the gun, left and right for the two item slots and down
        /// for the transceiver, and it stops the D-pad from moving the player. Thumbstick does the
        /// same for the left stick, which selects once it is pushed past 0.5.
        /// </summary>
        public enum QuickItemMapping
        {
            Off = 0,
            DPad = 1,
            Thumbstick = 2,
        }


        //--------------------------------------------------------------------------------------------------------------
        // MEMBER    
        //--------------------------------------------------------------------------------------------------------------

        private ParisInputType m_iControllerType    = ParisInputType.Controller1;
        /// <summary>
        /// Set by SetController from GetPlayerIndex, so a gamepad type gives a value from 0 to 3.
        /// Gamepad button queries use it, and it also indexes QuickItemSettings.
        /// </summary>
        private int m_iControllerIndex              = 0; // gamepad index

        /// <summary>
        /// Records which side the first tap was on, true for right. The second tap must be on the
        /// same side to count.
        /// </summary>
        private bool m_bDoubleTapRight              = false;
        /// <summary>
        /// Stage of the double-tap state machine in Tick. 0 means idle, 1 means the first press is
        /// held, and 2 means that press was released and the second is awaited.
        /// </summary>
        private int m_iDirDoubleTapStep             = 0;
        /// <summary>
        /// Time left to finish the current stage. It counts down only while above zero, and
        /// reaching zero sends the machine back to stage 0.
        /// </summary>
        private float m_fDoubleTapTimer             = 0.0f;
        /// <summary>
        /// True only for the Tick in which a double tap completes. The next Tick clears it, so Roll
        /// sees it for a single frame.
        /// </summary>
        private bool m_bDoubleTappedDirection       = false;

        /// <summary>
        /// Number of TRIBUTE_CODE entries matched so far, from 0 to 11. A wrong press or a finished
        /// sequence puts it back to 0.
        /// </summary>
        private int m_iTributeCodeStep = 0;

        private bool ms_initialized = false;

        //--------------------------------------------------------------------------------------------------------------
        // CONSTRUCT / TEARDOWN    
        //--------------------------------------------------------------------------------------------------------------

        public PlayerController()
        {
            if (!ms_initialized)
            {
                // Sets all four shared double-tap-to-roll flags to false.
                for (var i = 0; i < 4; ++i)
                    ms_bAllowDoubleTapToRoll[i] = false;
                
                ms_initialized = true;
            }

            // The flag is static, so constructing any controller turns keyboard reading back on
            // for every instance.
            SuspendKeyboardController = false;
        }

        //--------------------------------------------------------------------------------------------------------------
        // POLYMORPHISM    
        //--------------------------------------------------------------------------------------------------------------

        public override ParisInputType GetControllerType()
        {
            return m_iControllerType;
        }

        public override GamePadButtonType GetButtonType()
        {
            // The button type depends on which device slot this controller is bound to, so the
            // lookup goes through InputManager with m_iControllerType.
            return InputManager.Singleton.GetButtonType(m_iControllerType);
        }

        /// <summary>
        /// Lets the base class write its fields first and then appends exactly one direction byte,
        /// so a reader must consume them in that order. When i_bZeroOut is set, the byte still gets
        /// written but encodes the zero vector, which keeps the packet size the same in both cases.
        /// </summary>
        public override void WritePacket( BinaryWriter i_packetWriter, bool i_bZeroOut )
        {
            base.WritePacket(i_packetWriter, i_bZeroOut);

            Vector2 dir = Vector2.Zero;
            if ( !i_bZeroOut )
            {
                // Passing false keeps the mouse fallback in GetDirection out of the packet, so
                // only device directions filtered by QuickItemSettings are sent.
                dir = GetDirection(false); // get the raw, unmapped direction
            }

            // only write out direction, timer doubles stay on this side of the fence
            i_packetWriter.Write( DirToByte(dir) );
        }

        /// <summary>
        /// Only the four gamepad types can report a disconnection, through InputManager at
        /// m_iControllerIndex. The keyboard and Steam slots fall through to false.
        /// </summary>
        public override bool Disconnected()
        {
            switch ( m_iControllerType )
            {
                case ParisInputType.Controller1:
                case ParisInputType.Controller2:
                case ParisInputType.Controller3:
                case ParisInputType.Controller4:
                    return InputManager.Singleton.IsDisconnected(m_iControllerIndex);
                default:
                    break;
            }
            
            return false;
        }

        //--------------------------------------------------------------------------------------------------------------
        // POLYMORPHISM - CONTROL CONNECTION    
        //--------------------------------------------------------------------------------------------------------------

        public override PlayerIndex GetPlayerIndex()
        {
            // Converts Controller1 to Controller4 into PlayerIndex by offset, which relies on the
            // four values being consecutive in ParisInputType. For example, Controller3 minus
            // Controller1 is 2, which is PlayerIndex.Three. Every other type uses the base result.
            if( m_iControllerType >= ParisInputType.Controller1 && m_iControllerType <= ParisInputType.Controller4 )
            {
                return (PlayerIndex)( m_iControllerType - ParisInputType.Controller1 );
            }

            return base.GetPlayerIndex();
        }

        public override void SetController(ParisInputType i_iControllerType)
        {
            // The type must be stored before GetPlayerIndex runs, because that method reads
            // m_iControllerType. The index is cached here, so a change of device must go through
            // this method to keep the two fields in step.
            m_iControllerType = i_iControllerType;
            m_iControllerIndex = (int)GetPlayerIndex();
        }

        //--------------------------------------------------------------------------------------------------------------
        // POLYMORPHISM - CONTROL READ    
        //--------------------------------------------------------------------------------------------------------------

        public override Vector2 GetMenuDirection(bool i_bJust)
        {
            // Menu navigation uses the Menu* keys on keyboard and Steam buttons 18 to 21 on Steam
            // slots. i_bJust chooses between press edges and held state. Up is +Y and down is −Y.
            // On each axis the first key tested wins, so holding up and down together gives up,
            // and holding left and right together gives left. Every other device type goes to
            // InputManager's directional helpers.
            if (m_iControllerType == ParisInputType.Keyboard)
            {
                Vector2 dir = Vector2.Zero;
                if (i_bJust)
                {
                    if ( InputManager.Singleton.IsKeyJustPressed(Config.MenuUp) )
                        dir.Y = 1.0f;
                    else if ( InputManager.Singleton.IsKeyJustPressed(Config.MenuDown) )
                        dir.Y = -1.0f;

                    if ( InputManager.Singleton.IsKeyJustPressed(Config.MenuLeft) )
                        dir.X = -1.0f;
                    else if ( InputManager.Singleton.IsKeyJustPressed(Config.MenuRight) )
                        dir.X = 1.0f;
                }
                else
                {
                    if ( InputManager.Singleton.IsKeyPressed(Config.MenuUp) )
                        dir.Y = 1.0f;
                    else if ( InputManager.Singleton.IsKeyPressed(Config.MenuDown) )
                        dir.Y = -1.0f;

                    if ( InputManager.Singleton.IsKeyPressed(Config.MenuLeft) )
                        dir.X = -1.0f;
                    else if ( InputManager.Singleton.IsKeyPressed(Config.MenuRight) )
                        dir.X = 1.0f;
                }

                return dir;
            }
                // Steam Controller mapping
                else if (m_iControllerType >= ParisInputType.SteamCtrl1 

                && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                // The Steam slot index is the type's offset from SteamCtrl1, so SteamCtrl3 gives
                // slot 2. Buttons 18 and 19 set Y to +1 and −1, and buttons 20 and 21 set X to −1
                // and +1, with the same priority as the keyboard branch.
                Vector2 dir = Vector2.Zero;
                if (i_bJust)
                {

                    if (InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 18))
                        dir.Y = 1.0f;
                    else if (InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 19))
                        dir.Y = -1.0f;

                    if (InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 20))
                        dir.X = -1.0f;
                    else if (InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 21))
                        dir.X = 1.0f;
                }
                else
                {
                    if (InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 18))
                        dir.Y = 1.0f;
                    else if (InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 19))
                        dir.Y = -1.0f;

                    if (InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 20))
                        dir.X = -1.0f;
                    else if (InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 21))
                        dir.X = 1.0f;
                }

                return dir;
            }
            else if (i_bJust)
                return InputManager.Singleton.GetDirectionJustPressed(m_iControllerType);
            else
                return InputManager.Singleton.GetDirection(m_iControllerType, false);
        }

        /// <summary>
        /// On gamepads the result is digital, each axis being −1, 0 or 1. The D-pad is read first
        /// and the left stick second, so a stick pushed past the threshold overrides the D-pad on
        /// that axis. For example, holding D-pad up with the stick at (0.7, −0.3) gives (1, 1): X
        /// comes from the stick, and Y keeps the D-pad's value because 0.3 is below 0.5. Other
        /// device types get their vector from InputManager.
        /// </summary>
        public override Vector2 GetDirection(bool i_bGetMouseDelta)
        {
            Vector2 dir = Vector2.Zero;
            float mouse_ret_mod = 1.0f;

            if ( m_iControllerType >= ParisInputType.Controller1 && m_iControllerType <= ParisInputType.Controller4 )
            {
                // Under the DPad mapping the D-pad is kept for item selection, so it adds nothing
                // to movement.
                if (QuickItemSettings[(int) m_iControllerIndex] != QuickItemMapping.DPad)
                {
                    if ( InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.DPadLeft ) )
                        dir.X = -1.0f;
                    else if ( InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.DPadRight ) )
                        dir.X = 1.0f;

                    if ( InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.DPadUp ) )
                            dir.Y = 1.0f;
                    else if ( InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.DPadDown ) )
                        dir.Y = -1.0f;
                }

                // Under the Thumbstick mapping the left stick is kept for item selection, so it
                // adds nothing to movement.
                if (QuickItemSettings[(int)m_iControllerIndex] != QuickItemMapping.Thumbstick)
                {
                    Vector2 thumb = InputManager.Singleton.GetThumbsticks(m_iControllerIndex).Left;
                    // Stick values with a magnitude below 0.5 leave the axis as it is. At or above
                    // 0.5 the axis snaps to ±1, with Math.Sign giving the side.
                    if (Math.Abs(thumb.X) >= 0.5f)
                    {
                        dir.X = 1.0f * Math.Sign(thumb.X);
                    }

                    if (Math.Abs(thumb.Y) >= 0.5f)
                    {
                        dir.Y = 1.0f * Math.Sign(thumb.Y);
                    }
                }
            }
            else
                dir = InputManager.Singleton.GetDirection( m_iControllerType, true );

            // The mouse fills in only for the keyboard type, and only when the keys produced no
            // direction, so keys always take priority over the mouse.
            if ( i_bGetMouseDelta && m_iControllerType == ParisInputType.Keyboard && dir == Vector2.Zero)
            {
                dir = InputManager.Singleton.GetMouseDeltaPosition();
                // Screen Y grows downward, but in these vectors +Y means up, as in
                // GetMenuDirection. The mouse delta is flipped to match.
                dir.Y = -dir.Y;
            }

            return dir * mouse_ret_mod;
        } 

        /// <summary>
        /// A Steam slot whose current action set is 1 reads its sight from analog input 2. Other
        /// Steam action sets, and every other device, use InputManager's right-thumb direction.
        /// </summary>
        public override Vector2 GetSightDirection()
        {

            if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                if (InputManager.Singleton.SteamCtrlMgr.GetCurrentActionSet((int)m_iControllerType - (int)ParisInputType.SteamCtrl1) == 1)
                    return InputManager.Singleton.SteamCtrlMgr.GetAnalog((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 2, false);
            }
            return InputManager.Singleton.GetDirectionRightThumb( m_iControllerType, false );
        }

        public override Vector2 GetMouseDelta()
        {
            return InputManager.Singleton.GetMouseDeltaPosition();
        }

        /// <summary>
        /// The base tick runs first. The one-frame roll flag is cleared before anything else, so it
        /// is false in menus and on every frame after the one that set it. While i_bInMenu is true
        /// the double-tap machine does not advance and its timer is held.
        /// </summary>
        public override void Tick(float i_fDeltaTime, bool i_bInMenu)
        {
            base.Tick(i_fDeltaTime, i_bInMenu);
            m_bDoubleTappedDirection = false;

            if ( !i_bInMenu)
            {
                // The tap check reads the same filtered direction as movement. D-pad taps under
                // the DPad mapping, or stick flicks under the Thumbstick mapping, therefore never
                // count as taps. Only the X axis matters here.
                Vector2 dir = GetDirection(false);

                // timeout double taps
                if ( m_fDoubleTapTimer > 0.0f )
                {
                    // The timeout is checked before the switch below. If a press is still held
                    // when the window runs out, case 0 re-arms in the same Tick with a fresh
                    // window, so a long hold never counts as a double tap.
                    m_fDoubleTapTimer -= i_fDeltaTime;
                    if ( m_fDoubleTapTimer <= 0.0f )
                    {
                        m_iDirDoubleTapStep = 0;
                        m_fDoubleTapTimer = 0.0f;
                    }
                }

                // direction double tap detection
                switch (m_iDirDoubleTapStep)
                {
                    // Any horizontal input starts a sequence and remembers its side.
                    case 0:
                        if (dir.X != 0)
                        {
                            m_bDoubleTapRight = dir.X > 0;
                            m_fDoubleTapTimer = PlayerController.DOUBLETAP_TIME;
                            ++m_iDirDoubleTapStep;
                        }
                        break;
                    // The first press must be released within the window. The release then opens a
                    // new window of the same length for the second press.
                    case 1:
                        if (dir.X == 0)
                        {
                            m_fDoubleTapTimer = PlayerController.DOUBLETAP_TIME;
                            ++m_iDirDoubleTapStep;
                        }
                        break;
                    // Only a press on the same side completes the double tap. A press on the other
                    // side is ignored until the timer expires, and after that case 0 starts over
                    // from that side. For example, with deltas of 0.02: a right press arms stage
                    // 1, a release on the next tick moves to stage 2, and a right press on the
                    // tick after sets the flag.
                    case 2:
                        if ( dir.X != 0 && m_bDoubleTapRight == dir.X > 0 )
                        {
                            m_iDirDoubleTapStep = 0;
                            m_fDoubleTapTimer = 0.0f;
                            m_bDoubleTappedDirection = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Reacts to the press edge, while PowerJump reports the held state of the same inputs: the
        /// Jump key on keyboard, button 5 on Steam slots, and A on gamepads. A is used even when
        /// SwapAcceptCancel is set. The last branch covers every type that is neither keyboard nor
        /// Steam.
        /// </summary>
        public override bool Jump()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.Jump );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                if (InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 5))
                    return true;
            }

            // controller support
            else
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.A );
            }

            return false;
        }

        /// <summary>
        /// Right stick click on gamepad types and button 17 on Steam slots. The keyboard type
        /// always gets false.
        /// </summary>
        public override bool ResetSight()
        {
            if ( m_iControllerType >= ParisInputType.Controller1 && m_iControllerType <= ParisInputType.Controller4 )
                return InputManager.Singleton.IsButtonJustPressed( (int) m_iControllerType, Buttons.RightStick );

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                    return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 17);
            }
            return false;
        }

        /// <summary>
        /// Help, Overwrite and Abandon all read the same inputs: the MenuAction key on keyboard,
        /// button 25 on Steam slots, and Y on gamepads. A caller that checks more than one of them
        /// in the same frame sees them fire together.
        /// </summary>
        public override bool Help()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.MenuAction );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 25);
            }
            // controller support
            else
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.Y );
            }

            return false;
        }

        /// <summary>
        /// Unlike Help and Abandon, the gamepad branch here reads Y's held state, so it stays true
        /// for as long as Y is held. The keyboard and Steam branches still react only to the press
        /// edge.
        /// </summary>
        public override bool Overwrite()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.MenuAction );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 25);
            }

            // controller support
            else
            {
                return InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.Y );
            }

            return false;
        }

        public override bool Abandon()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.MenuAction );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 25);
            }
            // controller support
            else
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.Y );
            }

            return false;
        }

        /// <summary>
        /// Held state of the jump inputs, so it stays true for every frame of a hold, while Jump
        /// fires once per press.
        /// </summary>
        public override bool PowerJump()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyPressed( Config.Jump );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                if (InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 5))
                    return true;
            }

            // controller support
            else
            {
                return InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.A );
            }

            return false;
        }

        public override bool Roll(byte i_playerID)
        {
            // The double-tap result is checked first, independent of device type and
            // SuspendKeyboardController, and only when this player's flag allows it. i_playerID
            // indexes the shared flag array, which is created with four entries.
            if ( m_bDoubleTappedDirection && ms_bAllowDoubleTapToRoll[i_playerID] )
                return true;

            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.Roll );
            }

            // steam controller support
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                if (InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 6))
                    return true;
            }

            // controller support
            else
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.B );
            }

            return false;
        }

        /// <summary>
        /// Press edge of the Reload key, Steam button 7, or the gamepad right shoulder.
        /// </summary>
        public override bool Reload()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.Reload );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 7);
            }

            // controller support
            else
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.RightShoulder );
            }

            return false;
        }

        /// <summary>
        /// Held state of the ShowInventory key, Steam button 11, or the gamepad left shoulder.
        /// SwitchItem uses it as the Steam fallback.
        /// </summary>
        public override bool ShowInventory()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyPressed( Config.ShowInventory );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 11);
            }

            // controller support
            else
            {
                return InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.LeftShoulder );
            }

            return false;
        }

        /// <summary>
        /// True while any input that switches items is held, not only on its press edge. On
        /// keyboard these are ShowInventory and the four Switch keys. On Steam slots they are
        /// buttons 12 to 15, the same ones the four Select methods use, plus the inventory button.
        /// On gamepads they are any direction on the control that QuickItemSettings reserves, plus
        /// the left shoulder.
        /// </summary>
        public override bool SwitchItem()
        {
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                {
                    return ( InputManager.Singleton.IsKeyPressed( Config.ShowInventory )
                         || InputManager.Singleton.IsKeyPressed( Config.SwitchToGun )
                         || InputManager.Singleton.IsKeyPressed( Config.SwitchToLeftItemSlot )
                         || InputManager.Singleton.IsKeyPressed( Config.SwitchToRightItemSlot ) )
                        || InputManager.Singleton.IsKeyPressed( Config.SwitchToTransceiver );
                }
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                if ((InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 12)
                        || InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 13)
                        || InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 14))
                        || InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 15))

                    return true;

                return ShowInventory();
            }

            else
            {
                // The D-pad is rebuilt here because GetDirection leaves it out under the DPad
                // mapping. Any direction held counts.
                if ( QuickItemSettings[(int) m_iControllerIndex] == QuickItemMapping.DPad )
                {
                    Vector2 dir = Vector2.Zero;
                    if ( InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.DPadLeft ) )
                        dir.X = -1.0f;
                    else if ( InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.DPadRight ) )
                        dir.X = 1.0f;

                    if ( InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.DPadUp ) )
                        dir.Y = 1.0f;
                    else if ( InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.DPadDown ) )
                        dir.Y = -1.0f; 
                    if ( dir.Length() > 0 )
                        return true;
                }

                // Uses the same 0.5 stick threshold as GetDirection, so each push that selects an
                // item is one that GetDirection leaves out of movement.
                if (QuickItemSettings[(int)m_iControllerIndex] == QuickItemMapping.Thumbstick)
                {
                    Vector2 dir = Vector2.Zero;
                    Vector2 thumb = InputManager.Singleton.GetThumbsticks(m_iControllerIndex).Left;
                    if (Math.Abs(thumb.X) >= 0.5f)
                    {
                        dir.X = 1.0f * Math.Sign(thumb.X);
                    }

                    if (Math.Abs(thumb.Y) >= 0.5f)
                    {
                        dir.Y = 1.0f * Math.Sign(thumb.Y);
                    }
                    if ( dir.Length() > 0 )
                        return true;
                }

                return InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.LeftShoulder );
            }

            return false;
        }

        /// <summary>
        /// Up on the reserved control selects the gun. On keyboard it is the SwitchToGun key, and
        /// on Steam slots button 12. Under the DPad mapping only the press edge counts. Under
        /// Thumbstick the result stays true on every frame that the stick Y is at or above 0.5.
        /// With Off, the gamepad result comes from the base class.
        /// </summary>
        public override bool SelectGun()
        {
            if ( m_iControllerType == ParisInputType.Keyboard )
                return InputManager.Singleton.IsKeyJustPressed( Config.SwitchToGun );

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 12);
            }

            if ( m_iControllerType >= ParisInputType.Controller1 && m_iControllerType <= ParisInputType.Controller4 )
            {
                if (QuickItemSettings[(int)m_iControllerIndex] == QuickItemMapping.DPad)
                    return InputManager.Singleton.IsButtonJustPressed(m_iControllerIndex, Buttons.DPadUp);
                if ( QuickItemSettings[(int) m_iControllerIndex] == QuickItemMapping.Thumbstick)
                    return InputManager.Singleton.GetThumbsticks((int) m_iControllerIndex).Left.Y >= 0.5f;   
            }
            return base.SelectGun();
        }

        /// <summary>
        /// Left on the reserved control selects the left item slot, matching SwitchToLeftItemSlot
        /// on keyboard and button 14 on Steam slots. Under the Thumbstick mapping it stays true on
        /// every frame that the stick X is at or below −0.5.
        /// </summary>
        public override bool SelectLeftItem()
        {
            if ( m_iControllerType == ParisInputType.Keyboard )
                return InputManager.Singleton.IsKeyJustPressed( Config.SwitchToLeftItemSlot );

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 14);
            }

            if ( m_iControllerType >= ParisInputType.Controller1 && m_iControllerType <= ParisInputType.Controller4 )
            {
                if (QuickItemSettings[(int)m_iControllerIndex] == QuickItemMapping.DPad)
                    return InputManager.Singleton.IsButtonJustPressed(m_iControllerIndex, Buttons.DPadLeft);
                if ( QuickItemSettings[(int) m_iControllerIndex] == QuickItemMapping.Thumbstick)
                    return InputManager.Singleton.GetThumbsticks((int) m_iControllerIndex).Left.X <= -0.5f;   
            }
            return base.SelectLeftItem();
        }

        /// <summary>
        /// Right on the reserved control selects the right item slot, matching
        /// SwitchToRightItemSlot on keyboard and button 15 on Steam slots. Under the Thumbstick
        /// mapping it stays true on every frame that the stick X is at or above 0.5.
        /// </summary>
        public override bool SelectRightItem()
        {
            if ( m_iControllerType == ParisInputType.Keyboard )
                return InputManager.Singleton.IsKeyJustPressed( Config.SwitchToRightItemSlot );

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 15);
            }

            if ( m_iControllerType >= ParisInputType.Controller1 && m_iControllerType <= ParisInputType.Controller4 )
            {
                if (QuickItemSettings[(int)m_iControllerIndex] == QuickItemMapping.DPad)
                    return InputManager.Singleton.IsButtonJustPressed(m_iControllerIndex, Buttons.DPadRight);
                if ( QuickItemSettings[(int) m_iControllerIndex] == QuickItemMapping.Thumbstick)
                    return InputManager.Singleton.GetThumbsticks((int) m_iControllerIndex).Left.X >= 0.5f;     
            }
            return base.SelectRightItem();
        }

        /// <summary>
        /// Down on the reserved control selects the transceiver, matching SwitchToTransceiver on
        /// keyboard and button 13 on Steam slots. Under the Thumbstick mapping it stays true on
        /// every frame that the stick Y is at or below −0.5.
        /// </summary>
        public override bool SelectTransceiver()
        {
            if ( m_iControllerType == ParisInputType.Keyboard )
                return InputManager.Singleton.IsKeyJustPressed( Config.SwitchToTransceiver );

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 13);
            }

            if ( m_iControllerType >= ParisInputType.Controller1 && m_iControllerType <= ParisInputType.Controller4 )
            {
                if (QuickItemSettings[(int)m_iControllerIndex] == QuickItemMapping.DPad)
                    return InputManager.Singleton.IsButtonJustPressed(m_iControllerIndex, Buttons.DPadDown);
                if ( QuickItemSettings[(int) m_iControllerIndex] == QuickItemMapping.Thumbstick)
                    return InputManager.Singleton.GetThumbsticks((int) m_iControllerIndex).Left.Y <= -0.5f;   
            }
            return base.SelectTransceiver();
        }

        /// <summary>
        /// On gamepads a press of either trigger opens the menu. The left trigger is also
        /// SwapColor's input, so one press of it satisfies both queries.
        /// </summary>
        public override bool ShowQuickLineMenu()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.SpeakMenu );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 10);
            }
            // controller support
            else
            {
                return ( InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.LeftTrigger )
                         || InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.RightTrigger ));
            }

            return false;
        }

        public override bool UseItem(bool i_bCanBeHeld)
        {
            // UseItem needs Y at or below zero and DropItem needs Y above zero, and both read the
            // same fire input. In one frame the same press yields at most one of the two. Because
            // the test uses GetDirection(false), D-pad up under the DPad mapping does not count as
            // up.
            if ( GetDirection(false).Y <= 0.0f )
            {
                if ( m_iControllerType == ParisInputType.Keyboard )
                {
                    if ( !SuspendKeyboardController )
                    {
                        // When the item can be held, the held state of the fire input is used;
                        // otherwise only its press edge counts.
                        if ( i_bCanBeHeld )
                            return InputManager.Singleton.IsKeyPressed( Config.Shoot );
                        return InputManager.Singleton.IsKeyJustPressed( Config.Shoot );
                    }
                }

                // steam controller
                else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
                {
                    if (i_bCanBeHeld)
                        return InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 4);
                    return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 4);
                }
                else
                {
                    if ( i_bCanBeHeld )
                        return InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.X );
                    return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.X );
                }
            }

            return false;
        }

        public override bool DropItem()
        {
            // Complement of UseItem: the same fire input counts as a drop only while the direction
            // points up, and only on the press edge.
            if ( GetDirection(false).Y > 0.0f )
            {
                if ( m_iControllerType == ParisInputType.Keyboard )
                {
                    if ( !SuspendKeyboardController )
                        return InputManager.Singleton.IsKeyJustPressed( Config.Shoot );
                }

                // steam controller
                else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
                {
                    return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 4);
                }
                else
                {
                    return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.X );
                }
            }

            return false;
        }

        public override bool Pickup()
        {
            // A pickup is a fresh press of down, judged by GetDirectionJustPressed alone.
            // QuickItemSettings does not filter it, unlike GetDirection.
            return JustPressedDown();
        }        

        /// <summary>
        /// Automatic shots use the held state of the fire input, so they repeat every frame. Any
        /// other shot type needs a new press. The fire input is the Shoot key, Steam button 4 or
        /// gamepad X, the same input UseItem, Talk and AbandonRevive read.
        /// </summary>
        public override bool Shoot(ShotType i_shotType)
        {
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                {
                    if ( i_shotType == ShotType.Automatic )
                        return InputManager.Singleton.IsKeyPressed( Config.Shoot );
                    return InputManager.Singleton.IsKeyJustPressed( Config.Shoot );
                }
            }

            // steam controller
            else
            {
                if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
                {
                    if (i_shotType == ShotType.Automatic)
                    {
                        if (InputManager.Singleton.SteamCtrlMgr.IsButtonPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 4))
                            return true;
                    }
                    else
                    {
                        if (InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 4))
                            return true;
                    }
                }
                else
                { 
                    if (i_shotType == ShotType.Automatic)
                    {
                        return InputManager.Singleton.IsButtonPressed(m_iControllerIndex, Buttons.X);
                    }

                    return InputManager.Singleton.IsButtonJustPressed(m_iControllerIndex, Buttons.X);
                }
            }

            return false;
        }

        /// <summary>
        /// Press edge of the Melee key, Steam button 8, or gamepad Y. Y is also Help's and
        /// Abandon's gamepad input.
        /// </summary>
        public override bool Melee()
        {
            if (m_iControllerType == ParisInputType.Keyboard)
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.Melee );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 8);
            }

            else
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.Y );
            }

            return false;
        }

        public override bool MouseAccept()
        {
            // The keyboard type reports a release of the left mouse button, not a press, and only
            // while the keyboard is not suspended.
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsMouseLeftJustReleased();
            }
            else if ( m_iControllerType == ParisInputType.Keyboard )
                return InputManager.Singleton.IsMouseLeftJustReleased();

            return false;
        }

        public override bool Accept()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                // Enter accepts even while SuspendKeyboardController is set, because only the
                // configured Accept key is gated by it.
                return (!SuspendKeyboardController && InputManager.Singleton.IsKeyJustPressed( Config.Accept ) )
                       || InputManager.Singleton.IsKeyJustPressed( Keys.Enter );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 22);
            }
            // controller support
            else
            {
                // With SwapAcceptCancel set, B accepts and A cancels. Cancel applies the mirror
                // rule, so the two queries never share a button.
                if ( InputManager.Singleton.SwapAcceptCancel )
                    return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.B );

                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.A );
            }
        }

        public override bool Cancel()
        {
            // key support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                // Escape cancels even while the keyboard is suspended. Escape is also the default
                // StartMenu key, so with default bindings one press satisfies both Cancel and
                // Pause.
                return (!SuspendKeyboardController && InputManager.Singleton.IsKeyJustPressed( Config.Cancel ) )
                       || InputManager.Singleton.IsKeyJustPressed( Keys.Escape );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 23);
            }
            // controller support
            else
            {
                if ( InputManager.Singleton.SwapAcceptCancel )
                    return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.A );

                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.B );
            }
        }

        /// <summary>
        /// Only Controller1 to Controller4 read gamepad X here. Any other non-keyboard, non-Steam
        /// type returns false, whereas Deposit sends those types to the gamepad branch as well.
        /// </summary>
        public bool PressedFilter()
        {
            // key support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.MenuAction );

            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 24);
            }
            else if ( m_iControllerType >= ParisInputType.Controller1 && m_iControllerType <= ParisInputType.Controller4 )
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.X );
            }

            return false;
        }

        /// <summary>
        /// Held state of the fire input on keyboard and gamepads, but the press edge of button 4 on
        /// Steam slots.
        /// </summary>
        public override bool AbandonRevive()
        {
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyPressed( Config.Shoot );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 4);
            }
            else
            {
                return InputManager.Singleton.IsButtonPressed( m_iControllerIndex, Buttons.X );
            }

            return false;
        }

        /// <summary>
        /// Same inputs as PressedFilter: the MenuAction key, Steam button 24, or gamepad X.
        /// </summary>
        public override bool Deposit()
        {
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.MenuAction );

            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 24);
            }
            else
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.X );
            }

            return false;
        }


        /// <summary>
        /// Press edge of the fire input, so a Talk press also satisfies Shoot and, depending on
        /// direction, UseItem or DropItem in the same frame.
        /// </summary>
        public override bool Talk()
        {
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.Shoot );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 4);
            }
            else
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.X );
            }

            return false;
        }

        public override bool JustPressedDown()
        {
            if ( m_iControllerType == ParisInputType.Keyboard && SuspendKeyboardController )
                return false;

            // Reads InputManager's press-edge direction for the device type and tests only the
            // sign of one axis. The other three JustPressed methods follow the same pattern.
            return InputManager.Singleton.GetDirectionJustPressed( m_iControllerType ).Y < 0.0f;
        }

        public override bool JustPressedUp()
        {
            if ( m_iControllerType == ParisInputType.Keyboard && SuspendKeyboardController )
                return false;

            return InputManager.Singleton.GetDirectionJustPressed( m_iControllerType ).Y > 0.0f;
        }

        public override bool JustPressedLeft()
        {
            if ( m_iControllerType == ParisInputType.Keyboard && SuspendKeyboardController )
                return false;

            return InputManager.Singleton.GetDirectionJustPressed( m_iControllerType ).X < 0.0f;
        }

        public override bool JustPressedRight()
        {
            if ( m_iControllerType == ParisInputType.Keyboard && SuspendKeyboardController )
                return false;

            return InputManager.Singleton.GetDirectionJustPressed( m_iControllerType ).X > 0.0f;
        }

        public override bool PressedStart()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                // The Start key counts only when neither Alt key is held, so a Start key pressed
                // together with Alt is ignored.
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.Start )
                           && !InputManager.Singleton.IsKeyPressed( Keys.LeftAlt )
                           && !InputManager.Singleton.IsKeyPressed( Keys.RightAlt );
            }

            // controller support
            else
            {
                // Every type other than keyboard, Steam slots included, reads the gamepad Start
                // button at m_iControllerIndex.
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.Start );
            }

            return false;
        }

        public override bool PressedBack()
        {
            // Only non-keyboard types can report Back; the keyboard type always gets false.
            if ( m_iControllerType != ParisInputType.Keyboard )
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.Back );
            }

            return false;
        }
         
        /// <summary>
        /// Press edge of the StartMenu key, Steam button 16, or the gamepad Start button.
        /// </summary>
        public override bool Pause()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.StartMenu );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 16);
            }
            else
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.Start );
            }

            return false;
        }

        /// <summary>
        /// On gamepads the sub-menu uses Back, the same button PressedBack reports, so both fire on
        /// one press.
        /// </summary>
        public override bool ShowSubMenu()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Config.SubMenu );
            }

            // steam controller
            else if (m_iControllerType >= ParisInputType.SteamCtrl1 && m_iControllerType <= ParisInputType.SteamCtrl16)
            {
                return InputManager.Singleton.SteamCtrlMgr.IsButtonJustPressed((int)m_iControllerType - (int)ParisInputType.SteamCtrl1, 9);
            }

            // controller support
            else
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.Back );
            }

            return false;
        }

        /// <summary>
        /// On keyboard either the StartMenu key or the Start key pauses, but only while keyboard
        /// input is not suspended. Every other device pauses with whatever PressedStart reports.
        /// </summary>
        public bool PressedPause()
        {
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                if ( SuspendKeyboardController )
                    return false;

                if ( InputManager.Singleton.IsKeyJustPressed( Config.StartMenu ) )
                    return true;
            }

            return PressedStart();
        }

        public override bool SwapColor()
        {
            // keyboard support
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                // The keyboard uses the 0 digit key directly rather than a Config binding, so
                // rebinding keys does not move it.
                if ( !SuspendKeyboardController )
                    return InputManager.Singleton.IsKeyJustPressed( Keys.D0 );

            }

            // controller support
            else
            {
                return InputManager.Singleton.IsButtonJustPressed( m_iControllerIndex, Buttons.LeftTrigger );
            }

            return false;
        }

        /// <summary>
        /// The keyboard type asks InputManager about keyboard idleness. Every other type, Steam
        /// slots included, is judged by the gamepad at m_iControllerIndex.
        /// </summary>
        public override bool IsInputIdle()
        {
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                return InputManager.Singleton.IsKeyboardIdle();
            }

            return InputManager.Singleton.IsControllerIdle( m_iControllerIndex );
        }

        //--------------------------------------------------------------------------------------------------------------
        // HACKS   
        //--------------------------------------------------------------------------------------------------------------

        private Keys GetCurrentKeyboardKeyForTributeCode()
        {
            // Maps each step of TRIBUTE_CODE onto a key from the shared default config, in the
            // same layout. Steps 0 to 5 are three lefts and three rights, steps 6 to 9 alternate
            // up and down, and the gamepad's Y and A at steps 10 and 11 become Melee and Accept.
            // Any step outside 0 to 11 yields Keys.None.
            switch ( m_iTributeCodeStep )
            {
                case 0:
                case 1:
                case 2:
                    return DEFAULT_KEYCONFIG.DpadLeft;
                case 3:
                case 4:
                case 5:
                    return DEFAULT_KEYCONFIG.DpadRight;
                case 6:
                case 8:
                    return DEFAULT_KEYCONFIG.DpadUp;
                case 7:
                case 9:
                    return DEFAULT_KEYCONFIG.DpadDown;
                case 10:
                    return DEFAULT_KEYCONFIG.Melee;
                case 11:
                    return DEFAULT_KEYCONFIG.Accept;
                default:
                    return Keys.None;
            }
        }

        public void ResetTributeCode()
        {
            // Restarts matching from the first entry.
            m_iTributeCodeStep = 0;
        }

        /// <summary>
        /// Meant to be polled once per frame. A frame with no new press leaves progress as it is,
        /// so the sequence has no time limit. A correct press advances one step, and a wrong one
        /// resets to 0 without being retried as a first entry. For example, four left presses in a
        /// row fail at step 3, which expects right, and leave the step at 0. It returns true only
        /// on the frame the twelfth entry matches.
        /// </summary>
        public bool DidTributeCode()
        {
            bool valid = false;
            bool success = false;
            if ( m_iControllerType == ParisInputType.Keyboard )
            {
                // Keys.None means no new key went down this frame, which leaves valid false and
                // the progress untouched.
                var k = InputManager.Singleton.KeyboardJustPressedKey();
                if ( k != Keys.None )
                {
                    valid = true;
                    Keys expected = GetCurrentKeyboardKeyForTributeCode();
                    success = k == expected;
                }
            } 

            else if ( m_iControllerType <= ParisInputType.Controller4 )
            {
                Buttons b = InputManager.Singleton.ControllerPressedKey( (int)m_iControllerType );
                // A value of zero means no button is reported, so only a real press is compared
                // with the sequence.
                if ( (int)b > 0 )
                {
                    valid = true;
                    // m_iTributeCodeStep stays below TRIBUTE_CODE.Length, because reaching the
                    // length resets it at once, so this index is always in range.
                    Buttons expected = TRIBUTE_CODE[m_iTributeCodeStep];
                    success = b == expected;
                }
            }

            // Progress changes only when a press happened this frame. A match advances it, and a
            // mismatch sends it back to the start.
            if ( valid )
            {
                if ( !success )
                {
                    ResetTributeCode();
                }
                else
                {
                    ++m_iTributeCodeStep;
                    // After the twelfth match the counter equals the array length. It is reset
                    // before returning true, so the next call starts a new attempt.
                    if ( m_iTributeCodeStep == TRIBUTE_CODE.Length )
                    {
                        ResetTributeCode();
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
