/*
 * Runs a flying boss fight as a finite state machine whose states move a jet between a parking
 * height above the fight zone, a hover height and the ground. Idle queues a fixed attack cycle:
 * descending, sweeping and strafing turret fire, bombing from off screen, and a side-on hedge-hop
 * pass. Below 30 % of max HP the cycle is replaced by a loop of falling, a grenade volley (baron
 * variant only), lifting off and drifting sideways. mTimer, mLerpTime, mStartPos and cz are shared
 * across states, so each state's constructor must set the values its Tick reads, or it inherits
 * those of the previous state. Four child animations (pilot body, engine flames, two turrets) are
 * ticked, positioned and flashed with the main animator, and a small hover offset is added only
 * during Render.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Paris;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.System.Achievements;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.System.FSM;
using Paris.System.Helper;

using GameAudio = Paris.Engine.Audio.AudioManager;

namespace Paris.Game.Actor
{
    /// <summary>
    /// Harrier boss, a jet fighting the players
    /// </summary>
    public class Harrier : Boss
    {
        #region Enum

        /// <summary>
        /// Values begin at 8 so these states follow the base boss states; AddStates registers the
        /// handlers in this same order, so a new state must be added to both lists at matching
        /// positions.
        /// </summary>
        private enum HarrierStates
        {
            HedgeHop = 8,                     // movement cycle
            Bombing,                          // Bomb on your head
            MoveUp,
            MoveDown,
            MoveDownSide,
            MoveUpSide,
            StrafeLeft,
            StrafeRight,
            ShootSide,
            ShootCenter,
            Waiting,
            DamagedFall,
            DamagedFly,
            DamagedStrafe,
            GrenadeAttack,  // baron's attack
            /// <summary>
            /// Custom is the value after GrenadeAttack, and Count shares that value.
            /// </summary>
            Custom,
            Count = Custom,
        }

        #endregion

        #region Fields

        /// <summary>
        /// The baron body
        /// </summary>
        AnimatedObject2d mBaron = null;

        /// <summary>
        /// The moving engine part
        /// </summary>
        AnimatedObject2d mEngine = null;

        /// <summary>
        /// The left and right turrets
        /// 0 left, 1 right
        /// </summary>
        AnimatedObject2d[] mTurrets = null;

        #endregion

        #region Constants

        /// <summary>
        /// Duration in seconds of the DamagedFly lift, stored into mTimer and used as the lerp
        /// divisor.
        /// </summary>
        const float DAMAGED_FLY_DELAY = 1f;         // Damaged fly delay

        const float DAMAGED_STRAFE_DELAY = 1.5f;    // Damaged strafe delay

        const float GO_UP_TIME = 1.5f;              // The time to go up the screen

        const float GO_DOWN_TIME = 3f;             // The time to go down the screen

        const float DEFAULT_WAIT_DELAY = 0.5f;      // The default wait delay between harrier's movement

        // deal damage when engine on, this is an average with all damages.
        const float ENGINE_RAW_DAMAGE = 8f;
        /// <summary>
        /// Together with the raw damage above, built into the engine flame damage info when a
        /// vertical move starts.
        /// </summary>
        const float ENGINE_ELM_DAMAGE = 16f;
        const ElementalType ENGINE_ELM_TYPE = ElementalType.Incendiary;

        const float STRAFE_SIDE_OFFSET = 100f;      // The horizontal distance from border when going to a side to strafe
        const float STRAFE_SHOOT_FRAME_ID = 1;      // Animated Object turret frame to start firing at
        const float STRAFE_SPEED = 120f;            // Side attack speed

        /// <summary>
        /// Horizontal step in pixels between successive bomb drops, also the margin kept from both
        /// fight zone edges while bombing.
        /// </summary>
        const float BOMB_DISTANCE = 64f;            // Distance between each bomb drop
        const float BOMB_DELAY = 1f;                // Delay between each bomb drop
        const float BOMB_RAM_DMG = 16f;
        const float BOMB_ELM_DMG = 16f;
        const ElementalType BOMB_ELM_TYPE = ElementalType.Incendiary;

        // Baron's grenade damage
        const float BARON_GRENADE_RAW_DMG = 12f;
        const float BARON_GRENADE_ELM_DMG = 4f;
        const ElementalType BARON_GRENADE_ELM_TYPE = ElementalType.Incendiary;
        /// <summary>
        /// Baron animation frames that release a grenade; the index found here also selects the
        /// matching entry in BARON_GRENADE_OFFSET and the throw power and angle.
        /// </summary>
        readonly int[] BARON_GRENADE_FRAME_ID = new int[] { 9, 14, 19, 24 };
        /// <summary>
        /// Spawn offsets from Position for each grenade; entries 0 and 1 are on the right, entries
        /// 2 and 3 mirror them on the left, matching the X flip applied to throws with index above
        /// 1.
        /// </summary>
        readonly Vector3[] BARON_GRENADE_OFFSET = new Vector3[] {
            new Vector3(47f,-72f,0f),
            new Vector3(45,-92,0),
            new Vector3(-47,-72,0),
            new Vector3(-45,-92,0),
        };

        /// <summary>
        /// Hover oscillation speed in pixels per second; with HOVER_DISTANCE at 6 a full
        /// up-and-down swing takes roughly 4.8 seconds.
        /// </summary>
        const float HOVER_SPEED = 5f;   // Hover speed
        const float HOVER_DISTANCE = 6f; // Hover distance
        /// <summary>
        /// The hovering attack height is the spot Y minus this value, used as the descent target of
        /// MoveDown and DamagedFly.
        /// </summary>
        const float HOVER_HEIGHT = 128; // The height from Rectangle.Center

        /// <summary>
        /// Vulnerability box relative to Position used during the grenade attack: 64 pixels wide
        /// centred on X and 107 pixels tall ending at the position.
        /// </summary>
        readonly Rectangle DAMAGED_ON_GROUND_VULNERABILITY_BOX = new Rectangle(-32, -107, 64, 107);

        const float HARRIER_HEIGHT = 120f;      // Height from spot position
        /// <summary>
        /// The parked position above the fight is the spot Y minus this value; DoDamage ignores
        /// every hit while Y is at or above that line.
        /// </summary>
        const float ENGINE_FLAME_HEIGHT = 290f; // Height in pixels between object position and Spot position

        /// <summary>
        /// Horizontal shift applied to the attack box when the side engine animation plays and the
        /// jet is left of its spot.
        /// </summary>
        const int SIDE_ENGINE_DISTANCE = 67; // The length between the side engine and the body

        #region Animated Object 2d Projects

        const string BARON_ANIMATION_PROJECT =
            "2d\\Animations\\GameObjects\\Boss\\Harrier\\HarrierBaron\\Harrierbaron";

        const string PILOT_ANIMATION_PROJECT =
            "2d\\Animations\\GameObjects\\Boss\\Harrier\\AlternatePilot\\Alternatepilot";

        const string TURRET_ANIMATION_PROJECT =
            "2d\\Animations\\GameObjects\\Boss\\Harrier\\HarrierTurrets\\Harrierturrets";

        const string ENGINE_ANIMATION_PROJECT =
            "2d\\Animations\\GameObjects\\Boss\\Harrier\\HarrierEngines\\Harrierengines";

        const string DEATH_ANIMATION_PROJECT =
            "2d\\Animations\\GameObjects\\Boss\\Harrier\\HarrierDeath\\Harrierdeath";

        /// <summary>
        /// Used instead of the normal death project when the main animation set path contains
        /// "Incendiary"; chosen once in Init.
        /// </summary>
        const string DEATH_ANIMATION_PROJECT_INCENDIARY =
            "2d\\Animations\\GameObjects\\Boss\\Harrier\\HarrierDeath\\HarrierdeathHarrierIncendiary";

        #endregion

        #region Flash Sequences

        /// <summary>
        /// Flash frames for the baron death, returned by FlashSequence when IsBaron is true.
        /// </summary>
        List<DieSequenceFlashFrame> FLASH_SEQUENCE = new List<DieSequenceFlashFrame>()
        {
            new DieSequenceFlashFrame( 56, Color.White, false),
            new DieSequenceFlashFrame( 59, Color.White, false),
            new DieSequenceFlashFrame( 61, Color.Black, false),
            new DieSequenceFlashFrame( 64, Color.Black, false),
            new DieSequenceFlashFrame( 68, Color.White, false),
            new DieSequenceFlashFrame( 69, Color.Black, false),
            new DieSequenceFlashFrame( 70, Color.White, false),
            new DieSequenceFlashFrame( 72, Color.Black, false),
            new DieSequenceFlashFrame( 73, Color.White, false),
            new DieSequenceFlashFrame( 75, Color.White, false),
            new DieSequenceFlashFrame(116, Color.White, false),
            new DieSequenceFlashFrame(120, Color.Black, false),
            new DieSequenceFlashFrame(124, Color.White, false),
            new DieSequenceFlashFrame(125, Color.Black, false),
            new DieSequenceFlashFrame(126, Color.White, false),
            new DieSequenceFlashFrame(127, Color.Black, false),
            new DieSequenceFlashFrame(128, Color.White, false),
            new DieSequenceFlashFrame(130, Color.Black, false),
            new DieSequenceFlashFrame(131, Color.White, false),
            new DieSequenceFlashFrame(132, Color.Black, false),
            new DieSequenceFlashFrame(133, Color.White, false),
            new DieSequenceFlashFrame(135, Color.White, false),
            new DieSequenceFlashFrame(137, Color.Black, false),
            new DieSequenceFlashFrame(138, Color.White, false),
            new DieSequenceFlashFrame(140, Color.Black, false),
            new DieSequenceFlashFrame(141, Color.White, false),
        };

        /// <summary>
        /// Shorter flash frames used for the non-baron death.
        /// </summary>
        List<DieSequenceFlashFrame> FLASH_SEQUENCE_ALTERNATE = new List<DieSequenceFlashFrame>()
        {
            new DieSequenceFlashFrame(56, Color.White, false),
            new DieSequenceFlashFrame(57, Color.Black, false),
            new DieSequenceFlashFrame(60, Color.White, false),
            new DieSequenceFlashFrame(61, Color.Black, false),
            new DieSequenceFlashFrame(63, Color.Black, false),
            new DieSequenceFlashFrame(65, Color.White, false),
            new DieSequenceFlashFrame(66, Color.Black, false),
            new DieSequenceFlashFrame(67, Color.White, false),
            new DieSequenceFlashFrame(68, Color.Black, false),
        };

        #endregion

        /// <summary>
        /// Muzzle offsets indexed by turret animation minus 7 (left turret) or minus 21 (right
        /// turret); GetTurretOffset adds TURRET_DISTANCE on X for the right turret.
        /// </summary>
        readonly Vector3[] TURRET_OFFSET = new Vector3[] {
            new Vector3(-79f,10f,0f),   // Frame 7
            new Vector3(-71f,20f,0f),   // Frame 8
            new Vector3(-63f,24f,0f),   // Frame 9
            new Vector3(-47f,26f,0f),   // Frame 10
            new Vector3(-31f,26f,0f),   // Frame 11
            new Vector3(-21f,20f,0f),   // Frame 12
            new Vector3(-15f,12f,0f),   // Frame 13
        };

        // Turret directions, indexed by turret animation offset from 7
        readonly Vector3[] TURRET_DIRECTION = new Vector3[]
        {
            ParisMath.Vector3FromAngle( 2.7488937f ), // Frame 7
            ParisMath.Vector3FromAngle( 2.3561945f ), // Frame 8
            ParisMath.Vector3FromAngle( 1.9634955f ), // Frame 9
            ParisMath.Vector3FromAngle( 1.5707964f ), // Frame 10
            ParisMath.Vector3FromAngle( 1.1780972f ), // Frame 11
            ParisMath.Vector3FromAngle( 0.78539824f ), // Frame 12
            ParisMath.Vector3FromAngle( 0.392699f ), // Frame 13
        };

        // Turret angles
        const float TURRET_DISTANCE = 96f;      // Turret distance when facing center
        /// <summary>
        /// Seven aiming animations per turret, so TURRET_POSITION_COUNT + 3 is 10, the left turret
        /// animation whose index 3 points at the centre angle.
        /// </summary>
        const int TURRET_POSITION_COUNT = 7;    // Number of different positions
        const float TURRET_ANGLE_STEP = 0.3926991f;   // 22,5deg = pi/8
        const float TURRET_ANGLE_ZERO = 3.1415927f;   // 180 degrees
        /// <summary>
        /// Minimum seconds between two sweep steps of the side shooting turret.
        /// </summary>
        const float TURRET_ROTATION_DELAY = 0.334f;     // Frame speed

        #endregion

        #region Private Members

        /// <summary>
        /// Counts elapsed seconds in Idle, Bombing, Waiting and ShootSide, but in the move states
        /// it holds the duration that divides deltaTime in the lerp, so each state's constructor
        /// must set it before its Tick reads it.
        /// </summary>
        private float mTimer = 0f;          // The movement timer

        /// <summary>
        /// Normalised progress of the current eased move, clamped to the range 0 to 1; states
        /// compare it with 1 to detect arrival, which the clamp makes exact.
        /// </summary>
        private float mLerpTime = 0f;       // The movement lerp time
        /// <summary>
        /// Start coordinate of the eased move: Y for vertical moves and DamagedFly, X for HedgeHop
        /// and DamagedStrafe.
        /// </summary>
        private float mStartPos = 0f;       // The movement start position

        /// <summary>
        /// Only Y is used; zero means hovering is stopped, and HoverTick flips its sign at the
        /// edges of the swing.
        /// </summary>
        private Vector3 mHoverSpeed = Vector3.Zero;         // Hover speed
        private Vector3 mHoverDisplacement = Vector3.Zero;  // Hover displacement

        /// <summary>
        /// Main animation set saved in Init and restored in Reset, because StateDead swaps the
        /// animator to the death animation set.
        /// </summary>
        string mOriginalAnim = string.Empty;

        /// <summary>
        /// A child animation drawn with the main body, its render priority offset and whether it
        /// receives the damage flash overlay.
        /// </summary>
        struct AnimatedPart
        {
            public AnimatedObject2d Animation;
            public float RenderPriority;
            public bool Flash;
        }
        /// <summary>
        /// Filled in the constructor in this order: baron, engine, left turret, right turret; Init,
        /// Tick, Render, Reset and StateDead loop over it.
        /// </summary>
        List<AnimatedPart> mSubItems = new List<AnimatedPart>();

        /// <summary>
        /// Time since the last smoke puff; it resets only when a puff is actually spawned.
        /// </summary>
        private float mSmokeTimer = 0f;     // To display yellow engine smoke when damaged

        /// <summary>
        /// Resolved in Init so the death animation is loaded before StateDead switches to it.
        /// </summary>
        private string mDeathAnimationPath = null;

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gets a bool value indicating if its an alternate harrier or baron's one.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("True means it is the baron's harrier.")]
        public bool IsBaron { get; set; }

        /// <summary>
        /// The jet never breaks background elements.
        /// </summary>
        public override bool IsBreakingBackground
        {
            get { return false; }
        }
        /// <summary>
        /// False so the base death handling does not make it fall; DamagedFall handles landing
        /// before death.
        /// </summary>
        protected override bool FallOnDeath
        {
            get { return false; }
        }
        /// <summary>
        /// Selects the flash frame list for the death sequence from the variant.
        /// </summary>
        protected override List<DieSequenceFlashFrame> FlashSequence
        {
            get { return this.IsBaron ? FLASH_SEQUENCE : FLASH_SEQUENCE_ALTERNATE; }
        }

        /// <summary>
        /// Keeps the base class from skipping straight to death, since the Harrier plays its own
        /// landing before StateDead.
        /// </summary>
        protected override bool GoDirectlyToDeath
        {
            get { return false; }// because its not its death sequence animation
        }

        /// <summary>
        /// True below 30 % of MaxHP; with MaxHP 1000 it turns true at HP 299.9 or less. DoDamage
        /// watches this flag flip to break the attack cycle.
        /// </summary>
        bool IsDamaged
        {
            get { return this.HP < this.MaxHP * 0.3f; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// IsBaron defaults to true, so the alternate pilot variant exists only when the property
        /// is set false before Init.
        /// </summary>
        public Harrier()
        {
            IsBaron = true;

            mBaron = new AnimatedObject2d();
            // The baron body sits 0.02 below the main render priority and flashes with the body.
            mSubItems.Add(new AnimatedPart() { Animation = mBaron, RenderPriority = -0.02f, Flash = true });
            mEngine = new AnimatedObject2d();
            // The engine flames render 0.02 above the main priority and never flash.
            mSubItems.Add(new AnimatedPart() { Animation = mEngine, RenderPriority = 0.02f, Flash = false });

            mTurrets = new AnimatedObject2d[2];
            for (int i = 0; i < this.mTurrets.Length; i++)
            {
                mTurrets[i] = new AnimatedObject2d();
                // Both turrets share the baron's priority offset and flash with the body.
                mSubItems.Add(new AnimatedPart() { Animation = mTurrets[i], RenderPriority = -0.02f, Flash = true });
            }
        }
        /// <summary>
        /// Must run after IsBaron is set, since it picks the pilot animation project, the explosion
        /// allocation and the death path from it.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // The body part uses the baron or the alternate pilot project depending on IsBaron.
            mBaron.AnimationSetPath = IsBaron ? BARON_ANIMATION_PROJECT : PILOT_ANIMATION_PROJECT;
            mEngine.AnimationSetPath = ENGINE_ANIMATION_PROJECT;
            foreach (AnimatedObject2d o in this.mTurrets) o.AnimationSetPath = TURRET_ANIMATION_PROJECT;
            // Each child animation is initialised only after its path is set above.
            foreach (var o in mSubItems) o.Animation.Init();

            // Required for its bullets and bombs to work
            GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 10);
            // Pools for the turret bullets, the bombs and the baron's grenades; Shoot and
            // Grenade.Throw draw from them.
            GameObjectPoolManager.Singleton.AddPool("Bullets\\HarrierBomb", 4);
            GameObjectPoolManager.Singleton.AddPool("Objects\\Grenade", 4);

            // Eight smoke effects reserved for the damaged smoke trail spawned in Tick.
            GameFX.AllocateFX(GameFX.Types.Smoke, 8);

            // Only the non-baron death spawns the mega explosion in StateDead, so only that
            // variant reserves an instance.
            if (!this.IsBaron)
            {
                MegaBigExplosionFX.AllocateInstances(1);
            }

            // Preload death animation
            mDeathAnimationPath = base.Animator.AnimationSetPath.Contains("Incendiary") ? DEATH_ANIMATION_PROJECT_INCENDIARY : DEATH_ANIMATION_PROJECT;
            // Loads the death animation data and its textures now, so the swap in StateDead does
            // not wait on loading.
            AnimatedObject2dData content = ContextManager.Singleton.LoadContent<AnimatedObject2dData>(mDeathAnimationPath);
            string folder = DEATH_ANIMATION_PROJECT.Substring(0,mDeathAnimationPath.LastIndexOf('\\') + 1);
            content.LoadTextures(folder);

            // Read after base.Init so it captures the animation set the base class configured.
            mOriginalAnim = base.AnimationSet;

            // View zone radius reset to 0 once setup is done.
            UpdateViewZoneRadius( 0 );
        }
        /// <summary>
        /// Releases each child animation after the base class cleanup.
        /// </summary>
        public override void Uninit()
        {
            base.Uninit();

            foreach (var o in mSubItems) o.Animation.Uninit();
        }
        /// <summary>
        /// Undoes what StateDead and the attack states change: the animation set, child visibility,
        /// smoke timer and hover, then lets the base class reset last.
        /// </summary>
        public override void Reset()
        {
            // Restores the set replaced by the death animation.
            Animator.AnimationSetPath = mOriginalAnim;
            Animator.CurrentAnimation = 0;
            mSmokeTimer = 0f;
            // StateDead hides every child part, so each is made visible again here.
            foreach (var o in mSubItems)
            {
                o.Animation.Reset();
                o.Animation.Visible = true;
            }
            // The engine flames are only shown during moves and DamagedFly, so they start hidden.
            mEngine.Visible = false;
            HoverStop();

            // Runs last so the base reset sees the restored animation state.
            base.Reset();
        }
        /// <summary>
        /// Adds the Harrier handlers after the base boss states; the order must match
        /// HarrierStates, whose first value is 8.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();

            this.m_fsm.AddState(new FSM.State(StateHedgeHop));
            this.m_fsm.AddState(new FSM.State(StateBombing));
            this.m_fsm.AddState(new FSM.State(StateMoveUp));
            this.m_fsm.AddState(new FSM.State(StateMoveDown));
            this.m_fsm.AddState(new FSM.State(StateMoveDownSide));
            this.m_fsm.AddState(new FSM.State(StateMoveUpSide));
            this.m_fsm.AddState(new FSM.State(StateStrafeLeft));
            this.m_fsm.AddState(new FSM.State(StateStrafeRight));
            this.m_fsm.AddState(new FSM.State(StateShootSide));
            this.m_fsm.AddState(new FSM.State(StateShootCenter));
            this.m_fsm.AddState(new FSM.State(StateWaiting));
            this.m_fsm.AddState(new FSM.State(StateDamagedFall));
            this.m_fsm.AddState(new FSM.State(StateDamagedFly));
            this.m_fsm.AddState(new FSM.State(StateDamagedStrafe));
            this.m_fsm.AddState(new FSM.State(StateGrenadeAttack));
        }
        /// <summary>
        /// Update actor time dependent data.
        /// </summary>
        /// <param name="i_fDeltaTime">The Deltatime value by second.</param>
        public override void Tick(float i_fDeltaTime)
        {
            // Hover advances every tick, even while frozen, and the offset is only applied inside
            // Render.
            HoverTick(i_fDeltaTime);

            #region Smoke FX

            // Smoke trails from the jet while below 30 % HP, except once it is dead.
            if (IsDamaged
                && !this.m_fsm.IsInState( (byte)States.Dead ) )
            {
                this.mSmokeTimer += i_fDeltaTime;

                // A puff is emitted at most about every 0.15 s; if no smoke effect is free the
                // timer keeps running and the next tick retries.
                if (this.mSmokeTimer > 0.15f)
                {
                    if (GameFX.Available(GameFX.Types.Smoke))
                    {
                        this.mSmokeTimer = 0f;

                        // Spawns at a random point inside the collision rectangle moved to the
                        // world position.
                        Vector3 position = ParisMath.ToVector3(ParisMath.GetRandom(
                            ParisMath.OffsetExt(this.BodyComponent.CollisionRect, this)));

                        GameFX fx = GameFX.Spawn(GameFX.Types.Smoke, position);
                        // A negative Y max speed makes the puff drift up the screen.
                        fx.BodyComponent.Displacement.MaxSpeed = Vector3.UnitY * -35f;
                    }
                }
            }

            #endregion

            // Child animations pause with the body while frozen or stunned, keeping turret frames
            // in step with the main animator.
            if ( !this.IsFrozen && !this.IsStunned)
            {
                foreach (var o in mSubItems) o.Animation.Tick(i_fDeltaTime);
            }

            // The base tick runs last, after the hover and child animations have advanced.
            base.Tick(i_fDeltaTime);
        }
        /// <summary>
        /// Elemental damage is dropped during the four vertical move states; every other state
        /// passes it to the base class.
        /// </summary>
        protected override void ReceivedElementalDamage(float i_fDmg, ElementalType i_elmType)
        {
            if ( this.m_fsm.IsInState((byte)Harrier.HarrierStates.MoveDown)
                || this.m_fsm.IsInState((byte)Harrier.HarrierStates.MoveDownSide)
                || this.m_fsm.IsInState((byte)Harrier.HarrierStates.MoveUp)
                || this.m_fsm.IsInState((byte)Harrier.HarrierStates.MoveUpSide))
            { 
                // no elemental damage while moving vertically
            }
            else
                base.ReceivedElementalDamage( i_fDmg, i_elmType );
        }

        /// <summary>
        /// Filters hits before the base damage logic and forces a retreat when the hit drops HP
        /// below the damaged threshold.
        /// </summary>
        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
        {
            // At or above the parked line (spot Y minus 290) the jet cannot be hit; the hit is
            // refused before the damage ID is recorded.
            if (this.Position.Y <= this.GetSpotPosition().Y - Harrier.ENGINE_FLAME_HEIGHT
                || this.HitAlreadyProcessed(dmg.DamageID))
                return false;

            // Saved to detect whether this hit crosses the 30 % HP line.
            bool wasDamaged = this.IsDamaged;

            // Deflect attacks missing the vulnerability box while not damaged
            if (!IsDamaged && this.Animator.CurrentAnimation != 1 && 
                !this.Animator.GetVulnerabilityBox().Intersects(hurtFrom.GetAttackBox()))
            {
                this.DeflectDamage(hurtFrom, dmg);
                return false;
            }

            // Only hits that reached the vulnerability box, or any hit once damaged or while the
            // side-on animation 1 plays, reach the base damage logic.
            bool res = base.DoDamage(hurtFrom, dmg);

            // When this hit crosses the threshold, the queued attack cycle is cleared and only
            // MoveUp is queued, unless it is already moving up.
            if (wasDamaged != IsDamaged && !m_fsm.IsInState((byte)Harrier.HarrierStates.MoveUp))
            {
                ClearNextStates();
                AppendNextState((byte)Harrier.HarrierStates.MoveUp);
            }

            return res;
        }
        /// <summary>
        /// Draws the body and child parts at the hovering position without changing the stored
        /// position.
        /// </summary>
        public override void Render()
        {
            // Using hover effect
            this.Position += this.mHoverDisplacement;

            base.Render();

            foreach (var o in mSubItems)
            {
                // Each child follows the main animator's 2D position, which already includes the
                // hover offset.
                o.Animation.SetPosition(this.Animator.Position2D);

                if (o.Animation.Visible)
                {
                    o.Animation.Render(this.GetRenderPriority() + o.RenderPriority);

                    // A second pass tints flashing parts while the damage blink is active or a
                    // colour effect is still in progress.
                    if (o.Flash && ((IsUnderFlashRatio && m_overlay.IsBlinking) || m_colorFXStep < 1.0f))
                    {
                        // A colour effect in progress takes precedence over the blink colour.
                        Color color = m_colorFXStep < 1.0f ? m_colorFX : m_overlay.BlinkColor;
                        // Drawn at a priority 0.001 below the part itself so the tint layers with
                        // that part.
                        o.Animation.Render( this.GetRenderPriority() + o.RenderPriority - 0.0009999999f,
                            o.Animation.CurrentAnimation, o.Animation.CurrentFrameID, 1, color);
                    }
                }
            }

            // Cancelling extra hovering move to prevent cumulation
            this.Position -= this.mHoverDisplacement;
        }
        /// <summary>
        /// Only the engine flames hurt, so the attack box is empty whenever the engine is hidden.
        /// </summary>
        public override Rectangle GetAttackBox()
        {
            Rectangle res = Rectangle.Empty;
            if (this.mEngine.Visible)
            {
                res = this.mEngine.GetAttackBox();

                // Correcting box position for the side engine
                if (this.mEngine.CurrentAnimation >= 6 && this.mEngine.CurrentAnimation <= 6)
                {
                    // With engine animation 6 and the jet left of its spot, the box is shifted
                    // right by 67 pixels.
                    if (this.Position.X < this.GetSpotPosition().X)
                        res.Offset(Harrier.SIDE_ENGINE_DISTANCE, 0);
                }
            }
            return res;
        }
        /// <summary>
        /// In the grenade attack the ground box around the landed jet is used; otherwise the
        /// collision box at the current position.
        /// </summary>
        public override Rectangle GetVulnerabilityBox()
        {
            if (this.m_fsm.IsInState((byte)Harrier.HarrierStates.GrenadeAttack))
                return ParisMath.OffsetExt(
                    this.DAMAGED_ON_GROUND_VULNERABILITY_BOX, this.Position);

            return ParisMath.OffsetExt(this.CollisionBox, this);
        }

        /// <summary>
        /// Keeps the engine looping on animation 3 over frames 3 to 5 instead of playing it to its
        /// end.
        /// </summary>
        private void CycleEngineAnim()
        {
            // Entering animation 3 starts at frame 3, skipping its opening frames.
            if (mEngine.CurrentAnimation != 3) // Display across animation because Boss inits with another animation
            {
                mEngine.CurrentAnimation = 3;
                mEngine.CurrentFrameID = 3;
            }

            // Reaching frame 6 wraps back to frame 3, so the flame keeps cycling while the jet
            // hovers.
            if (mEngine.CurrentFrameID == 6) mEngine.CurrentFrameID = 3;
        }

        /// <summary>
        /// Same as the base shot, but turns the projectile to face its velocity, snapped to half-pi
        /// steps.
        /// </summary>
        public override Projectile Shoot(Vector3 i_vOffset, Vector3 i_vSpeed,
            ProjectileSettingType i_projectileSetting, MKDamageInfo dmg = null)
        {
            Projectile projectile = base.Shoot(i_vOffset, i_vSpeed, i_projectileSetting, dmg);

            // Rotating projectile so it's facing its direction
            if (projectile != null)
                projectile.ForceRotate(i_vSpeed, Projectile.DirectionSnap.HalfPi);

            return projectile;
        }

        /// <summary>
        /// Converts a turret's current aiming animation into a muzzle offset and a bullet velocity
        /// of length 150 along that angle.
        /// </summary>
        void GetTurretOffset(bool right, out Vector3 offset, out Vector3 direction)
        {
            AnimatedObject2d turret = right ? this.mTurrets[1] : this.mTurrets[0];

            // Left turret animations 7 to 13 and right turret animations 21 to 27 both map to
            // index 0 to 6; for example left 10 and right 24 both give index 3, the centre angle.
            int optionIdx = turret.CurrentAnimation - (right ? 21 : 7);

            // With index 3 the left muzzle is at (-47, 26) and the right muzzle, after the shift
            // below, at (49, 26).
            offset = this.TURRET_OFFSET[optionIdx];
            direction = this.TURRET_DIRECTION[optionIdx] * 150f;
            // Both turrets share the offset table; the right one is 96 pixels further right.
            if ( right )
            {
                // Offseting the right turret
                offset.X += TURRET_DISTANCE;
            }
        }

        #region Hover Methods

        /// <summary>
        /// Only starts from rest; if already hovering the current direction is kept, so repeated
        /// calls do not cause a jerk.
        /// </summary>
        void HoverStart()
        {
            if (mHoverSpeed.Y == 0) mHoverSpeed.Y = HOVER_SPEED;
        }
        /// <summary>
        /// Stops hovering and removes the offset, so the jet is drawn at its real position.
        /// </summary>
        void HoverStop()
        {
            this.mHoverSpeed.Y = 0f;
            this.mHoverDisplacement = Vector3.Zero;
        }
        /// <summary>
        /// Moves the offset at HOVER_SPEED and reverses it once it passes 6 pixels either way;
        /// starting from 0 it reaches about 6 after 1.2 s and then swings to about -6.
        /// </summary>
        void HoverTick( float deltatime )
        {
            // The check runs before the step, so the offset can pass 6 pixels by up to one frame's
            // movement before turning.
            if (Math.Abs(mHoverDisplacement.Y) > HOVER_DISTANCE) mHoverSpeed.Y *= -1;

            mHoverDisplacement += mHoverSpeed * deltatime;
        }

        #endregion

        #endregion

        #region FSM States

        /// <summary>
        /// Parks the jet out of play before it enters: placed 120 below its spot outside the
        /// editor, with physics and the engine turned off.
        /// </summary>
        public override void StateWaitToEnter(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateWaitToEnter( stateStep, deltaTime );

            switch (stateStep )
            {
                case FSM.StateStep.Constructor:

                    if (!ContextManager.Singleton.EditorMode)
                    {
                        Vector3 posi = this.GetSpotPosition();
                        posi.Y += HARRIER_HEIGHT;
                        this.Position = posi;
                    }

                    // Speed and acceleration are zeroed and the body disabled so it stays where it
                    // is placed.
                    this.BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    this.BodyComponent.Displacement.Acceleration = Vector3.Zero;
                    this.BodyComponent.Enabled = false;
                    this.mEngine.Visible = false;
                break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Turns the body on, faces it, and on the first tick hands over to Idle.
        /// </summary>
        public override void StateEnter(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:

                    this.BodyComponent.Enabled = true;
                    this.Animator.Visible = true;
                    this.Animator.Paused = false;
                    // Initial facing comes from FaceRightOnStart.
                    this.HorizontalFlipped = !FaceRightOnStart;

                    break;

                // Entering lasts one tick before Idle takes over.
                case FSM.StateStep.Tick:
                    m_fsm.ChangeState((byte)States.Idle);
                    break;

                // Zone damage starts and the escape countdown restarts as Idle begins; states
                // later leave via Exit once it reaches zero and an alternate spot exists.
                case FSM.StateStep.Destructor:
                    StartZoneDamage( );
                    m_fEscapeTimer = this.EscapeDelay;
                    break;
            }
        }

        /// <summary>
        /// Holds the jet parked above the fight zone for 3 seconds, then queues the full attack
        /// cycle, or starts the damaged loop if already below 30 % HP.
        /// </summary>
        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateIdle(stateStep, deltaTime);

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:

                    // Resets the body to animation 0, the baron to 2, the engine to 3 and the
                    // turrets to their rest animations 3 and 17.
                    this.Animator.CurrentAnimation = 0;
                    this.mBaron.CurrentAnimation = 2;
                    this.mEngine.CurrentAnimation = 3; // One of the static moving animations
                    this.mTurrets[0].CurrentAnimation = 3;
                    this.mTurrets[1].CurrentAnimation = 17;
                    this.mEngine.Visible = false;
                    this.mTimer = 0f;

                    // Outside the editor the jet is moved to the zone's centre X at the parked
                    // height, 290 above the spot.
                    if (!ContextManager.Singleton.EditorMode)
                    {
                        Rectangle fightZone = this.GetFightZone();
                        this.Position = new Vector3(fightZone.Center.X, this.GetSpotPosition().Y - Harrier.ENGINE_FLAME_HEIGHT, 0f);
                    }

                break;

                case FSM.StateStep.Tick:

                    // mTimer counts seconds in Idle; the constructor reset it to 0.
                    this.mTimer += deltaTime;
                    if (this.mTimer > 3f)
                    {
                        // The cycle is 19 states: two rounds of descend, centre fire, wait,
                        // strafe, wait, side fire, climb (strafing right then left), then bombing,
                        // side descent, hedge-hop and side climb.
                        if (!IsDamaged)
                        {
                            this.AppendNextState((byte)Harrier.HarrierStates.MoveDown);
                            this.AppendNextState((byte)Harrier.HarrierStates.ShootCenter);
                            this.AppendNextState((byte)Harrier.HarrierStates.Waiting);
                            this.AppendNextState((byte)Harrier.HarrierStates.StrafeRight);
                            this.AppendNextState((byte)Harrier.HarrierStates.Waiting);
                            this.AppendNextState((byte)Harrier.HarrierStates.ShootSide);
                            this.AppendNextState((byte)Harrier.HarrierStates.MoveUp);
                            this.AppendNextState((byte)Harrier.HarrierStates.Waiting);
                            this.AppendNextState((byte)Harrier.HarrierStates.MoveDown);
                            this.AppendNextState((byte)Harrier.HarrierStates.ShootCenter);
                            this.AppendNextState((byte)Harrier.HarrierStates.Waiting);
                            this.AppendNextState((byte)Harrier.HarrierStates.StrafeLeft);
                            this.AppendNextState((byte)Harrier.HarrierStates.Waiting);
                            this.AppendNextState((byte)Harrier.HarrierStates.ShootSide);
                            this.AppendNextState((byte)Harrier.HarrierStates.MoveUp);
                            this.AppendNextState((byte)Harrier.HarrierStates.Bombing);
                            this.AppendNextState((byte)Harrier.HarrierStates.MoveDownSide);
                            this.AppendNextState((byte)Harrier.HarrierStates.HedgeHop);
                            this.AppendNextState((byte)Harrier.HarrierStates.MoveUpSide);
                            this.GotoNextState( );
                        }
                        else
                        {
                            // If damaged, prevent from doing move
                            this.m_fsm.ChangeState((byte)Harrier.HarrierStates.DamagedFall);
                        }
                    }
                    else
                        this.CycleEngineAnim();
                    break;

                case FSM.StateStep.Destructor:
                    mEngine.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Carpet-bombs from above the screen: starts one BOMB_DISTANCE in from the left zone edge
        /// and steps right one bomb at a time until near the right edge.
        /// </summary>
        public void StateBombing(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                // mTimer counts seconds since the last drop.
                case FSM.StateStep.Constructor:
                    this.mTimer = 0f;
                    Vector3 posi = this.Position;
                    posi.X = this.GetFightZone().Left + Harrier.BOMB_DISTANCE;
                    // Placed the screen height plus 20 pixels above the spot, out of view while
                    // bombing.
                    posi.Y = this.GetSpotPosition().Y - Constants.GAME_SCREENSIZE.Y - 20f;
                    this.Position = posi;
                    break;

                case FSM.StateStep.Tick:

                    // One bomb per second: e.g. a zone from 0 to 640 drops at X 64, 128 and so on
                    // up to 576, nine bombs in about nine seconds.
                    this.mTimer += deltaTime;
                    if (this.mTimer > BOMB_DELAY)
                    {
                        this.mTimer = 0f;
                        // Drop bomb

                        //! Hack Little trick needed to plays only if the player can hear it
                        // BODY HARRIER
                        Rectangle r = new Rectangle(

                            this.GetVisibilityZone().X,
                            this.GetVisibilityZone().Y + 32,
                            this.GetVisibilityZone().Width,
                            this.GetVisibilityZone().Height + 128);

                        // Bomb damage uses the ram and incendiary elemental values; the projectile
                        // starts at the jet with zero offset and speed.
                        MKDamageInfo dmg = new MKDamageInfo(
                            this, Harrier.BOMB_RAM_DMG, Harrier.BOMB_ELM_DMG, Harrier.BOMB_ELM_TYPE,
                            DamageType.Normal, false);
                        this.Shoot(Vector3.Zero, Vector3.Zero, ProjectileSettingType.HarrierBomb, dmg);

                        // The sound plays only when the visibility zone, shifted 32 down and
                        // extended 128 pixels, is on screen.
                        if (Scene2d.Active.IsVisibleOnScreen(r))
                            GameAudio.Singleton.PlaySound(222);

                        // Move to next postion
                        Vector3 nextPos = this.Position;
                        // Each drop shifts the jet one step right, so the next bomb lands 64
                        // pixels further.
                        nextPos.X += Harrier.BOMB_DISTANCE;
                        this.Position = nextPos;
                    }

                    // Checked every tick; after the drop at Right - 64 the jet moves past that
                    // line and the next queued state starts.
                    if (this.Position.X > this.GetFightZone().Right - Harrier.BOMB_DISTANCE)
                    {
                        this.GotoNextState();
                    }
                    break;

                // The body animator is visible again after bombing.
                case FSM.StateStep.Destructor:
                    this.Animator.Visible = true;
                    break;
            }
        }
        /// <summary>
        /// Shared vertical move used by the up, down, side and exit states: eases Y from mStartPos
        /// to cz over mTimer seconds while the engine plays start, move and stop animations.
        /// </summary>
        public void StateMove(FSM.StateStep stateStep, float deltaTime)
        {
            // Smaller Y is higher on screen, so a target Y below the current Y means climbing.
            bool isGoingUp = this.cz < this.Position.Y;
            // Animation 1 is the side-on body, which uses engine animations 6 to 8; the
            // front-facing body uses 3 to 5.
            int engineBaseAnimation = this.Animator.CurrentAnimation != 1 ? 3 : 6;

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:

                    // Hovering stops so the eased Y is not disturbed.
                    this.HoverStop();
                    this.mEngine.Visible = true;
                    this.mEngine.CurrentAnimation = engineBaseAnimation;
                    //! Hack Little trick needed to plays only if the player can hear it
                    // BODY HARRIER
                    Rectangle r = new Rectangle(

                        this.GetVisibilityZone().X,
                        this.GetVisibilityZone().Y + 32,
                        this.GetVisibilityZone().Width,
                        this.GetVisibilityZone().Height + 128);

                    if ( Scene2d.Active.IsVisibleOnScreen(r) )
                        GameAudio.Singleton.PlaySound(146);

                    // The engine flames deal damage
                    this.m_attackBoxDmgInfo = new MKDamageInfo(
                        this, Harrier.ENGINE_RAW_DAMAGE, Harrier.ENGINE_ELM_DAMAGE,
                        Harrier.ENGINE_ELM_TYPE, DamageType.Normal);
                    // Special damage id make be able to make repeat damage
                    // but still unable to damage more than once actroes
                    // frames.
                    m_attackBoxDmgInfo.DamageID = int.MinValue;
                    // The constructor reads neither cz nor mTimer, so callers can set them after
                    // calling this, as StateMoveUp does.
                    this.mStartPos = this.Position.Y;
                    this.mLerpTime = 0f;

                    break;

                case FSM.StateStep.Tick:
                    // mTimer holds the move duration here: with GO_UP_TIME 1.5 and 60 ticks a
                    // second, the lerp gains about 0.011 per tick and arrives in about 90 ticks.
                    this.mLerpTime = ParisMath.Clamp(this.mLerpTime + (deltaTime / this.mTimer), 0f, 1f);

                    // Smooth position On Y
                    float yPos = isGoingUp
                       ? Easing.EaseIn((float)this.mStartPos, (float)this.cz, (float)this.mLerpTime, EasingType.Sine)
                       : Easing.EaseOut((float)this.mStartPos, (float)this.cz, (float)this.mLerpTime, EasingType.Back);

                    // Y is eased from the first tick, while the engine is still in its start
                    // animation; climbing uses a sine ease-in, descending a back ease-out.
                    this.Position = new Vector3(this.Position.X, yPos, 0f);

                    //! Hack Little trick needed to plays only if the player can hear it
                    // BODY HARRIER
                    Rectangle zone = new Rectangle(

                        this.GetVisibilityZone().X,
                        this.GetVisibilityZone().Y + 32,
                        this.GetVisibilityZone().Width,
                        this.GetVisibilityZone().Height + 128);

                    // The engine animation's offset from its base gives the move phase: 0
                    // igniting, 1 moving, 2 arrived.
                    switch (this.mEngine.CurrentAnimation - engineBaseAnimation)
                    {
                        // Flambage
                        case 0:
                            // During ignition sound 147 plays once the engine is past frame 15 and
                            // the zone is visible.
                            if (Scene2d.Active.IsVisibleOnScreen(zone))
                            {
                                if ((this.mEngine.CurrentAnimation == 3 || this.mEngine.CurrentAnimation == 6)
                                    && this.mEngine.CurrentFrameID >= 16)

                                    GameAudio.Singleton.PlaySound(147);
                            }
                            // The move phase begins when the ignition animation finishes.
                            if (this.mEngine.Finished)
                            {
                                this.mEngine.CurrentAnimation++;
                            }
                            break;

                        // Moving
                        case 1:
                            // Sound 147 is started again each moving tick while visible.
                            if (Scene2d.Active.IsVisibleOnScreen(zone))
                            {
                                if (this.mEngine.CurrentAnimation == 4 || this.mEngine.CurrentAnimation == 7)

                                    GameAudio.Singleton.PlaySound(147);
                            }

                            // Distance to the target along the direction of travel; zero or
                            // negative means the target has been reached or passed.
                            float distance = isGoingUp
                                ? this.Position.Y - this.cz
                                : this.cz - this.Position.Y;

                            // Checking if arrived
                            if (distance <= 0f)
                            {
                                // Y is snapped to the target and the engine advances to its stop
                                // animation.
                                this.Position = new Vector3(this.Position.X, this.cz, this.Position.Z);
                                this.mEngine.CurrentAnimation++;

                                if (Scene2d.Active.IsVisibleOnScreen(zone))
                                {
                                    GameAudio.Singleton.PlaySound(148);
                                }
                            }
                            break;

                        // Arrived
                        case 2:
                            // The state ends only after the stop animation finishes, so the jet
                            // rests briefly at the target.
                            if (this.mEngine.Finished)
                            {
                                this.GotoNextState();
                            }
                            break;
                    }
                    break;

                // Clearing the damage info ends the flame damage, and the engine is hidden.
                case FSM.StateStep.Destructor:

                    this.m_attackBoxDmgInfo = null; // No longer damage
                    this.mEngine.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Climbs back to the parked height over GO_UP_TIME with the turrets at rest, then
        /// re-centres on the fight zone.
        /// </summary>
        public void StateMoveUp(FSM.StateStep stateStep, float deltaTime)
        {
            // StateMove runs first; its constructor does not depend on the values set below.
            StateMove(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
            {
                this.mTurrets[0].CurrentAnimation = 3;
                this.mTurrets[1].CurrentAnimation = 17;
                this.cz = GetSpotPosition().Y - Harrier.ENGINE_FLAME_HEIGHT;
                this.mTimer = Harrier.GO_UP_TIME;
            }
            else if (stateStep == FSM.StateStep.Destructor)
            {
                // After the climb the jet is moved to the zone's centre X at the parked height,
                // since strafes and side fire may have left it elsewhere.
                Rectangle fightZone = this.GetFightZone();
                this.Position = new Vector3( fightZone.Center.X, this.GetSpotPosition().Y - Harrier.ENGINE_FLAME_HEIGHT, 0f);
            }
        }

        /// <summary>
        /// Descends from the parked height to the hover height over GO_DOWN_TIME with the turrets
        /// turned to animations 0 and 20.
        /// </summary>
        public void StateMoveDown(FSM.StateStep stateStep, float deltaTime)
        {
            StateMove(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
            {
                this.mTurrets[0].CurrentAnimation = 0;
                this.mTurrets[1].CurrentAnimation = 20;
                // Target is 128 above the spot.
                this.cz = GetSpotPosition().Y - Harrier.HOVER_HEIGHT;
                this.mTimer = Harrier.GO_DOWN_TIME;
            }
        }
        /// <summary>
        /// Sets up the side-on pass: places the jet at the left edge above the screen with the side
        /// body, then descends almost to the ground.
        /// </summary>
        public void StateMoveDownSide(FSM.StateStep stateStep, float deltaTime)
        {
            // This setup runs before StateMove so the side-on animation is already set when
            // StateMove picks the engine base, giving animations 6 to 8.
            if (stateStep == FSM.StateStep.Constructor)
            {
                Rectangle fightZone = this.GetFightZone();
                Vector3 prevPos = Vector3.Zero;
                // Half the collision width from the left edge keeps the body inside the zone.
                prevPos.X = fightZone.Left + this.BodyComponent.CollisionRect.Width / 2;
                prevPos.Y = this.GetSpotPosition().Y - Harrier.ENGINE_FLAME_HEIGHT;
                this.Position = prevPos;

                // Animation 1 is also the value DoDamage and StateMove check for the side-on body.
                this.Animator.CurrentAnimation = 1;
                this.mBaron.CurrentAnimation = 3;

                for (int i = 0; i < this.mTurrets.Length; i++)
                    this.mTurrets[i].Visible = false;

                // Descends to 24 above the spot; the 3-second duration stays in mTimer for the
                // HedgeHop that follows in the cycle.
                this.cz = GetSpotPosition().Y - 24f;
                this.mTimer = Harrier.GO_DOWN_TIME;
            }

            // StateMove runs after the setup here, unlike StateMoveUp and StateMoveDown.
            this.StateMove(stateStep, deltaTime);
        }
        /// <summary>
        /// Flies the side-on jet low across the zone from its current X to the right edge, easing
        /// over the mTimer left by the previous state.
        /// </summary>
        public void StateHedgeHop(FSM.StateStep stateStep, float deltaTime)
        {
            Rectangle farZone = this.GetFightZone();

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:

                    // Attack designation
                    this.mStartPos = this.Position.X;
                    // Target X keeps half the collision width inside the right edge.
                    this.cz = this.GetFightZone().Right - this.BodyComponent.CollisionRect.Width / 2;
                    // Engine animation 0 is the takeoff that must finish before the crossing
                    // begins.
                    this.mEngine.CurrentAnimation = 0;

                    if (this.IsVisibleOnScreen)
                        GameAudio.Singleton.PlaySound(146);

                    // Reads the same X as the assignment above it, before the crossing starts.
                    this.mStartPos = this.Position.X;
                    this.mLerpTime = 0f;
                    this.HoverStart();
                    break;

                case FSM.StateStep.Tick:
                    // While the engine is still on animation 0, the Tick only waits for it to
                    // finish.
                    if (this.mEngine.CurrentAnimation != 0)
                    {
                        // mTimer is not set in this state; after MoveDownSide it holds 3, so the
                        // crossing takes about three seconds.
                        this.mLerpTime = ParisMath.Clamp(this.mLerpTime + (deltaTime / this.mTimer), 0f, 1f);

                        // Smooth position On X
                        Vector3 posi = this.Position;
                        // Sine ease-in and back ease-out along X.
                        posi.X = Easing.EaseInOut(this.mStartPos, this.cz, this.mLerpTime, EasingType.Sine, EasingType.Back);
                        this.Position = posi;

                        if (this.IsVisibleOnScreen)
                            GameAudio.Singleton.PlaySound(147);

                        // After 60 % of the crossing the engine and baron switch to their later
                        // animations, 2 and 4, once.
                        if (this.mEngine.CurrentAnimation == 1 && this.mLerpTime > 0.6)
                        {
                            this.mEngine.CurrentAnimation = 2;
                            this.mBaron.CurrentAnimation = 4;

                            if (this.IsVisibleOnScreen)
                            {
                                GameAudio.Singleton.PlaySound(148);
                                if (this.IsBaron)
                                    GameAudio.Singleton.PlaySound(295); // Baron's harrier
                            }
                        }

                        // The clamp makes the lerp land exactly on 1, so this equality ends the
                        // pass.
                        if (this.mLerpTime == 1) this.GotoNextState();
                    }
                    else if (this.mEngine.Finished)
                    {
                        // Advances from the takeoff animation to 1, which starts the crossing on
                        // the next tick.
                        this.mEngine.CurrentAnimation++;
                    }
                    break;

                case FSM.StateStep.Destructor:
                break;
            }
        }
        /// <summary>
        /// Climbs the side-on jet back to the parked height, then restores the front-facing body
        /// and the turrets.
        /// </summary>
        public void StateMoveUpSide(FSM.StateStep stateStep, float deltaTime)
        {
            // Set before StateMove because the constructor of StateMove does not need them, but
            // its Tick does.
            if (stateStep == FSM.StateStep.Constructor)
            {
                this.cz = GetSpotPosition().Y - Harrier.ENGINE_FLAME_HEIGHT;
                this.mTimer = Harrier.GO_UP_TIME;
            }

            // StateMove still sees body animation 1, so the side engine animations are used for
            // this climb.
            this.StateMove(stateStep, deltaTime);

            switch (stateStep)
            {
                case FSM.StateStep.Destructor:

                    // Restored only in the destructor, after StateMove has hidden the engine.
                    this.Animator.CurrentAnimation = 0;
                    this.mBaron.CurrentAnimation = 2; // Idle

                    for (int i = 0; i < this.mTurrets.Length; i++)
                        this.mTurrets[i].Visible = true;

                    break;
            }
        }

        /// <summary>
        /// Slides the hovering jet horizontally at a fixed speed toward cz, firing both turrets
        /// each time the left turret reaches its firing frame.
        /// </summary>
        public void StateStrafe(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Moves right at 120 pixels per second when the target is to the right,
                    // otherwise left.
                    float speed = this.cz > this.Position.X ? STRAFE_SPEED : -STRAFE_SPEED;
                    // Motion comes from the physics max speed, not from direct position writes.
                    this.BodyComponent.Displacement.MaxSpeed = Vector3.UnitX * speed;
                    // Animations 10 and 24 both map to turret index 3, so both guns fire along the
                    // centre angle.
                    this.mTurrets[0].CurrentAnimation = 10;
                    this.mTurrets[1].CurrentAnimation = 24;
                    this.HoverStart();
                    break;

                case FSM.StateStep.Tick:

                    // Read before the branches so arrival is tested with this tick's distance.
                    float distance = this.GetDistanceToTarget();

                    // Fire
                    if (this.mTurrets[0].HasJustChangedFrame
                        && this.mTurrets[0].CurrentFrameID == Harrier.STRAFE_SHOOT_FRAME_ID)
                    {
                        // Fire at player
                        Vector3 offset, direction;
                        // Both turrets fire together, timed on the left turret's frames.
                        this.GetTurretOffset( false, out offset, out direction); // Left turret
                        this.Shoot(offset, direction, ProjectileSettingType.Harrier);
                        this.GetTurretOffset( true, out offset, out direction);
                        this.Shoot(offset, direction, ProjectileSettingType.Harrier);

                        if (this.IsVisibleOnScreen)
                            GameAudio.Singleton.PlaySound(251);
                    }
                    // Can move to another spot
                    else if (this.mTurrets[0].Finished
                        && this.m_fEscapeTimer <= 0f
                        && this.HasAlternateSpots)
                    {
                        // Leaving for another spot is checked only after the turret animation
                        // finishes and only when no shot is due this tick.
                        this.m_fsm.ChangeState((byte)BossStates.Exit);
                    }
                    // Going for target
                    else if (distance < 0f)
                    {
                        // Sync position exactly to target
                        this.Position = new Vector3(this.cz, this.Position.Y, this.Position.Z);
                        // Once GetDistanceToTarget reports a negative value, X is snapped to the
                        // target and the next queued state begins.
                        this.GotoNextState();
                    }
                    break;

                // Stops the slide and puts the turrets back to rest.
                case FSM.StateStep.Destructor:
                    this.BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    this.mTurrets[0].CurrentAnimation = 3;
                    this.mTurrets[1].CurrentAnimation = 17;
                    break;
            }
        }
        /// <summary>
        /// Strafe ending 100 pixels inside the left zone edge.
        /// </summary>
        public void StateStrafeLeft(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                this.cz = this.GetFightZone().Left + Harrier.STRAFE_SIDE_OFFSET;
            }

            this.StateStrafe(stateStep, deltaTime);
        }
        /// <summary>
        /// Strafe ending 100 pixels inside the right zone edge.
        /// </summary>
        public void StateStrafeRight(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                this.cz = this.GetFightZone().Right - Harrier.STRAFE_SIDE_OFFSET;
            }

            this.StateStrafe(stateStep, deltaTime);
        }

        /// <summary>
        /// Sweeps one turret through its seven aiming animations, firing once per animation, then
        /// rotates it back to rest in 0.25 s steps.
        /// </summary>
        public void StateShootSide(FSM.StateStep stateStep, float deltaTime)
        {
            // On the left half of the zone the right turret fires, on the right half the left one.
            bool flipped = (int)this.Position.X < this.GetFightZone().Center.X;
            AnimatedObject2d turret = flipped ? this.mTurrets[1] : this.mTurrets[0];

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // The left turret sweeps from 7 up to 13 and the right turret from 27 down to
                    // 21.
                    turret.CurrentAnimation = flipped ? 27 : 7;
                    this.mTimer = 0f;
                    this.HoverStart();
                    break;

                case FSM.StateStep.Tick:

                    // Inside the aiming range between origin and end the turret is shooting;
                    // outside it, it is rotating back.
                    int endIdx = flipped ? 21 : 13;
                    int originIdx = flipped ? 27 : 7;
                    bool shooting = flipped 
                        ? (turret.CurrentAnimation <= originIdx && turret.CurrentAnimation >= endIdx)
                        : (turret.CurrentAnimation >= originIdx && turret.CurrentAnimation <= endIdx);

                    // Set each tick so the turret animation holds on its last frame when it
                    // finishes.
                    turret.CycleOnLastFrame = true;

                    if (shooting)
                    {
                        this.mTimer += deltaTime;

                        // One shot is fired on the tick the turret reaches firing frame 1.
                        if (turret.HasJustChangedFrame
                            && turret.CurrentFrameID == Harrier.STRAFE_SHOOT_FRAME_ID)
                        {
                            // Fire at player
                            Vector3 offset, direction;
                            this.GetTurretOffset(flipped, out offset, out direction);
                            this.Shoot(offset, direction, ProjectileSettingType.Harrier);

                            if (this.IsVisibleOnScreen)
                                GameAudio.Singleton.PlaySound(251);
                        }
                        else if (turret.Finished
                            && mTimer > TURRET_ROTATION_DELAY)
                        {
                            mTimer = 0f;
                            // After at least 0.334 s and a finished animation, the turret either
                            // steps one aim position or, at the end, drops 7 below it.
                            if (turret.CurrentAnimation == endIdx)
                            {
                                // Drops out of the aiming range: left 13 becomes 6, right 21
                                // becomes 14, so the rotate-back branch takes over.
                                turret.CurrentAnimation -= 7;
                            }
                            else
                            {
                                // The left turret steps up and the right turret down, mirroring
                                // the sweep.
                                if (!flipped) turret.CurrentAnimation++;
                                else turret.CurrentAnimation--;

                                turret.CycleOnLastFrame = true;
                            }
                        }
                    }
                    else
                    {
                        // Rotate to top position then fire
                        int endMoveIdx = flipped ? 17 : 3;
                        // Smooth turn
                        mTimer += deltaTime;
                        // One rotation step every 0.25 s: the left turret goes from 6 to 3 in
                        // three steps, the right from 14 to 17.
                        if (mTimer > 0.25f)
                        {
                            mTimer = 0f;
                            // Once at rest, the jet either escapes to another spot or continues
                            // the queue.
                            if (turret.CurrentAnimation == endMoveIdx)
                            {
                                // Movement finished
                                if (this.m_fEscapeTimer <= 0f && this.HasAlternateSpots)
                                {
                                    this.m_fsm.ChangeState((byte)BossStates.Exit);
                                }
                                else
                                {
                                    this.GotoNextState();
                                }
                            }
                            else
                            {
                                // Steps toward the rest animation from whichever side it is on.
                                if (endMoveIdx < turret.CurrentAnimation) turret.CurrentAnimation--;
                                else turret.CurrentAnimation++;
                            }
                        }
                    }

                    break;

                case FSM.StateStep.Destructor:

                    break;
            }
        }
        /// <summary>
        /// Fires both turrets together while rotating them toward the centre in mirrored steps:
        /// left 7 to 10, right 27 down to 24.
        /// </summary>
        public void StateShootCenter(FSM.StateStep stateStep, float deltaTime)
        {
            AnimatedObject2d leftTurret = this.mTurrets[0];
            AnimatedObject2d rightTurret = this.mTurrets[1];

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Left index 0 and right index 6 start at opposite ends of the angle table.
                    leftTurret.CurrentAnimation = 7;
                    rightTurret.CurrentAnimation = 27;
                    this.HoverStart();
                    break;

                case FSM.StateStep.Tick:

                    // Each finished turret animation either escapes, ends the state at the centre,
                    // or rotates one step.
                    if (leftTurret.Finished)
                    {
                        if (this.m_fEscapeTimer <= 0f && this.HasAlternateSpots)
                        {
                            this.m_fsm.ChangeState((byte)BossStates.Exit);
                        }
                        else
                        {
                            // 7 + 3 = 10, the left animation for index 3; the right turret reaches
                            // 24, also index 3, at the same moment.
                            int stopIndex = TURRET_POSITION_COUNT + 3;
                            if (leftTurret.CurrentAnimation == stopIndex)
                            {
                                this.GotoNextState();
                            }
                            else
                            {
                                // Left index i always pairs with right index 6 - i, so the two
                                // fans stay symmetric: 7 with 27, 8 with 26, 9 with 25.
                                leftTurret.CurrentAnimation++;
                                rightTurret.CurrentAnimation--;
                            }
                        }
                    }
                    else if (leftTurret.HasJustChangedFrame
                        && leftTurret.CurrentFrameID == Harrier.STRAFE_SHOOT_FRAME_ID)
                    {
                        // Fire at player (dual)
                        Vector3 offset, direction;
                        // Both guns fire on the tick the left turret reaches frame 1.
                        this.GetTurretOffset(false, out offset, out direction); // Left turret
                        this.Shoot(offset, direction, ProjectileSettingType.Harrier);

                        this.GetTurretOffset(true, out offset, out direction); // right
                        this.Shoot(offset, direction, ProjectileSettingType.Harrier);

                        if (this.IsVisibleOnScreen)
                            GameAudio.Singleton.PlaySound(251);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    leftTurret.CurrentAnimation = 3;
                    rightTurret.CurrentAnimation = 17;
                    break;
            }
        }
        /// <summary>
        /// Drops the damaged jet under gravity until it reaches the ground, then dies, throws
        /// grenades (baron) or lifts off again.
        /// </summary>
        public void StateDamagedFall(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    this.HoverStop();
                    // Switches to the damaged body and baron animations, hiding engine and
                    // turrets.
                    if (this.Animator.CurrentAnimation != 2) this.Animator.CurrentAnimation = 2;
                    if (this.mBaron.CurrentAnimation != 0) this.mBaron.CurrentAnimation = 0;
                    this.mEngine.Visible = false;
                    foreach (var s in this.mTurrets) s.Visible = false;
                    // Tile collision and player gravity make the fall physical.
                    this.BodyComponent.CollideWithTiles = PlayfieldMask.PHYSICALS;
                    this.BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                    this.BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                    break;

                case FSM.StateStep.Tick:

                    // Lands on a tile hit along Y or on reaching the spot height, whichever comes
                    // first.
                    if (this.BodyComponent.HasCollidedWithPlayfieldOnY
                        || (this.Position.Y >= this.GetSpotPosition().Y))
                    {
                        // Y snaps to the spot height so later states start from ground level.
                        Vector3 posi = this.Position;
                        posi.Y = this.GetSpotPosition().Y;
                        this.Position = posi;

                        if (this.IsVisibleOnScreen)
                            GameAudio.Singleton.PlaySound(173);

                        // A jet at zero HP dies here, after landing, instead of in DoDamage.
                        if (this.HP <= 0)
                            this.GoToDeadState(false);
                        else if(this.IsBaron)
                            this.m_fsm.ChangeState((byte)Harrier.HarrierStates.GrenadeAttack);
                        else
                            this.m_fsm.ChangeState((byte)Harrier.HarrierStates.DamagedFly);
                    }
                    break;

                case FSM.StateStep.Destructor:

                    break;
            }
        }
        /// <summary>
        /// Lifts the damaged jet from the ground to hover height over one second, then strafes.
        /// </summary>
        public void StateDamagedFly(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:

                    this.HoverStop();

                    this.BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    this.BodyComponent.Displacement.Acceleration = Vector3.Zero;
                    // Called before the state sets the Y target in cz below.
                    this.AimClosestPlayer();
                    this.mEngine.Visible = true;

                    // Target Y is the hover height, 128 above the spot.
                    this.cz = GetSpotPosition().Y - Harrier.HOVER_HEIGHT;
                    this.mStartPos = this.Position.Y;
                    this.mLerpTime = 0f;
                    // One-second duration used as the lerp divisor.
                    this.mTimer = Harrier.DAMAGED_FLY_DELAY;
                    break;

                case FSM.StateStep.Tick:

                    // A hit that empties HP during the lift sends it back to DamagedFall, which
                    // then enters the dead state on landing.
                    if (this.HP <= 0) // in case of another damage
                    {
                        this.m_fsm.ChangeState((byte)Harrier.HarrierStates.DamagedFall);
                    }
                    else
                    {
                        // mLerpTime gains deltaTime here and deltaTime / mTimer on the next line
                        // before clamping; with mTimer at 1 and a 0.016 s frame it rises by about
                        // 0.032 per tick, reaching 1 in about 31 ticks.
                        this.mLerpTime += deltaTime;
                        this.mLerpTime = ParisMath.Clamp(this.mLerpTime + (deltaTime / this.mTimer), 0f, 1f);

                        //Smooth position On Y
                        Vector3 posi = this.Position;
                        // Quadratic ease-in and quintic ease-out along Y.
                        posi.Y = Easing.EaseInOut(this.mStartPos, this.cz, this.mLerpTime, EasingType.Quadratic, EasingType.Quintic);
                        this.Position = posi;

                        // Strafe once arrived
                        if (this.mLerpTime == 1f)
                        {
                            // Equality is reliable because the value is clamped at exactly 1.
                            this.m_fsm.ChangeState((byte)Harrier.HarrierStates.DamagedStrafe);
                        }

                        // The engine flames loop while lifting.
                        this.CycleEngineAnim();

                    }
                    break;

                case FSM.StateStep.Destructor:

                    this.mEngine.Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Slides the damaged jet sideways over 1.5 seconds toward a target X, then queues a short
        /// wait and another fall.
        /// </summary>
        public void StateDamagedStrafe(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:

                    // Called before cz is compared with the spot X below.
                    this.AimClosestPlayer();

                    this.mStartPos = this.Position.X;
                    this.mLerpTime = 0f;
                    this.mTimer = Harrier.DAMAGED_STRAFE_DELAY;

                    Rectangle fightZone = this.GetFightZone();

                    //If not with a changed target, get a random spot
                    if (this.cz == this.GetSpotPosition().X)
                    {
                        // If cz still equals the spot X after aiming, a random X inside the fight
                        // zone is used.
                        this.cz = ParisMath.GetRandom(
                            fightZone.Left, fightZone.Right);
                    }
                    // Prevent from stalling on borders
                    int minOffset = 8 + this.BodyComponent.CollisionRect.Width / 2;
                    this.cz = ParisMath.Clamp(this.cz, fightZone.Left + minOffset, fightZone.Right - minOffset);

                    this.HoverStart();
                    break;

                case FSM.StateStep.Tick:
                    if (this.HP <= 0)
                    {
                        this.m_fsm.ChangeState((byte)Harrier.HarrierStates.DamagedFall);
                        break;
                    }

                    // Same double increment as DamagedFly: deltaTime plus deltaTime / 1.5 per
                    // tick, so about 0.027 per 0.016 s frame.
                    this.mLerpTime += deltaTime;
                    this.mLerpTime = ParisMath.Clamp(this.mLerpTime + (deltaTime / this.mTimer), 0f, 1f);

                    Vector3 posi = this.Position;
                    posi.X = Easing.EaseInOut(this.mStartPos, this.cz, this.mLerpTime, EasingType.Quadratic, EasingType.Quintic);
                    this.Position = posi;

                    this.CycleEngineAnim();

                    // Change state
                    if (this.mLerpTime == 1f)
                    {
                        // The damaged loop continues: Waiting, then DamagedFall, which leads back
                        // here through GrenadeAttack or DamagedFly.
                        this.ClearNextStates();
                        this.AppendNextState((byte)HarrierStates.Waiting);
                        this.AppendNextState((byte)HarrierStates.DamagedFall);
                        this.GotoNextState();
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }
        /// <summary>
        /// Baron-only landed attack: plays the baron throwing animation, releasing a grenade on
        /// four set frames, then escapes or lifts off.
        /// </summary>
        public void StateGrenadeAttack(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:

                    // Movement and hover stop while the baron throws.
                    this.mBaron.CurrentAnimation = 1;
                    this.BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    this.BodyComponent.Displacement.Acceleration = Vector3.Zero;
                    this.HoverStop();

                    break;

                case FSM.StateStep.Tick:
                    // Zero HP goes straight to the dead state since the jet is already on the
                    // ground.
                    if (this.HP <= 0)
                    {
                        GoToDeadState(false);
                    }
                    else if (this.mBaron.Finished)
                    {
                        // Cancel flight
                        if (this.m_fEscapeTimer <= 0f && this.HasAlternateSpots)
                            this.m_fsm.ChangeState((byte)BossStates.Exit);
                        else
                            this.m_fsm.ChangeState((byte)Harrier.HarrierStates.DamagedFly);
                    }
                    else if (this.mBaron.HasJustChangedFrame)
                    {
                        // Index into the frame table; -1 means this frame throws nothing.
                        int noPlayerIdx = Array.IndexOf(BARON_GRENADE_FRAME_ID, this.mBaron.CurrentFrameID);
                        if (noPlayerIdx != -1)
                        {
                            MKDamageInfo dmg = new MKDamageInfo(
                                this, BARON_GRENADE_RAW_DMG, BARON_GRENADE_ELM_DMG,
                                BARON_GRENADE_ELM_TYPE, DamageType.Normal);

                            // Even indices throw at 300 with angle -pi/10, odd ones at 475 with
                            // angle -pi/4.
                            int power = noPlayerIdx % 2 == 0 ? 300 : 475;
                            float angle = noPlayerIdx % 2 == 0 ? -(ParisMath.Pi / 10f) : -(ParisMath.Pi / 4f);

                            Vector3 speed = ParisMath.Vector3FromAngle( angle ) * (float)power;
                            // Indices 2 and 3 mirror the throw on X; for example frame 19 gives
                            // index 2: power 300, angle -pi/10, X negated, spawn offset (-47,
                            // -72).
                            if (noPlayerIdx > 1) speed.X = -speed.X;

                            // Each grenade gets the baron's incendiary damage info; the offset
                            // table matches the index chosen above.
                            Grenade.Throw(this,
                                Position + BARON_GRENADE_OFFSET[noPlayerIdx], speed,
                                GrenadeTypes.Baron, dmg, false, 0.2f);

                            if (this.IsVisibleOnScreen)
                                GameAudio.Singleton.PlaySound(265);
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:

                    this.mBaron.CurrentAnimation = 0;
                    break;
            }
        }
        /// <summary>
        /// Pauses for half a second between queued moves, or leaves for another spot once the
        /// escape countdown has run out.
        /// </summary>
        public void StateWaiting(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:

                    this.mEngine.Visible = false;
                    this.mTimer = 0f;
                    break;

                case FSM.StateStep.Tick:
                    this.mTimer += deltaTime;
                    // The escape check runs every tick, so an expired countdown ends the wait at
                    // once.
                    if (this.m_fEscapeTimer <= 0f && this.HasAlternateSpots)
                        this.m_fsm.ChangeState((byte)BossStates.Exit);
                    else if (this.mTimer > Harrier.DEFAULT_WAIT_DELAY)
                        this.GotoNextState();
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Flies up off screen like MoveUp, picks another spot and queues WaitToEnter so the fight
        /// resumes there.
        /// </summary>
        public override void StateExit(FSM.StateStep stateStep, float deltaTime)
        {
            // Shared with classic move
            this.StateMove(stateStep, deltaTime);

            switch (stateStep)
            {
                // StateMove's constructor has already run, and its Tick reads the cz and mTimer
                // values set here.
                case FSM.StateStep.Constructor:
                    this.m_bEscapedOnce = true;

                    // Climbs to the parked line over 1.5 seconds.
                    this.cz = GetSpotPosition().Y - Harrier.ENGINE_FLAME_HEIGHT;
                    this.mTimer = Harrier.GO_UP_TIME;

                    // FindOtherSpot is called before the queue is reset, and the zone visited flag
                    // is cleared.
                    this.FindOtherSpot();
                    this.m_bVisitedZone = false;
                    // Any remaining attack cycle is discarded so only WaitToEnter follows.
                    this.ClearNextStates();
                    this.AppendNextState((byte)BossStates.WaitToEnter);
                    break;

                case FSM.StateStep.Destructor:

                    // After the climb the jet jumps to its spot position; WaitToEnter then places
                    // it 120 below that spot outside the editor.
                    this.Position = this.GetSpotPosition();
                    break;
            }
        }

        /// <summary>
        /// Plays the variant's death: swaps to the preloaded death animation, hides child parts,
        /// adds explosion or shake, and awards the baron kill once.
        /// </summary>
        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            // Base handling runs before the animation swap below.
            base.StateDead(stateStep, deltaTime);

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:

                    // Replaces the animation set; Reset restores it from mOriginalAnim.
                    this.Animator.AnimationSetPath = this.mDeathAnimationPath;
                    // The death set holds the baron sequence at 0 and the alternate one at 1.
                    this.Animator.CurrentAnimation = this.IsBaron ? 0 : 1;

                    this.StopColorFX();

                    // The non-baron gets the mega explosion reserved in Init; the baron instead
                    // plays a sound and shakes the camera when on screen.
                    if (!this.IsBaron)
                    {
                        // Play big crash explosion
                        MegaBigExplosionFX.SpawnWithActor( this, 62, null,
                            BigExplosionFX.Patterns.WardroidDeath);
                    }
                    else if (this.IsVisibleOnScreen)
                    {
                        // Shake screen
                        GameAudio.Singleton.PlaySound(145);
                        Scene2d.Active.ApplyGeneralCameraShakeInRange(
                            this.Position2D, 800f, new Vector2(0f, 4f), 7f);
                    }

                    // Tile collision is set again for the dead body.
                    this.BodyComponent.CollideWithTiles = PlayfieldMask.PHYSICALS;

                    // Child parts are hidden because the death animation replaces the whole jet.
                    foreach (var o in mSubItems) o.Animation.Visible = false;

                    // Award achievement to all alive players in same world.
                    if (m_fsm.PreviousState != (byte)States.Dead
                        && this.IsBaron)
                    {
                        // Guarded by the previous state so entering Dead again does not count the
                        // kill twice.
                        StatsManagerBase.Singleton.IncrementStatAll((int)GameStatsID.HarrierBossKill, 1);
                        AchievementManager.Singleton.UnlockAchievementAll((int)AchievementID.BaronBashing);
                    }
                    break;

                // Death animation cues: a camera shake at frame 134 for the baron, sound 80 at
                // frame 62 for the alternate, each once on the frame change.
                case FSM.StateStep.Tick:

                    // Small Explosion
                    if (this.IsBaron
                        && this.IsVisibleOnScreen
                        && this.Animator.CurrentFrameID == 134
                        && this.Animator.HasJustChangedFrame)
                        Scene2d.Active.ApplyGeneralCameraShakeInRange(
                            this.Position2D, 800f, new Vector2(0f, 6f), 1.5f);
                    else if (!this.IsBaron
                        && this.IsVisibleOnScreen
                        && this.Animator.CurrentFrameID == 62
                        && this.Animator.HasJustChangedFrame)
                        GameAudio.Singleton.PlaySound(80);

                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }
        #endregion
    }
}
