/*
 * Runs a boss actor as a state machine in which each attack state ends by popping the next state
 * from a queue. The queue is filled by the idle, enter and appear states. The tank waits hidden
 * until a player enters its fight zone, plays its appear animation, and then cycles through
 * charges, jumps, a laser sweep, barks and two kinds of missile volleys. Xdest is shared by every
 * movement state as the X target, and m_iShotsToFire is shared between the shooting states and
 * Shoot. Death is held back while the tank is airborne, and damage is deflected while it charges
 * or appears.
 */
using Microsoft.Xna.Framework;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;
using Paris.Engine.Scene;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.System.FSM;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using System.ComponentModel;
using Paris.Engine.Context;

namespace Paris.Game.Actor
{
	/// <summary>
	/// Most attack states end with the same check: when m_fEscapeTimer has run out and
	/// HasAlternateSpots is true, Xdest is set to the current spot and control goes to the base
	/// Walk state through ShouldChangeDirectionToGoToState. Otherwise GotoNextState pops the queue.
	/// </summary>
	public class DogTank : Boss
    {
        #region Attack Data

        public const string PROJECTILE_TEMPLATE = "Bullets\\DogTankMissile";
        public const string PROJECTILESMALL_TEMPLATE = "Bullets\\DogTankSmallMissile";

        public const float PROJECTILE_SPEED = 300f;
        private const float PROJECTILE_RAW_DMG = 24f;
        /// <summary>
        /// With zero elemental damage, the elemental type passed with the large missile's damage
        /// info carries no elemental hit.
        /// </summary>
        private const float PROJECTILE_ELM_DMG = 00f;
        private const ElementalType PROJECTILE_ELM_TYPE = ElementalType.Count;

        private const float IDLE_DELAY = 1.0f;

        private const float LASER_RAW_DMG = 12f;
        private const float LASER_ELM_DMG = 16;
        private const ElementalType LASER_ELM_TYPE = ElementalType.Electrical;
        private const float LASER_JUMP_HEIGHT = 72f;

        private const float CHARGE_SPEED = 220f;
        private const float WALK_SPEED = 120f;

        /// <summary>
        /// Spawn offsets are written for a right-facing tank and are mirrored through InvertFacing
        /// when the tank faces left.
        /// </summary>
        public static readonly Vector3 PROJECTILE_OFFSET = new Vector3(40, -30, 0);
        public static readonly Vector3 SMALLPROJECTILE_OFFSET = new Vector3(10, -30, 0);

        /// <summary>
        /// Y is negative, so the impulse pushes the body upward. Gravity from PlayerSettings then
        /// brings it back down.
        /// </summary>
        private static readonly Vector3 JUMP_IMPULSE = new Vector3(0, -480, 0);
        private const int SPOTS_COUNT = 5;

        private const float FIGHT_DETECT_RANGE = 56f;
        /// <summary>
        /// Declared here but not read anywhere in this class.
        /// </summary>
        private const float FRENZY_HP_RATIO_REQUIREMENT = 0.25f;

        /// <summary>
        /// Angles are in degrees and indexed by Shoot as Length minus the shots remaining.
        /// StateShootMissiles starts with 9 of the 10 entries, so a volley uses indices 1 through
        /// 9.
        /// </summary>
        private static readonly float[] SHOT_ANGLE = new float[] { 0, 12, -10, 3, -3, 0, 12, -10, 3, -3 };
        /// <summary>
        /// MINISHOT_ANGLE and MINISHOT_SPEED are parallel arrays: small shot i uses both entries at
        /// i. All four angles are negative, which in Y-down screen space tilts the shots upward.
        /// </summary>
        private static readonly float[] MINISHOT_ANGLE = new float[] { -40, -35, -30, -25 };
        private static readonly float[] MINISHOT_SPEED = new float[] { 200, 300, 350, 400 };

        #endregion

        /// <summary>
        /// Returning false means the base does not skip straight to death. The Tick override below
        /// decides when to enter Dead.
        /// </summary>
        protected override bool GoDirectlyToDeath { get { return false; } }

        /// <summary>
        /// Shots left in the current volley. It is set by each shooting state's constructor and
        /// decremented by Shoot only when a projectile actually spawns.
        /// </summary>
        private int m_iShotsToFire = 0;
        /// <summary>
        /// Shared by two states: StateIdle counts elapsed seconds in it, while StateBark uses it as
        /// a countdown of finished bark cycles.
        /// </summary>
        private float mTimer = 0f;
        /// <summary>
        /// Render priority for the shoot-cycle mask, kept a hair below that of the last spawned
        /// large or small missile.
        /// </summary>
        private float mMaskRenderPriority = 0f;
        /// <summary>
        /// X coordinate that the current jump, walk, charge or laser state moves toward.
        /// RenderDebug also draws it during gameplay.
        /// </summary>
        private float Xdest = 0f;

