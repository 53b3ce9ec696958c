/*
 * Implements the player-controlled character, binding a local or networked PlayerInfo (controller,
 * save, IDs) to a gun, a melee weapon, a HUD, an inventory and a state machine. Many properties
 * are computed on each read from PlayerInfo and its SaveGame and fall back to defaults when either
 * is null, so an unbound player still answers queries. The constructor only sets defaults. Init
 * builds the weapons and effect animations, links network message types and equips items, and
 * AddStates registers the player states that DesiredState switches to. UseItem consumes an
 * equipped item, then picks a state or a helper such as ThrowGrenade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Graphics.Animations;
using Paris.Game.Actor.Objects;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.Game.HUD;
using Paris.Engine.System;
using Paris.Game.Controller;
using Paris.Engine.System.Networking;
using Paris.Engine.Context;
using Paris.Engine.Scene;
using Paris.Game.Mission;
using Paris.Damage;
using Paris.Engine.Save;
using Paris.Engine.Audio;
using Paris.Game.System;
using Paris.System.FSM;
using Paris.Engine.Graphics;
using System.ComponentModel;
using System.Xml.Serialization;
using Paris;

namespace Paris.Game.Actor
{
    [TypeConverter(typeof(GameObject2dConverter))]
    [XmlInclude(typeof(Microsoft.Xna.Framework.Vector3))]
    [XmlInclude(typeof(Microsoft.Xna.Framework.Rectangle))]
    [XmlInclude(typeof(List<Microsoft.Xna.Framework.Vector2>))]
    [XmlInclude(typeof(List<Microsoft.Xna.Framework.Vector3>))]
    [XmlInclude(typeof(List<Microsoft.Xna.Framework.Rectangle>))]
    [XmlInclude(typeof(List<Paris.Engine.Types.PropertyVector2>))]
    public partial class Player : Character
    {

        #region constants
        /// <summary>
        /// Animation set paths assigned to the helper AnimatedObject2d fields and the minimap icon
        /// during Init.
        /// </summary>
        const string SPEECH_BUBBLE = @"2d\Animations\Menu\Bubble\Bubble";
        const string KNIFE_HIT_FX = @"2d\Animations\GameObjects\FX\KnifeHit\Knifehit";
        const string MINIMAP_PLAYER_ICON = @"2d\Animations\Menu\PlayerMapIcon\Playermapicon";
        const string WATER_SPLASH_FX = @"2d\Animations\GameObjects\FX\SplashEffects\Splasheffects";
        const string PARACHUTE = @"2d\Animations\GameObjects\Parachute\Parachute";
        const int PICKUP_FRAME = 2;
        public const int WALK_STEP_1_FRAME = 3;
        public const int WALK_STEP_2_FRAME = 7;

        const float NetworkIdleDisconnectTime = 300; // 5 minutes before considering the player is passively cheating by not playing.

        const int MELEE_SHOW_START = 3; // Start frame of melee weapon
        const int MELEE_SHOW_END = 6; // End frame of melee weapon

        /// <summary>
        /// Gun rotations in radians. Screen Y grows downward in this 2D space, so negative half-pi
        /// points up and positive half-pi points down.
        /// </summary>
        private const float GUN_ROT_STRAIGHT = 0.0f;
        private const float GUN_ROT_UP = -(float)(Math.PI / 2f); // Straight up
        private const float GUN_ROT_DOWN = (float)(Math.PI / 2f); // Straight down

        #endregion

        #region fields

        /// <summary>
        /// Texture indexes replaced in ApplyPlayerPalette; these starting values hold only until a
        /// save is bound and a palette is applied.
        /// </summary>
        int m_playerFlashTexture = 1;

        protected int m_playerTexture = 0;

        public MKHud PersonalHUD { get; private set; }

        // Parachute FX
        bool m_bStartingUp = false;
        float m_parachuteTimer = 0;
        AnimatedObject2d m_parachute = new AnimatedObject2d();

        Infirmary m_infirmary;
        bool mGrenadeThrown;
        float m_ControllerIdleTimer;

        // Weight
        PlayerSettings.Weight m_weight = PlayerSettings.Weight.Normal;
        /// <summary>
        /// Weight used while the gun is holstered; CurrentWeight chooses between this and m_weight
        /// from GunHolstered.
        /// </summary>
        PlayerSettings.Weight m_gunlessWeight = PlayerSettings.Weight.Normal;

        // Dialog bubble
        AnimatedObject2d m_dialogBubble = new AnimatedObject2d();

        // Run, Falling & Roll elements:
        Vector2 m_vEntryStateDirection = Vector2.Zero;

        // Impact FX
        AnimatedObject2d m_knifeHit = new AnimatedObject2d();

        // Water splash FX
        AnimatedObject2d m_splashFX = new AnimatedObject2d();

        // If set, the player is currently involve in a speech:
        SpeechType m_speechBubbleType = SpeechType.None;

        // Defines if the player finished the level with no screw up
        bool m_bSuccess = false;

        protected float m_fHurtTimer = 0;
        float m_fBlinkTimer = 0;

        bool m_bSentReady = false;
        float m_fRollInvulnerabilityTimer = 0;

        protected bool m_bHurt = false;
        protected bool m_bBlinkedOut = false;
        bool m_bDoneRoll = false;

        ZipLine m_zipLine = null;

        bool m_bPlayedIntroAnim = true;
        bool m_bHardLand = false;
        float m_fTapInventoryTimer = 0;
        /// <summary>
        /// Last C4 charge placed; UseItem detonates it instead of placing another while it is
        /// active and able to detonate.
        /// </summary>
        C4 m_droppedC4 = null;
        /// <summary>
        /// Equipped slot remembered by UseItem just before requesting the DropC4 state.
        /// </summary>
        int m_droppedC4Slot = 0;

        // Misc:
        Vector2 m_vSightOffset = Vector2.Zero;
        /// <summary>
        /// Target of an adrenaline shot, filled by UseItem from WoundedPlayerInRange before
        /// switching to the UseDefibrilator state.
        /// </summary>
        Player m_woundedPlayer = null;
        /// <summary>
        /// Revival window: CanUseDefibrilatorOn and Rescue both require this to be above zero.
        /// </summary>
        float m_fWoundedTimer = 0;
        StringBuilder m_sWoundedTimerText = new StringBuilder(2);
        bool m_bGettingDefibrilated = false;
        bool m_IgnoreRequirements = false;
        bool m_bMinecraftMode = false;

        // Regen system:
        float m_regenTimer = 0;
        float m_regenHP = 0;

        // On mission victory:
        bool m_bMissionComplete = false;
        bool m_bDidVictory = false;
        bool m_bLeaveRiotShield = false;

        // Stats:
        bool m_bWasHurtDuringMission = false;

        // Deal with network player:
        bool m_bSentDeadMessage = false;
        bool m_bInstaDeath = false;


        // Melee
        bool m_bIsMeleeAttacking = false;
        int m_previousMeleeID = 0;

        // Gun
        float m_fGunFlashDuration = 0;

        // Save the game every now and then (when it is the host)
        bool m_bRequestedNetworkSave = false;

        // Control back buffer:
        float[] m_fControlBackBuffer = new float[2] { 0, 0 };

        protected float m_fPowerJump = 0;
        protected float m_fJumpBeginDuration = 0;
        protected float m_fFallPeakHeight = 0;

        /// <summary>
        /// UseItem sets phase C when a grenade is thrown while in the air.
        /// </summary>
        private Player.InAirPhase m_airPhase = Player.InAirPhase.B;

        private bool m_bWasPreviouslyInitialized = false;

        #endregion

        #region properties
        public bool DidVictory
        {
            get
            {
                // A dead player also reports true, not only one who has played the victory.
                return m_bDidVictory || this.IsDead;
            }
        }

        public bool OnPreEnding
        {
            get;
            set;
        }

        public override byte ObjectPlayerID
        {
            get
            {
                // Once PlayerInfo is bound its PlayerID takes precedence over the base object's
                // ID.
                if (PlayerInfo != null)
                    return PlayerInfo.PlayerID;

                return base.ObjectPlayerID;
            }
        }

        public virtual Vector2 CameraOffset
        {
            get 
            {                
                return PlayerSettings.CAMERAFOLLOW_OFFSET;
            }
        }

        public string PlayerName
        {
            get
            {
                // Empty string when no save is bound.
                if (CurrentSave != null)
                    return CurrentSave.PlayerName;
                else
                {
                    return "";
                }
            }
        }

        public bool IsAlive
        {
            get
            {
                // True only for an active object that is neither dead nor dying;
                // IsValidHomingTarget requires this, so a dying player stops qualifying as a
                // homing target.
                return this.Active && !IsDead && !this.IsDying;
            }
        }

        private Vector2 m_vCameraOffset = PlayerSettings.CAMERAFOLLOW_OFFSET;
        private Rectangle m_cameraZone = Rectangle.Empty;
        private Vector3 m_vPreviousPos = Vector3.Zero;

        public override bool IsValidHomingTarget
        {
            get
            {
                return base.IsValidHomingTarget && this.IsAlive;
            }
        }

        public SpeechBubble SpeechBubble
        {
            get
            {
                // The HUD holds bubbles indexed by PlayerNetID; null until a HUD is assigned.
                if (this.PersonalHUD != null)
                    return PersonalHUD.SpeechBubble[PlayerNetID];

                return null;
            }
        }

        public virtual Vector2 SpeechBubbleOffset
        {
            get
            {
                return Vector2.Zero;
            }
        }

        public AnimatedObject2d MinimapIcon
        {
            get;
            private set;
        }

        public override bool IsFriendly
        {
            get
            {
                return true;
            }
        }

        public float RiotShieldHP
        {
            get;
            private set;
        }

        public override bool IsTickedWhenNotReady
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Hides the base member with new: through a Player reference it always reads false and
        /// assignments are discarded, while code typed as the base class still reaches the base
        /// member.
        /// </summary>
        protected new bool IsInvulnerable
        {
            get 
            {
                return false;
            }
            set { }
        }

        public override GameRenderPriority.GamePriority GamePriority
        {
            get
            {
                // A PlayerNetID of 255 makes the priority use PlayerInfo.PlayerID instead; the
                // result is an offset from Player1.
                byte playerID = (PlayerNetID == 255 ? PlayerInfo.PlayerID : PlayerNetID);

                // Watching a player focus on the other player cleans the player priority
                if (Scene2d.Active != null)
                {
                    GameCamera2d cam = Scene2d.Active.CurrentCamera;

                    if (cam != null)
                    {
                        // The player whose own camera is active takes offset 4, and a player that
                        // would have had 4 takes the offset of the player that camera must frame,
                        // so the two swap slots. Example: camera framing a player with net ID 1
                        // gives the other player Player1 + 1.
                        if (cam == this.Camera)
                        {
                            playerID = 4;
                        }
                        else if (playerID == 4)
                        {
                            Player ply = cam.MustFrameActor as Player;

                            if (ply != null)
                                playerID = (ply.PlayerNetID == 255 ? ply.PlayerInfo.PlayerID : ply.PlayerNetID);
                        }
                    }
                }

                return GameRenderPriority.GamePriority.Player1 + playerID;
            }
        }

        public bool InCutscene
        {
            get;
            set;
        }

        public bool InMenu
        {
            get
            {
                // Combines every condition under which the player is busy outside normal play: a
                // HUD menu, a completed mission whose victory has not played, a cutscene, item
                // switching, an active speech or the pre-ending.
                return (PersonalHUD != null && PersonalHUD.InMenu) || (m_bMissionComplete && !m_bDidVictory) || InCutscene || IsSwitchingItem() || m_speechBubbleType != SpeechType.None || OnPreEnding;
            }
        }

        public override PrioritySettings.Priority ObjectPriority
        {
            get
            {
                // Walking into a door draws the player beneath everything else.
                if (m_currentAnim == Anims.WalkInDoor)
                    return PrioritySettings.Priority.BottomMost;
                else
                    return base.ObjectPriority;
            }
        }

        protected override bool FlipToDamageOnHurt
        {
            get { return true; }
        }

        protected override bool FlashOnHurt
        {
            get { return false; }
        }

        public override bool HasDynamicBoxes
        {
            get
            {
                return true;
            }
        }

        private ITalkableCharacter m_npcInRange = null;

        private Player.PlayerStates m_desiredState = (PlayerStates)0;
        protected PlayerStates DesiredState
        {
            get { return m_desiredState; }
            set
            {
                this.m_desiredState = value;
                // Setting the property immediately asks the FSM to change state, passing the enum
                // value as the byte state ID.
                base.m_fsm.ChangeState((byte)this.m_desiredState);
            }
        }

        public bool IsMeleeAttacking
        {
            get
            {
                return m_bIsMeleeAttacking;
            }
            private set
            {
                // Melee attacks also scale animation playback to the melee weapon's Speed, and
                // ending one restores speed 1. The false branch never reads MeleeWeap, so the
                // constructor can assign false while MeleeWeap is still null.
                m_bIsMeleeAttacking = value;
                Animator.PlaySpeed = m_bIsMeleeAttacking ? MeleeWeap.Speed : 1.0f;
            }
        }

        private Player.Anims m_currentAnim = Player.Anims.Idle;
        private Player.PlayerItemSelection m_currentItem = Player.PlayerItemSelection.Weapon;

        private Ranks m_rank = Ranks.Recruit;

        private Door m_door = null;
        private Elevator m_elevator = null;
        private Ladder m_nearLadder = null;
        private Player.LadderState m_ladderState = Player.LadderState.OnLadder;
        private float m_fClimbShootTimer = 0;


        public MeleeWeapon MeleeWeap
        {
            get;
            private set;
        }

        public Gun Weapon
        {
            get;
            private set;
        }

        public bool Respawning
        {
            get;
            private set;
        }

        /// <summary>
        /// Arrays are reference types, so ElementalResistance hands out this same four-entry array
        /// and callers see and change it directly.
        /// </summary>
        private float[] m_elementalResistance = new float[4];
        private Pickup m_availablePickup = null;

        #region imiters
        public bool CanUseDefibrilatorOn
        {
            get
            {
                // Revivable only while dead, while the wounded timer is still running and while no
                // revive is already in progress.
                return IsDead && m_fWoundedTimer > 0 && !m_bGettingDefibrilated;
            }
        }

        public byte Palette
        {
            get
            {
                // Reads 0 and ignores writes when no save is bound; a write re-applies the
                // textures at once.
                if (CurrentSave == null)
                    return 0;

                return CurrentSave.m_playerPalette;
            }
            set
            {
                if (CurrentSave != null)
                {
                    CurrentSave.m_playerPalette = value;
                    ApplyPlayerPalette();
                }
            }
        }

        public byte PlayerNetID
        {
            get
            {
                // 0 while unbound; GamePriority treats the value 255 as a marker to use
                // PlayerInfo.PlayerID.
                if (PlayerInfo != null)
                    return PlayerInfo.PlayerNetID;
                else
                    return 0;
            }
        }

        public virtual bool GunHolstered
        {
            get;
            private set;
        }

        public bool OnMission
        {
            get
            {
                // HACK
                return MissionData.CurrentMission != null && Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level;
            }
        }

        public bool IsHost
        {
            get
            {
                return PlayerManager.Singleton.IsHost(PlayerInfo);
            }
        }

        public bool IsLocalHost
        {
            get
            {
                return PlayerManager.Singleton.IsLocalHost(PlayerInfo);
            }
        }

        public bool IsReadyForMission
        {
            get
            {
                // Readiness for mission or recon comes from the type of speech bubble the player
                // is currently in.
                return m_speechBubbleType == SpeechType.Mission;
            }
        }

        public bool IsReadyForRecon
        {
            get
            {
                return m_speechBubbleType == SpeechType.Recon;
            }
        }

        public bool IsCrouched
        {
            get
            {
                // Crouch and lying on the ground are read straight from the FSM's current state;
                // lying maps to the Fall state.
                return m_fsm.CurrentState == (byte)PlayerStates.Crouch;
            }
        }

        public bool IsLyingOnGround
        {
            get
            {
                return m_fsm.CurrentState == (byte)PlayerStates.Fall;
            }
        }

        public Rectangle FeetBox
        {
            get
            {
                // Builds a one-pixel-tall strip as wide as the collision box, centred on the
                // position's X. Example: position (100, 200) with collision width 30 gives
                // Rectangle(85, 199, 30, 1).
                Point vPos = ParisMath.ToPoint(Position);
                float fHalfWidth = this.CollisionBox.Width / 2f;

                return new Rectangle(vPos.X - (int)fHalfWidth,
                                    vPos.Y - 1, // -1 in y to not generate a collision with the ground when walking towards ObjectCollidable a little too much and have our last feet point inside of it.
                                    CollisionBox.Width,
                                    1);
            }
        }

        [XmlIgnore]
        internal bool IsIgnoringRequirement
        {
            get
            {
                return false;
            }
            private set
            {
                m_IgnoreRequirements = value;
                Invntry.IsIgnoringRequirement = value;

                ContextManager.Singleton.DisplayMessage("cheat.shop", "Cheat for requirements : " + (value ? "ACTIVATED" : "DEACTIVATED"), 4f);
            }
        }

        public Paris.Engine.System.PlayerInfo PlayerInfo
        {
            get;
            private set;
        }

        public override bool IsNetworkObject
        {
            get
            {
                return PlayerInfo != null && PlayerInfo.IsNetworkPlayer;
            }
        }

        public SaveGame CurrentSave
        {
            get
            {
                // Cast to SaveGame; null while unbound, and many members here treat that null as a
                // reason to return defaults.
                if (PlayerInfo != null)
                    return (SaveGame)PlayerInfo.Save;
                else
                    return null;
            }
        }

        public Inventory Invntry
        {
            get
            {
                // With no save, the shared Inventory.EMPTYINVENTORY instance is returned, so
                // callers still get an object in that case.
                if (CurrentSave != null)
                    return CurrentSave.PlayerInventory;
                else
                    return Inventory.EMPTYINVENTORY;
            }
        }

        public PlayerItemSelection CurrentSelection
        {
            get
            {
                return m_currentItem;
            }
            private set
            {
                // Any selection other than the weapon holsters the gun, which changes
                // CurrentWeight. The current animation is then replayed with true as its second
                // argument so it reflects the new selection.
                m_currentItem = value;
                GunHolstered = value != PlayerItemSelection.Weapon;
                PlayAnimation(m_currentAnim, true);
            }
        }

        public PlayerSettings.Weight CurrentWeight
        {
            get
            {
                if (GunHolstered)
                    return m_gunlessWeight;
                else
                    return m_weight;
            }
        }

        public override bool ShouldUpdateNetwork
        {
            get
            {
                // Only a local player with a net ID other than 255 sends, and only on frames where
                // FramesCounter % 8 == 1 (for example frames 1, 9 and 17). PlayerInfo must be
                // non-null here.
                return PlayerInfo.IsLocalPlayer && PlayerNetID != 255 && (NetworkManagerBase.Singleton.FramesCounter % 8) == 1;
            }
        }

        public MainController Controller
        {
            get
            {
                if (PlayerInfo != null)
                    return (MainController)PlayerInfo.Controller;
                else
                    return null;
            }
        }

        public int RankPoints
        {
            get
            {
                if (CurrentSave == null)
                    return 0;

                return CurrentSave.m_iRankPoints;
            }
            set
            {
                // Writes to the save, then recomputes Rank through UpdateRank.
                CurrentSave.m_iRankPoints = value;
                UpdateRank();
            }
        }

        public override Vector3 Position
        {
            get
            {
                return base.Position;
            }
            set
            {
                // Every position change also moves the dialog bubble, keeping it attached to the
                // player.
                base.Position = value;

                m_dialogBubble.SetPosition(value);
            }
        }

        public Ranks Rank
        {
            get
            {
                return m_rank;
            }
        }

        public override Vector3 ShotOffset
        {
            get
            {
                // Derived from the weapon offset each time it is read.
                return GetWeaponOffset();
            }
        }

        public bool UsedFirstAid
        {
            get;
            set;
        }

        public override float ShotAngle
        {
            get
            {
                // Read from PLAYER_ANIM_INFO by the current animation, so the shot angle follows
                // whichever animation is playing.
                return PLAYER_ANIM_INFO[(int)m_currentAnim].m_fGunRotation;
            }
        }

        #region Effects

        public override float RawResistance
        {
            get
            {
                // In editor mode the base value is used unchanged.
                if (ContextManager.Singleton.EditorMode) {
                    return base.RawResistance;
                }

                float fRawResistance = 0;

                if (Invntry != null)
                {
                    fRawResistance = Invntry.GetRawResistance();

                    // Below 40% HP, Adrenaline and Coward add to resistance, and Sift is
                    // subtracted when the random roll is under 20. Example: with MaxHP 100, HP 30
                    // qualifies and HP 40 does not. The roll happens on each read, so two reads
                    // can differ.
                    if (HP<MaxHP*0.4f)
                    {
                        fRawResistance += Invntry.GetModFXCumulativeValue(ModFX.Adrenaline);
                        fRawResistance += Invntry.GetModFXCumulativeValue(ModFX.Coward);

                        if (ParisMath.GetRandom(0, 100) < 20)
                            fRawResistance -= Invntry.GetModFXCumulativeValue(ModFX.Sift);
                    }
                }

                return fRawResistance;
            }
        }

        public override float[] ElementalResistance
        {
            get { return m_elementalResistance; }
        }

        #endregion

        #endregion

        public override bool DisapearOnDeath
        {
            get
            {
                return false;
            }
        }

        public Paris.Engine.Scene.GameCamera2d Camera { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Identifies the player.")]
        public PlayerType Type
        {
            get;
            set;
        }

        #endregion


        public Player()
        {
            // Only sets defaults; weapons, effects, message links and equipment come from Init.
            this.Type = PlayerType.King;
            this.Camera = null;

            this.PlayerInfo = null;
            this.GunHolstered = false;

            this.Respawning = false;

            this.MeleeWeap = null;
            this.Weapon = null;

            this.PersonalHUD = null;
            this.IsMeleeAttacking = false;
            this.MinimapIcon = new AnimatedObject2d();

            this.RiotShieldHP = 0;
        }

        public void ApplySettings()
        {
            if (CurrentSave != null)
            {
                // Rumble and quick-item settings are indexed by controller type and are written
                // only for Controller1 through Controller4, so other input types never index those
                // arrays. Double-tap-to-roll is indexed by PlayerID. Controller must be non-null
                // when a save exists.
                bool bControllerFree = Controller.GetControllerType() >= Paris.System.Input.ParisInputType.Controller1 && Controller.GetControllerType() <= Paris.System.Input.ParisInputType.Controller4;

                if (bControllerFree)
                {
                    Paris.System.Input.InputManager.Singleton.AllowRumble[(int)Controller.GetControllerType()] = CurrentSave.Vibration;
                    PlayerController.QuickItemSettings[(int)Controller.GetControllerType()] = CurrentSave.QuickItemSetting;
                }
                PlayerController.AllowDoubleTapToRoll[(int)PlayerInfo.PlayerID] = CurrentSave.DoubleTapToRoll;
            }
        }

        public override void Init()
        {
            base.Init();

            if (!m_bWasPreviouslyInitialized)
            {
                m_bWasPreviouslyInitialized = true;
            }

            m_bWasHurtDuringMission = false;

            // Weapon
            this.Weapon = new Gun(this);
            // Weapons are created anew on every Init, replacing any previous Gun and MeleeWeapon
            // instances.
            this.Weapon.Init();

            // Melee Weapon
            this.MeleeWeap = new MeleeWeapon(this);
            this.MeleeWeap.Init();

            m_dialogBubble.AnimationSetPath = SPEECH_BUBBLE;
            m_dialogBubble.Init();

            m_knifeHit.AnimationSetPath = KNIFE_HIT_FX;
            m_knifeHit.Init();
            m_splashFX.AnimationSetPath = WATER_SPLASH_FX;
            m_splashFX.Init();
            m_parachute.AnimationSetPath = PARACHUTE;
            m_parachute.Init();

            // Riot shield health is reset to this value on each Init.
            RiotShieldHP = 50000f;

            // Mission Network Message
            LinkMessage((byte)MessageType.VictoryComplete);
            // Registers each network message type this player takes part in through LinkMessage.
            LinkMessage((byte)MessageType.ChangeSelectedItem);
            LinkMessage((byte)MessageType.HUDMessageTap);
            LinkMessage((byte)MessageType.DroppedC4);
            LinkMessage((byte)MessageType.RiotShieldDestroyed);
            LinkMessage((byte)MessageType.ApplyEquipment);
            LinkMessage((byte)MessageType.PlayerStatUpdate);
            LinkMessage((byte)MessageType.BossROFMutation);
            // The broadcasts ProcessMessage handles.
            LinkMessage((byte)MessageType.Win);
            LinkMessage((byte)MessageType.Lose);
            LinkMessage((byte)MessageType.ShowMissionReport);
            LinkMessage((byte)MessageType.StartingMission);
            LinkMessage((byte)MessageType.TeamHeal);
            LinkMessage((byte)MessageType.Pickup);

            InitEquipement();

            // Needs a bound save; without one, the textures stay at their current values.
            ApplyPlayerPalette();

            MinimapIcon.AnimationSetPath = MINIMAP_PLAYER_ICON;
        }

        public override void Uninit()
        {
            base.Uninit();

            // Releases the gun and the dialog, knife-hit and splash animations set up in Init.
            if (Weapon != null)
                Weapon.Uninit();
            m_dialogBubble.Uninit();
            m_knifeHit.Uninit();
            m_splashFX.Uninit();
        }

        public override Paris.Game.Data.GunRange GetGunRange()
        {
            // Delegates to the gun, so Init must already have created Weapon.
            return Weapon.GetGunRange();
        }

        public virtual void ApplyPlayerPalette()
        {
            if (CurrentSave != null)
            {
                // Palettes are looked up by player type and then by palette index. Both the normal
                // and flash texture IDs are stored, but only the normal one is applied to the
                // animator.
                m_playerTexture = PlayerPalettes.PALETTES[(int)CurrentSave.m_playerType][Palette].PaletteID;
                m_playerFlashTexture = PlayerPalettes.PALETTES[(int)CurrentSave.m_playerType][Palette].PaletteFlashID;

                Animator.CurrentAnimationTexture = m_playerTexture;
            }
        }

        public Vector2 GetPlayerPosOnScreen()
        {
            // Player position is last player's position on the screen.
            if (Scene2d.Active.CurrentCamera != null)
            {
                Vector2 vLadderOffset = Vector2.Zero;

                if (m_fsm.CurrentState == (byte)PlayerStates.Climb)
                {
                    // While climbing, the Y offset follows animation progress. Climbing down at
                    // ratio 0.5 adds +20. Ending a climb at ratio 0.5 adds -20, and the end case
                    // is capped at -40 from ratio 1 onward.
                    if (m_ladderState == LadderState.ClimbDown)
                        vLadderOffset -= new Vector2(0, -40 * Animator.GetCurrentAnimTimeRatio());
                    else if (m_ladderState == LadderState.ClimbEnd)
                        vLadderOffset += new Vector2(0, -40 * Math.Min(1, Animator.GetCurrentAnimTimeRatio()));
                }

                // World position minus camera position gives screen position; with no camera the
                // world position is returned as is.
                return Position2D + vLadderOffset - Scene2d.Active.CurrentCamera.Position2D;
            }

            return Position2D;
        }

        private Cutscenes GetCutsceneToPlay()
        {
            // Mission title 449 is treated as a lobby for cutscene selection.
            bool isMissionLobby = 
                (MissionData.CurrentMission != null &&
                MissionData.CurrentMission.Title == 449);


            // Cutscenes are only picked for a local player with HUD, info and save, while in HQ,
            // in the intro or in that lobby mission; otherwise Cutscenes.Count is returned,
            // meaning none.
            if (((Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HQ ||
                MissionData.OnIntro)
                || isMissionLobby) && PersonalHUD != null && PlayerInfo != null && CurrentSave != null && PlayerInfo.IsLocalPlayer)
            {
                if (OnPreEnding)
                {
                    // The pre-ending cutscene takes precedence over every other choice.
                    return Cutscenes.CS61;
                }

                if (isMissionLobby && Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level)
                {
                    // Entering the lobby mission's level marks lock slot 44 Unlocked and plays
                    // CS45 without scanning.
                    CurrentSave.CutsceneLockState[44] = LockState.Unlocked;

                    // Return CS_45:
                    return Cutscenes.CS45;
                }

                // Returns the first JustUnlocked entry after marking it Unlocked. During the intro
                // only slot 0 is checked, otherwise slots 0 to 62. Outside the intro, slot 0 is
                // still marked Unlocked but not returned, and the scan goes on.
                for (int i = 0; i < (MissionData.OnIntro ? 1 : 63); ++i)
                {
                    if (CurrentSave.CutsceneLockState[i] == LockState.JustUnlocked)
                    {
                        CurrentSave.CutsceneLockState[i] = LockState.Unlocked;

                        // Return the first unlocked cutscene
                        if (i != 0 || MissionData.OnIntro)
                            return (Cutscenes)i;
                    }
                }
            }

            return Cutscenes.Count;
        }

        protected override void AddStates()
        {
            // Player-only state handlers are added after the base character's states.
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateCrouch));
            m_fsm.AddState(new FSM.State(StateFall));
            m_fsm.AddState(new FSM.State(StateJump));
            m_fsm.AddState(new FSM.State(StateLand));
            m_fsm.AddState(new FSM.State(StateHurt));
            m_fsm.AddState(new FSM.State(StateRoll));
            m_fsm.AddState(new FSM.State(StateRun));
            m_fsm.AddState(new FSM.State(StateClimb));
            m_fsm.AddState(new FSM.State(StateWalkInDoor));
            m_fsm.AddState(new FSM.State(StatePickup));
            m_fsm.AddState(new FSM.State(StateThrowGrenade));
            m_fsm.AddState(new FSM.State(StateZipLine));

            m_fsm.AddState(new FSM.State(StateTeleport));
            m_fsm.AddState(new FSM.State(StateTeleportIn));
            m_fsm.AddState(new FSM.State(StateDropC4));
            m_fsm.AddState(new FSM.State(StateUseDefibrilator));
            m_fsm.AddState(new FSM.State(StateGetUp));
            m_fsm.AddState(new FSM.State(StateUseShield));

            m_fsm.AddState(new FSM.State(StateVictory));

            m_fsm.AddState(new FSM.State(StateParachute));
            m_fsm.AddState(new FSM.State(StateWaitForGameLoad));

            m_fsm.AddState(new FSM.State(StateFlyMode));

        }

        private void ThrowGrenade()
        {
            // Only the local player consumes the item and spawns the grenade.
            if (PlayerInfo.IsLocalPlayer)
            {
                Vector3 vOffset = PlayerSettings.THROW_OFFSET;
                if (Animator.HorizontalFlipped) vOffset.X = -vOffset.X;

                // The item type is captured before the item is consumed. int.MaxValue stands for
                // no equipped selection and matches no case below.
                ItemType itemType = (HasEquippedItemSelected() ? Invntry.EquippedItems[GetEquippedItemSlot()].ItmType : (ItemType)int.MaxValue);

                // Remove the throw item from the inventory
                Invntry.UseEquippedItem(this, GetEquippedItemSlot(), true);

                // Equipment is refreshed so the consumed item is reflected.
                InitEquipement();

                Vector3 vDir = PlayerSettings.THROW_DIRECTION;

                // Both the throw offset and the direction mirror X when the animator is
                // horizontally flipped.
                if (Animator.HorizontalFlipped)
                    vDir.X = -vDir.X;

                // Throw Grenade:
                float fBaseDmg = 0;
                float fElementalDmg = 0;
                GrenadeTypes grenadeType = GrenadeTypes.Normal;
                ElementalType elementalType = ElementalType.Count;

                // A normal grenade takes raw damage from the rank table, with Incendiary as its
                // elemental type and 0 elemental damage. A shock bomb only changes grenadeType,
                // leaving both damages at 0.
                switch (itemType)
                {
                    case ItemType.GrenadeItem:
                        grenadeType = GrenadeTypes.Normal;
                        fBaseDmg = PlayerSettings.GRENADE_RAW_DMG[(int)Rank];
                        fElementalDmg = 0;
                        elementalType = ElementalType.Incendiary;
                        break;
                    case ItemType.ShockBombItem:
                        grenadeType = GrenadeTypes.Shock;
                        break;
                }

                // The factor starts at 1 and sums mod values: the low-HP mods below 40% HP, then
                // the attack and grenade mods always. Example: base damage 100 with mods summing
                // to 0.25 gives 125.
                float fModFactor = 1.0f;
                if (HP < MaxHP * 0.4f)
                {
                    fModFactor += Invntry.GetModFXCumulativeValue(ModFX.Adrenaline);
                    fModFactor += Invntry.GetModFXCumulativeValue(ModFX.Coward);
                }

                // Apply grenade boost mods.
                fModFactor += Invntry.GetModFXCumulativeValue(ModFX.AttackUp);
                fModFactor += Invntry.GetModFXCumulativeValue(ModFX.AttackDown);
                fModFactor += Invntry.GetModFXCumulativeValue(ModFX.Weakling);
                fModFactor += Invntry.GetModFXCumulativeValue(ModFX.GrenadeBoost);

                fBaseDmg *= fModFactor;

                // Elemental damage has its own factor, built only from the elemental mods.
                float fModFactorElemental = 1;
                fModFactorElemental += Invntry.GetModFXCumulativeValue(ModFX.ElementalUp);
                fModFactorElemental += Invntry.GetModFXCumulativeValue(ModFX.ElementalDown);

                fElementalDmg *= fModFactorElemental;

                MKDamageInfo dmgInfo = new MKDamageInfo(this, fBaseDmg, fElementalDmg, elementalType, Paris.Damage.DamageType.Normal);
                Grenade.Throw(this, Position + vOffset, vDir, grenadeType, dmgInfo, true, 1f);
            }
        }

        public bool UseDefibrilatorOnSelf()
        {
            if (PlayerInfo != null && PlayerInfo.IsLocalPlayer &&
                Invntry != null)
            {
                // Checks the two equipped slots in order and uses the first adrenaline shot with
                // quantity above zero, recording a self-revive stat. Returns false for non-local
                // players or when no shot is found.
                for (int i = 0; i < 2; ++i)
                {
                    if (Invntry.EquippedItems[i].ItmType == ItemType.AdrenalineShot &&
                        Invntry.EquippedItems[i].QTY > 0)
                    {
                        // Stat
                        StatsManagerBase.Singleton.IncrementStat(CurrentSave, (int)GameStatsID.SelfRevive, 1);

                        Invntry.UseEquippedItem(this, i, true);
                        InitEquipement();
                        return true;
                    }
                }
            }
            return false;
        }

        private void Rescue()
        {
            // Getting up is only requested while the wounded timer is still positive.
            if (m_fWoundedTimer > 0)
            {
                DesiredState = PlayerStates.GetUp;
            }
        }

        public void Defibrilating(bool i_bDefibralating)
        {
            // The HUD's wounded display is turned off while a revive is in progress and back on
            // when it stops.
            m_bGettingDefibrilated = i_bDefibralating;

            if (PersonalHUD != null)
                PersonalHUD.Wounded = !i_bDefibralating;
        }

        // Returns true of an item was used.
        private bool UseItem()
        {
            if (PlayerInfo != null && PlayerInfo.IsLocalPlayer)
            {
                // Same capture as in ThrowGrenade: int.MaxValue means no equipped selection.
                ItemType itemType = (HasEquippedItemSelected() ? Invntry.EquippedItems[GetEquippedItemSlot()].ItmType : (ItemType)int.MaxValue);

                // The flag passed to UseEquippedItem is false for these five item types and true
                // for everything else.
                bool bIsSelectable = (
                            itemType != ItemType.GrenadeItem &&
                            itemType != ItemType.ShockBombItem &&
                            itemType != ItemType.C4Item &&
                            itemType != ItemType.AdrenalineShot &&
                            itemType != ItemType.RiotShieldItem);

                bool bIsGrenade = itemType == ItemType.GrenadeItem || itemType == ItemType.ShockBombItem;

                bool bIsRiotShield = itemType == ItemType.RiotShieldItem;

                // Short-circuit order matters: the controller is asked only once CanUseItem
                // passes, and the inventory consumes the item only after the controller reports
                // the use.
                if (CanUseItem() && Controller.UseItem(bIsRiotShield) &&
                    Invntry.UseEquippedItem(this, GetEquippedItemSlot(), bIsSelectable))
                {
                    if (bIsGrenade)
                    {
                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound(96); // Weapon switch

                        // In the air, the grenade plays the air-throw animation at phase C instead
                        // of entering the ThrowGrenade state.
                        if (InAir())
                        {
                            // C_INAIR_AIM will throw back...
                            // C_INAIR_SHOOT will throw forward...
                            // Detect where should the player aims...
                            // (Will be trigger when user press to throw the grenade...)
                            m_airPhase = InAirPhase.C;
                            PlayAnimation(Anims.ThrowGrenadeAir, true);
                        }
                        else
                            DesiredState = PlayerStates.ThrowGrenade;
                    }
                    else
                    {
                        if (itemType == ItemType.RiotShieldItem)
                        {
                            // Shield, adrenaline and C4 return false while in the air, skipping
                            // the equipment refresh.
                            if (InAir())
                                return false;

                            DesiredState = PlayerStates.UseShield;

                            return true;
                        }
                        else if (itemType == ItemType.AdrenalineShot)
                        {
                            if (InAir())
                                return false;

                            // The adrenaline shot needs a wounded player in range; without one it
                            // returns false.
                            m_woundedPlayer = WoundedPlayerInRange();

                            if (m_woundedPlayer != null)
                            {
                                DesiredState = PlayerStates.UseDefibrilator;
                                return true;
                            }
                            else
                                return false;
                        }
                        else if (itemType == ItemType.C4Item)
                        {
                            if (InAir())
                                return false;

                            // A second C4 use detonates the charge already placed if it can.
                            // Otherwise the slot is remembered and the DropC4 state takes over.
                            // Both paths fall through to the refresh and return true.
                            if (m_droppedC4 != null && m_droppedC4.Active && m_droppedC4.CanDetonate)
                            {
                                m_droppedC4.Detonate();
                            }
                            else
                            {
                                m_droppedC4Slot = GetEquippedItemSlot();
                                DesiredState = PlayerStates.DropC4;
                            }
                        }
                    }

                    // Only the grenade and C4 paths reach this point; the shield and adrenaline
                    // paths have already returned.
                    InitEquipement();

                    return true;
                }
            }

            return false;
        }

	}
}