        /// <summary>
        /// Frames of the death animation paired with flash colours, which the base uses for the
        /// death flashes.
        /// </summary>
        protected override List<DieSequenceFlashFrame> FlashSequence { get { return FLASH_SEQUENCE; } }
        private readonly List<DieSequenceFlashFrame> FLASH_SEQUENCE = new List<DieSequenceFlashFrame>()
        {
            new DieSequenceFlashFrame(7, Color.White),
            new DieSequenceFlashFrame(8, Color.White),
            new DieSequenceFlashFrame(9, Color.Black),
            new DieSequenceFlashFrame(11, Color.White),
            new DieSequenceFlashFrame(12, Color.White),
            new DieSequenceFlashFrame(14, Color.White),
            new DieSequenceFlashFrame(15, Color.Black),
            new DieSequenceFlashFrame(16, Color.Black),
            new DieSequenceFlashFrame(19, Color.White, true),
            new DieSequenceFlashFrame(20, Color.Black),
            new DieSequenceFlashFrame(21, Color.Black),
            new DieSequenceFlashFrame(24, Color.White),
            new DieSequenceFlashFrame(25, Color.Black),
            new DieSequenceFlashFrame(26, Color.Black),
            new DieSequenceFlashFrame(28, Color.White),
            new DieSequenceFlashFrame(29, new Color(230, 69, 49)),
            new DieSequenceFlashFrame(31, Color.Black),

            new DieSequenceFlashFrame(70, Color.White),
            new DieSequenceFlashFrame(73, Color.Black),
            new DieSequenceFlashFrame(74, Color.White),
            new DieSequenceFlashFrame(75, Color.White),
            new DieSequenceFlashFrame(76, Color.White),
            new DieSequenceFlashFrame(78, Color.Black),
            new DieSequenceFlashFrame(79, Color.White),
            new DieSequenceFlashFrame(80, Color.White),
            new DieSequenceFlashFrame(82, Color.White),
            new DieSequenceFlashFrame(83, Color.Black),
            new DieSequenceFlashFrame(84, Color.White),
            new DieSequenceFlashFrame(87, Color.Black),
            new DieSequenceFlashFrame(89, Color.Black),
            new DieSequenceFlashFrame(90, Color.White),
            new DieSequenceFlashFrame(93, Color.Black),
            new DieSequenceFlashFrame(95, Color.White)
        };

        /// <summary>
        /// Distance from the spot to the outer side zones used by jumps and by StateWalkSide. It is
        /// exposed to the editor as a class-level property.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class"), Description("Delimits sides.")]
        public float SideZonesWidthOffset { get; set; }
        /// <summary>
        /// Distance from the spot to the inner walk zones used by the laser, charge and walk-charge
        /// states.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class"), Description("Delimits sides walk zones.")]
        public float SideWalkZonesWidthOffset { get; set; }

        public override string BossMusicTrackName
        {
            get { return "06_Mech_Dogs"; }
        }

        /// <summary>
        /// The side-zone offset takes its starting value, 120, from WALK_SPEED. The walk-zone
        /// offset starts at 80, so walk zones sit inside the side zones.
        /// </summary>
        public DogTank()
        {
            SideZonesWidthOffset = WALK_SPEED;
            SideWalkZonesWidthOffset = 80f;
        }

		/// <summary>
		/// Pools are sized to SHOT_ANGLE.Length (10) for both missile templates. A large volley
		/// fires 9 and a small one 4, so one volley fits in either pool.
		/// </summary>
		public override void Init()
		{
            base.Init();

            UpdateViewZoneRadius(0);

            GameObjectPoolManager.Singleton.AddPool(PROJECTILE_TEMPLATE, SHOT_ANGLE.Length);
            GameObjectPoolManager.Singleton.AddPool(PROJECTILESMALL_TEMPLATE, SHOT_ANGLE.Length);
            GameFX.AllocateFX(GameFX.Types.HitSolid, 4);
            MegaBigExplosionFX.AllocateInstances(1);
        }

        /// <summary>
        /// Restores gravity-driven displacement and clears the volley counter, since jump and laser
        /// states change MaxSpeed and Speed directly.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            m_bodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
            m_bodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
            m_bodyComponent.Displacement.Speed = Vector3.Zero;

            m_iShotsToFire = 0;
        }

        /// <summary>
        /// Returns an X on one side of the spot. With opposideSide true it is the side the tank
        /// faces, otherwise the side behind it. sideZone picks the outer or inner offset. Example:
        /// facing right, spot X 500, default offsets: (true, true) gives 620, (true, false) 380,
        /// (false, true) 580, (false, false) 420.
        /// </summary>
        float GetSideZonePosX(bool sideZone, bool opposideSide)
        {
            bool rightSide = IsFacingRight;
            // Flipping here makes false select the side behind the tank.
            if (!opposideSide)
                rightSide = !rightSide;

            float offset = sideZone ? SideZonesWidthOffset : SideWalkZonesWidthOffset;
            offset *= rightSide ? 1f : -1f;

            return GetSpotPosition().X + offset;
        }

        /// <summary>
        /// Each callback's position matches DogTankStates, from Appear = 8 upward, and the casts of
        /// those enum values to byte are what select these states elsewhere.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateAppear));
            m_fsm.AddState(new FSM.State(StateShootMissiles));
            m_fsm.AddState(new FSM.State(StateJumpFront));
            m_fsm.AddState(new FSM.State(StateJumpCenter));
            m_fsm.AddState(new FSM.State(StateJumpBack));
            m_fsm.AddState(new FSM.State(StateLaser));
            m_fsm.AddState(new FSM.State(StateCharge));
            m_fsm.AddState(new FSM.State(StateBark));
            m_fsm.AddState(new FSM.State(StateShootSmallMissiles));
            m_fsm.AddState(new FSM.State(StateWalkSide));
            m_fsm.AddState(new FSM.State(StateWalkCharge));
            m_fsm.AddState(new FSM.State(StateWalkCenter));
        }

        /// <summary>
        /// Values run from Appear = 8 through WalkCenter = 19, so all fit in the byte IDs the state
        /// machine uses. Custom aliases Count (20) as the first free ID.
        /// </summary>
        protected enum DogTankStates : int
        {
            Appear = 8,
            ShootMissiles,
            JumpFront,
            JumpCenter,
            JumpBack,
            Laser,
            Charge,
            Bark,
            ShootSmallMissiles,
            WalkSide,
            WalkCharge,
            WalkCenter,
            Count,
            Custom = Count
        }

        /// <summary>
        /// Hits whose DamageID was already handled, or that arrive while dying, are ignored. During
        /// Charge and Appear the tank is invulnerable and deflects the hit instead. Only in the
        /// remaining states does the base apply damage.
        /// </summary>
        public override bool DoDamage(GameObject2d i_hurtFrom, DamageInfo i_dmg)
        {
            if (HitAlreadyProcessed(i_dmg.DamageID) || IsDying)
                return false;
            else if (m_fsm.CurrentState == (byte)DogTankStates.Charge || m_fsm.CurrentState == (byte)DogTankStates.Appear)
            {
                DeflectDamage(i_hurtFrom, i_dmg);
                return false;
            }
            else
                return base.DoDamage(i_hurtFrom, i_dmg);
        }

        /// <summary>
        /// Laser counts as airborne together with the three jump states, because the tank leaves
        /// its ground position during the sweep.
        /// </summary>
        bool IsInTheAir()
        {
            return m_fsm.IsInState((byte)DogTankStates.JumpFront)
                || m_fsm.IsInState((byte)DogTankStates.JumpCenter)
                || m_fsm.IsInState((byte)DogTankStates.JumpBack)
                || m_fsm.IsInState((byte)DogTankStates.Laser);
        }

        /// <summary>
        /// Zero HP only forces Dead once the tank is out of the airborne states. A tank killed
        /// mid-jump finishes the jump first, and the check runs again every tick until it is
        /// grounded.
        /// </summary>
        public override void Tick(float i_fDeltaTime)
        {
            if (HP <= 0 && !IsInTheAir() && !m_fsm.IsInState((byte)States.Dead)) 
            {
                m_fsm.ChangeState((byte)States.Dead);
            }
            
            base.Tick(i_fDeltaTime);
        }

		/// <summary>
		/// Four markers are drawn: blue at the outer side zones and green at the inner walk zones,
		/// on both sides of the spot.
		/// </summary>
		public override void RenderDebug()
		{
            base.RenderDebug();

            Renderer r = Renderer.Singleton;

            Vector2 pos = GetSpotPosition().ToVector2();

            Vector2 v = pos;
            // Drawing walk side zones
            v.X = GetSideZonePosX(true, true);
            r.DrawCircle(v, 8, Color.Blue);
            v.X = GetSideZonePosX(false, true);
            r.DrawCircle(v, 8, Color.Green);
            v.X = GetSideZonePosX(true, false);
            r.DrawCircle(v, 8, Color.Blue);
            v.X = GetSideZonePosX(false, false);
            r.DrawCircle(v, 8, Color.Green);

            // Debug for gameplay (Not in editor)
            if (!ContextManager.Singleton.EditorMode)
            {
                r.DrawCircle(new Vector2(Xdest, GetSpotPosition().Y), 10, Color.Aqua);
            }
        }

        /// <summary>
        /// The zone markers are shown in the editor only for the selected instance.
        /// </summary>
        public override void RenderEditor()
        {
            base.RenderEditor();
            if (Selected) RenderDebug();
        }

        /// <summary>
        /// The volley type follows the current state. The angle index grows as shots are used: four
        /// small shots go 0 to 3, pairing -40° with speed 200 up to -25° with 400. The clamp keeps
        /// the index inside the array if the counter ever exceeds the array length.
        /// </summary>
        void Shoot()
        {
            bool shootingMinis = m_fsm.CurrentState == (byte)DogTankStates.ShootSmallMissiles;
            ProjectileSettingType type = shootingMinis ? ProjectileSettingType.DogTankSmall : ProjectileSettingType.DogTankLarge;
            
            int anglesCount = shootingMinis ? MINISHOT_ANGLE.Length : SHOT_ANGLE.Length;
            int angleIndex = (shootingMinis ? MINISHOT_ANGLE.Length : SHOT_ANGLE.Length) - m_iShotsToFire;
            angleIndex = angleIndex.Clamp(0, anglesCount - 1);

            // The velocity is built along X, mirrored for facing, then rotated about Z. The angle
            // is negated when facing left so the tilt stays the same on screen on both sides.
            Vector3 offset = (shootingMinis ? SMALLPROJECTILE_OFFSET : PROJECTILE_OFFSET).InvertFacing(IsFacingRight);
            Vector3 speed = new Vector3(shootingMinis ? MINISHOT_SPEED[angleIndex] : PROJECTILE_SPEED, 0, 0).InvertFacing(IsFacingRight);
            float angle = ParisMath.DegreeToRadian(shootingMinis ? MINISHOT_ANGLE[angleIndex] : SHOT_ANGLE[angleIndex]);
            if (!IsFacingRight)
                angle = -angle;
            
            Matrix shootAngle = Matrix.CreateRotationZ(angle);
            speed = Vector3.Transform(speed, shootAngle);
            
            MKDamageInfo dmgInfo = new MKDamageInfo(this, PROJECTILE_RAW_DMG, PROJECTILE_ELM_DMG, PROJECTILE_ELM_TYPE);
            Projectile p = Projectile.Spawn(this, Position + offset, speed, dmgInfo, type, false);
            // When the pool yields no projectile, the counter is left unchanged, so the next
            // trigger frame retries the same angle.
            if (p != null)
            {
                // due to animation bugs with the two shooting modes, we have to check here if we have a mask to flip
                if (!shootingMinis) p.HorizontalFlipped = speed.X < 0;
                p.HitSound = (int)SndID.ShockExplode;
                
                // The mask priority follows the newest projectile, keeping the layer drawn during
                // the shoot cycle ordered just below it.
                mMaskRenderPriority = p.GetRenderPriority() - 0.0009999999f;
                m_iShotsToFire--;

                if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound((int)SndID.DogTankShootMissile);
            }
        }

        /// <summary>
        /// Displacement stays disabled while the crouch animation plays and is enabled by StateJump
        /// when DogTankJumpBegin finishes. The horizontal speed is distance over airtime, stored in
        /// MaxSpeed.X. Example: Xdest 240 units ahead and an airtime of 1.0 s gives 240 units per
        /// second, so the tank lands on Xdest.
        /// </summary>
        void SetupJump()
        {
            m_bodyComponent.Displacement.Enabled = false;
            m_bodyComponent.Displacement.Speed = JUMP_IMPULSE;

            // Calculate speed to go to the target spot
            float atimetoland = CalculateTimeToLand(Position.Y);
            float xdist = Xdest - Position.X;
            float xspeed = xdist / atimetoland;
            m_bodyComponent.Displacement.MaxSpeed = new Vector3(xspeed, m_bodyComponent.Displacement.MaxSpeed.Y, 0);
            
            Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankJumpBegin;

            if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.DogTankJump);
        }

        #region States

        /// <summary>
        /// The body is disabled while the crate animation shows. Once a player stands in the fight
        /// zone, the tank is marked found and moves to Appear, and the destructor turns the body
        /// back on.
        /// </summary>
        public override void StateWaitToEnter(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_bodyComponent.Enabled = false;
                    Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankCrate;
                    break;
                case FSM.StateStep.Tick:
                    if (IsPlayerInZone(GetFightZone()))
                    {
                        IsFound = true;
                        m_fsm.ChangeState((byte)DogTankStates.Appear);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    m_bodyComponent.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// After IDLE_DELAY seconds, the whole next attack cycle is queued at once, with four coin
        /// flips choosing among alternatives, and the first entry is started. The escape check
        /// comes first, so a pending move to the spot delays the queue. A zero-HP check triggers
        /// GoToDeadState from here too.
        /// </summary>
        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);

            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankIdle;
                    mTimer = 0;
                    break;
                case FSM.StateStep.Tick:
                    mTimer += i_fDeltaTime;

                    if (HP <= 0)
                    {
                        GoToDeadState(false);
                    }
                    
                    if (m_fEscapeTimer <= 0 && HasAlternateSpots)
                    {
                        Xdest = GetSpotPosition().X;
                        ShouldChangeDirectionToGoToState((byte)BossStates.Walk);
                    }
                    else if (mTimer > IDLE_DELAY)
                    {
                        ClearNextStates();
                        // The opening pair is either bark then charge, or a small volley then a
                        // walk toward the front walk zone. The fixed run that follows is jump to
                        // centre, laser, jump back and a large volley.
                        if (GetRandom() % 2 == 0)
                        {
                            AppendNextState((byte)DogTankStates.Bark);
                            AppendNextState((byte)DogTankStates.Charge);
                        }
                        else
                        {
                            AppendNextState((byte)DogTankStates.ShootSmallMissiles);
                            AppendNextState((byte)DogTankStates.WalkCharge);
                        }
                        AppendNextState((byte)DogTankStates.JumpCenter);
                        AppendNextState((byte)DogTankStates.Laser);
                        AppendNextState((byte)DogTankStates.JumpBack);
                        AppendNextState((byte)DogTankStates.ShootMissiles);

                        // Each of these flips chooses whether the tank returns to the centre by
                        // walking or by jumping. In both cases the pair is followed by a jump back
                        // to the rear side zone.
                        if (GetRandom() % 2 == 0) AppendNextState((byte)DogTankStates.WalkCenter);
                        else AppendNextState((byte)DogTankStates.JumpCenter);
                        AppendNextState((byte)DogTankStates.JumpBack);

                        if (GetRandom() % 2 == 0) AppendNextState((byte)DogTankStates.WalkCenter);
                        else AppendNextState((byte)DogTankStates.JumpCenter);
                        AppendNextState((byte)DogTankStates.JumpBack);

                        if (GetRandom() % 2 == 0)
                        {
                            AppendNextState((byte)DogTankStates.ShootSmallMissiles);
                            AppendNextState((byte)DogTankStates.WalkCenter);
                        }
                        else
                        {
                            AppendNextState((byte)DogTankStates.Bark);
                            AppendNextState((byte)DogTankStates.Charge);
                            AppendNextState((byte)DogTankStates.JumpCenter);
                        }
                        AppendNextState((byte)DogTankStates.JumpBack);

                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Speed is zeroed so the tank plays its appear animation in place. Sounds are keyed to
        /// specific frames, and each fires only on the tick that frame is entered. When the
        /// animation ends, charge, jump to centre and jump back are appended to the queue. The
        /// destructor switches the HP display to the analyser.
        /// </summary>
        public void StateAppear(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankAppear;
                    m_bodyComponent.Displacement.Speed = Vector3.Zero;
                    IsFound = true;
                    break;
                case FSM.StateStep.Tick:
                    // sounds
                    if ((Animator.CurrentFrameID == 11 
                        || Animator.CurrentFrameID == 16
                        || Animator.CurrentFrameID == 23
                        || Animator.CurrentFrameID == 28
                        || Animator.CurrentFrameID == 35
                        || Animator.CurrentFrameID == 40)
                        && Animator.HasJustChangedFrame && IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.DogTankServo);
                    if (Animator.CurrentFrameID == 49 && Animator.HasJustChangedFrame && IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.AnimalExclameMark);
                    if ((Animator.CurrentFrameID == 58
                        || Animator.CurrentFrameID == 63
                        || Animator.CurrentFrameID == 68)
                        && Animator.HasJustChangedFrame && IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.DogTankBark);


                    if (Animator.Finished)
                    {
                        AppendNextState((byte)DogTankStates.Charge);
                        AppendNextState((byte)DogTankStates.JumpCenter);
                        AppendNextState((byte)DogTankStates.JumpBack);

                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    mDisplayHPWithAnalyser = true;
                    break;
            }
        }

        /// <summary>
        /// The volley runs in three animation phases: begin, a shoot cycle that fires on each wrap
        /// to frame 0, and end. The first shot fires as the cycle starts, and the counter starts at
        /// 9 (SHOT_ANGLE.Length - 1).
        /// </summary>
        public void StateShootMissiles(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch(i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankShootBegin;
                    m_iShotsToFire = SHOT_ANGLE.Length - 1; // We do not shot yet.. begin shot animation
                    break;
                case FSM.StateStep.Tick:
                    switch((DogtankAnimList)Animator.CurrentAnimation)
                    {
                        case DogtankAnimList.DogTankShootBegin:
                            if (IsVisibleOnScreen && Animator.CurrentFrameID == 13 && Animator.HasJustChangedFrame)
                                AudioManager.Singleton.PlaySound((int)SndID.LandMediumGround);
                            if (Animator.Finished)
                            {
                                Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankShootCycle;
                                Shoot();
                            }
                            break;
                        case DogtankAnimList.DogTankShootCycle:
                            // The end phase begins only after the cycle animation finishes with no
                            // shots left. Any wrap before that fires again, which makes the cycle
                            // repeat until the count reaches zero.
                            if (Animator.Finished && m_iShotsToFire <= 0)
                            {
                                Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankShootEnd;
                            }
                            else if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 0)
                            {
                                Shoot();
                            }
                            break;
                        case DogtankAnimList.DogTankShootEnd:
                            if (IsVisibleOnScreen && Animator.CurrentFrameID == 17 && Animator.HasJustChangedFrame)
                                AudioManager.Singleton.PlaySound((int)SndID.LandMediumGround);
                            if (Animator.Finished)
                            {
                                if (m_fEscapeTimer <= 0 && HasAlternateSpots)
                                {
                                    Xdest = GetSpotPosition().X;
                                    ShouldChangeDirectionToGoToState((byte)BossStates.Walk);
                                }
                                else
                                {
                                     GotoNextState();
                                }
                            }
                            break;
                    }
                    break;
                // During the shoot cycle, a mask layer and its overlay are drawn at
                // mMaskRenderPriority. The overlay is offset slightly further, so the two keep a
                // fixed order relative to each other and to the last missile.
                case FSM.StateStep.Render:
                    if (Animator.CurrentAnimation == (byte)DogtankAnimList.DogTankShootCycle)
                    {
                        Animator.Render(mMaskRenderPriority, (byte)DogtankAnimList.DogTankShootCycleMask, Animator.CurrentFrameID);
                        m_overlay.Render(mMaskRenderPriority - 0.0009999999f,
                            (byte)DogtankAnimList.DogTankShootCycleMask, Animator.CurrentFrameID);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Each pass through frame 2 fires one small missile until all four are spent. The state
        /// ends when the animation reports finished and no shots are left, so a finish before the
        /// fourth shot lets the animation carry on.
        /// </summary>
        public void StateShootSmallMissiles(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankSmallmissileShoot;
                    m_iShotsToFire = MINISHOT_ANGLE.Length;
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 2)
                    {
                        Shoot();
                    }
                    else if (Animator.Finished && m_iShotsToFire <= 0)
                    {
                        if (m_fEscapeTimer <= 0 && HasAlternateSpots)
                        {
                            Xdest = GetSpotPosition().X;
                            ShouldChangeDirectionToGoToState((byte)BossStates.Walk);
                        }
                        else
                        {
                            GotoNextState();
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Gravity limits are restored before SetupJump overwrites MaxSpeed.X with the travel
        /// speed. Whichever wrapper state is active has already set Xdest. The destructor
        /// re-enables displacement and zeroes horizontal speed, so leaving early cannot leave the
        /// tank drifting.
        /// </summary>
        public override void StateJump(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_bodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                    m_bodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                    SetupJump();
                    break;
                case FSM.StateStep.Tick:
                    switch ((DogtankAnimList)Animator.CurrentAnimation)
                    {
                        case DogtankAnimList.DogTankJumpBegin:
                            if (Animator.Finished)
                            {
                                Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankJumpCycle;
                                m_bodyComponent.Displacement.Enabled = true;
                            }
                            break;
                        case DogtankAnimList.DogTankJumpCycle:
                            // A negative Y playfield collision is treated as touching down.
                            // Horizontal speed is cut immediately so the tank stops where it
                            // lands.
                            if (m_bodyComponent.PlayfieldCollision.Y < 0)
                            {
                                m_bodyComponent.Displacement.MaxSpeed = new Vector3(0, m_bodyComponent.Displacement.MaxSpeed.Y, 0);
                                Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankJumpLand;
                                if (IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.LandMediumGround);
                            }
                            break;
                        case DogtankAnimList.DogTankJumpLand:
                            if (Animator.Finished)
                            {
                                if (m_fEscapeTimer <= 0 && HasAlternateSpots)
                                {
                                    Xdest = GetSpotPosition().X;
                                    ShouldChangeDirectionToGoToState((byte)BossStates.Walk);
                                }
                                else
                                {
                                    GotoNextState();
                                }
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    m_bodyComponent.Displacement.Enabled = true;
                    m_bodyComponent.Displacement.MaxSpeed = new Vector3(0, m_bodyComponent.Displacement.MaxSpeed.Y, 0);
                    break;
            }
        }

        /// <summary>
        /// Jumps forward to the outer side zone on the side the tank faces.
        /// </summary>
        public void StateJumpFront(FSM.StateStep stateStep, float deltaTime)
        {
            if(stateStep == FSM.StateStep.Constructor) Xdest = GetSideZonePosX(true, true);
            StateJump(stateStep, deltaTime);
        }
        
        public void StateJumpCenter(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor) Xdest = GetSpotPosition().X;
            StateJump(stateStep, deltaTime);
        }
        
        /// <summary>
        /// Jumps to the outer side zone behind the tank.
        /// </summary>
        public void StateJumpBack(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor) Xdest = GetSideZonePosX(true, false);
            StateJump(stateStep, deltaTime);
        }

        /// <summary>
        /// The laser sweep crosses from the current position to the inner walk zone ahead. Its
        /// speed is set so the crossing takes exactly as long as the cycle animation. Example: 200
        /// units to cover over a 2 s cycle gives 100 units per second. After the sweep the sprite
        /// is flipped to face back the way it came.
        /// </summary>
        public void StateLaser(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch(i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Xdest = GetSideZonePosX(false, true);
                    Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankSkylazerBegin;
                    SetWalkSpeed(0, 0);
                    break;
                case FSM.StateStep.Tick:
                    switch ((DogtankAnimList)Animator.CurrentAnimation)
                    {
                        case DogtankAnimList.DogTankSkylazerBegin:
                            if (IsVisibleOnScreen)
                            {
                                if (Animator.CurrentFrameID == 13 && Animator.HasJustChangedFrame)
                                    AudioManager.Singleton.PlaySound((int)SndID.AlphaBark);
                                else if (Animator.CurrentFrameID == 16)
                                    AudioManager.Singleton.PlaySound((int)SndID.BossChargeBegin);
                            }
                            if (Animator.Finished)
                            {
                                Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankSkylazerCycle;
                                float dist = Xdest - Position.X;
                                float duration = Animator.GetAnimationDuration((byte)DogtankAnimList.DogTankSkylazerCycle);
                                Vector3 speed = new Vector3(dist / duration, 0, 0);
                                m_bodyComponent.Displacement.MaxSpeed = speed;
                                // The attack box uses laser damage only while this state runs, and
                                // the destructor clears it. Its DamageID is fixed at int.MinValue.
                                m_attackBoxDmgInfo = new MKDamageInfo(this, LASER_RAW_DMG, LASER_ELM_DMG, LASER_ELM_TYPE);
                                m_attackBoxDmgInfo.DamageID = int.MinValue;
                            }
                            break;
                        case DogtankAnimList.DogTankSkylazerCycle:
                            if (IsVisibleOnScreen)
                                AudioManager.Singleton.PlaySound((int)SndID.BossChargeBegin);
                            if (Animator.Finished)
                            {
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.DogTankLaserBegin);
                                Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankSkylazerEnd;
                            }
                            // Once the base reports a negative distance to the target, the tank is
                            // stopped and snapped exactly onto Xdest.
                            if (GetDistanceToTarget() < 0)
                            {
                                SetWalkSpeed(0f, 0f);
                                Position = new Vector3(Xdest, Position.Y, 0);
                            }
                            break;
                        case DogtankAnimList.DogTankSkylazerEnd:
                            if (IsVisibleOnScreen && Animator.CurrentFrameID == 12 && Animator.HasJustChangedFrame)
                                AudioManager.Singleton.PlaySound((int)SndID.LandMediumGround);
                            if (Animator.Finished)
                            {
                                Animator.HorizontalFlipped = !Animator.HorizontalFlipped;

                                if (m_fEscapeTimer <= 0 && HasAlternateSpots)
                                {
                                    Xdest = GetSpotPosition().X;
                                    ShouldChangeDirectionToGoToState((byte)BossStates.Walk);
                                }
                                else
                                {
                                    GotoNextState();
                                }
                            }
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    m_attackBoxDmgInfo = null;
                    m_bodyComponent.Displacement.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Calls base.StateWalk directly rather than this class's StateWalk override, so the walk
        /// animation and WALK_SPEED are not applied. Dash and CHARGE_SPEED are used instead, with
        /// the speed set after the base constructor step. The target is the inner walk zone ahead.
        /// The dash sound is requested on every visible tick.
        /// </summary>
        public void StateCharge(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankDash;
                Xdest = GetSideZonePosX(false, true);
                base.StateWalk(stateStep, deltaTime);
                SetWalkSpeed(0f, CHARGE_SPEED);
            }
            else if (stateStep == FSM.StateStep.Tick)
            {
                base.StateWalk(stateStep, deltaTime);
                if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound((int)SndID.DogTankDash);
            }
            else
                base.StateWalk(stateStep, deltaTime);
        }

        /// <summary>
        /// mTimer counts down here rather than up: starting from 2, it is decremented on each tick
        /// the animation reports finished. GotoNextState runs on the third such tick, after the
        /// count has reached zero.
        /// </summary>
        public void StateBark(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch(i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankBark;
                    mTimer = 2f;
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.CurrentFrameID == 2 && IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.DogTankBark);
                    if (Animator.Finished)
                    {
                        if (mTimer == 0) GotoNextState();
                        else mTimer--;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Walks to the outer side zone ahead.
        /// </summary>
        public void StateWalkSide(FSM.StateStep stateStep, float deltaTime)
        {
            if(stateStep == FSM.StateStep.Constructor)
                Xdest = GetSideZonePosX(true, true);
            StateWalk(stateStep, deltaTime);
        }

        /// <summary>
        /// Walks to the inner walk zone ahead at walking speed, the same target StateCharge uses.
        /// </summary>
        public void StateWalkCharge(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
                Xdest = GetSideZonePosX(false, true);
            StateWalk(stateStep, deltaTime);
        }
        
        public void StateWalkCenter(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor) Xdest = GetSpotPosition().X;
            StateWalk(stateStep, deltaTime);
        }

        /// <summary>
        /// Walk animation and speed are applied after the base constructor step. Callers that set
        /// Xdest first, such as the walk wrappers, therefore reuse this setup.
        /// </summary>
        public override void StateWalk(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateWalk(i_stateStep, i_fDeltaTime);

            if (i_stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankWalk;
                SetWalkSpeed(0f, WALK_SPEED);
            }
        }

        /// <summary>
        /// The explosion is spawned with the last frame index of the die animation. The kill stat
        /// is incremented only when the previous state was not already Dead, so re-entering Dead
        /// does not count twice.
        /// </summary>
        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateDead(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankDie;

                    MegaBigExplosionFX.SpawnWithActor(this, Animator.CurrentAnimationFrameCount - 1, null, BigExplosionFX.Patterns.DogTankDeath);

                    // Add boss to stat system
                    if ((byte)m_fsm.PreviousState != (byte)States.Dead)
                    {
                        StatsManagerBase.Singleton.IncrementStatAll((int)GameStatsID.DogTankBossKill, 1);
                    }
                    break;
                case FSM.StateStep.Tick:
                    // Explosion sound on each explosion
                    if (Animator.HasJustChangedFrame &&
                        Animator.CurrentFrameID >= 6 &&
                        Animator.CurrentFrameID < 37 &&
                        (Animator.CurrentFrameID % 3) == 0)
                    {
                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.ShockExplode);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// The base enter logic runs only for the constructor and destructor steps. When the awake
        /// animation finishes, the body and zone damage are turned on and the opening queue
        /// replaces any pending states: bark, charge, jump to centre, jump back.
        /// </summary>
        public override void StateEnter(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    base.StateEnter(i_stateStep, i_fDeltaTime);
                    Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankAwake;
                    break;
                case FSM.StateStep.Tick:
                    if (IsVisibleOnScreen && Animator.CurrentFrameID == 22 && Animator.HasJustChangedFrame)
                        AudioManager.Singleton.PlaySound((int)SndID.LandMediumGround);
                    if (Animator.Finished)
                    {
                        m_bodyComponent.Enabled = true;
                        StartZoneDamage();
                        ClearNextStates();
                        AppendNextState((byte)DogTankStates.Bark);
                        AppendNextState((byte)DogTankStates.Charge);
                        AppendNextState((byte)DogTankStates.JumpCenter);
                        AppendNextState((byte)DogTankStates.JumpBack);
                        GotoNextState();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    base.StateEnter(i_stateStep, i_fDeltaTime);
                    break;
            }
        }

        /// <summary>
        /// Only the turn animation and a landing sound are added. The turn itself is handled by the
        /// base state.
        /// </summary>
        public override void StateTurn(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateTurn(stateStep, deltaTime);
            if (stateStep == FSM.StateStep.Constructor)
                Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankTurn;
            else if (stateStep == FSM.StateStep.Tick)
            {
                if (IsVisibleOnScreen && Animator.CurrentFrameID == 12 && Animator.HasJustChangedFrame)
                    AudioManager.Singleton.PlaySound((int)SndID.LandMediumGround);
            }
        }

        /// <summary>
        /// Only the exit animation and a landing sound are added on top of the base exit behaviour.
        /// </summary>
        public override void StateExit(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateExit(stateStep, deltaTime);
            if (stateStep == FSM.StateStep.Constructor)
                Animator.CurrentAnimation = (byte)DogtankAnimList.DogTankExit;
            else if (stateStep == FSM.StateStep.Tick)
            {
                if (IsVisibleOnScreen && Animator.CurrentFrameID == 11 && Animator.HasJustChangedFrame)
                    AudioManager.Singleton.PlaySound((int)SndID.LandMediumGround);
            }
        }

        #endregion
    }
}
