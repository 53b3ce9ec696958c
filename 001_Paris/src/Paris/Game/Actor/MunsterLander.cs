/*
 * Runs a boss as a finite-state machine. AddStates registers eight custom handlers after the base
 * ones, and each handler is called with Constructor, Tick, Render and Destructor steps. A separate
 * AnimatedObject2d for a small dog is set up, reset, ticked and drawn alongside the body; during
 * activation it runs back to the body until the body starts up. After activation, StateIdle queues
 * an attack sequence with two random inserts, and each attack handler steps through its animations
 * before it moves on. All attacks spawn pooled MunsterLanderProjectile objects of Front, Dog or
 * Poop type with incendiary damage info built per shot, so Init must have created that pool first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.Game.Actor.Projectiles;
using Paris.System.FSM;

namespace Paris.Game.Actor
{
    public class MunsterLander : Boss
    {
        // Character
        private enum MunsterLanderStates
        {
            Jump = 8,
            Fall = 9,
            Land = 10,
            ShootUp = 11,
            ShootFront = 12,
            Activating = 13,
            WalkNPoop = 14,
            Dash = 15,
            /// <summary>
            /// Count evaluates to 16, one past Dash, and Custom shares that value.
            /// </summary>
            Count,

            Custom = Count
        }

        /// <summary>
        /// Walk and run speeds are passed as the middle argument of SetWalkSpeed: WALK_SPEED in
        /// StateWalk and StateWalkNPoop, RUN_SPEED in StateDash.
        /// </summary>
        private const float WALK_SPEED = 150f;
        private const float RUN_SPEED = 240f;

        public override bool HasDynamicBoxes
        {
            get { return true; }
        }

        protected override bool FallOnDeath
        {
            get { return true; }
        }

        protected override bool GoDirectlyToDeath
        {
            get { return true; }
        }

        /// <summary>
        /// Hands the base class the FLASH_SEQUENCE list declared below.
        /// </summary>
        protected override List<DieSequenceFlashFrame> FlashSequence
        { get { return FLASH_SEQUENCE; } }

        /// <summary>
        /// Only the Y component is nonzero, and JumpDistance returns 0, so the jump impulse has no
        /// horizontal part.
        /// </summary>
        private static readonly Vector3 JUMP_IMPULSE = new Vector3(0, -390, 0);

        public override Vector3 JumpImpulse
        {
            get
            {
                return JUMP_IMPULSE;
            }
        }

        public override float JumpDistance
        {
            get { return 0f; }
        }

        public override int JumpAnimation
        {
            get { return 8; }
        }

        public override byte JumpState
        {
            get { return (byte)MunsterLanderStates.Jump; }
        }

        public override string BossMusicTrackName
        {
            get { return "06_Mech_Dogs"; }
        }

        // -- Custom --
        private const float IDLE_DELAY = 1.5f,
                            BEAM_DURATION = 3f;

        /// <summary>
        /// The beam damage values build m_attackBoxDmgInfo in StateShootFront. IDLE_DELAY and
        /// BEAM_DURATION are in seconds and are compared against mTimer, which adds up deltaTime.
        /// </summary>
        private const float BEAM_RAW_DMG = 24f,
                            BEAM_ELM_DMG = 40f;
        private const ElementalType BEAM_ELM_TYPE = ElementalType.Incendiary;
        /// <summary>
        /// Damage for the bullet that StateFall fires when the jump animation reaches
        /// JUMP_SHOOT_FRAME_ID.
        /// </summary>
        private const float BULLET_RAW_DMG = 16f,
                            BULLET_ELM_DMG = 32f;
        private const ElementalType BULLET_ELM_TYPE = ElementalType.Incendiary;
        /// <summary>
        /// Used in two ways: as an animation frame ID in StateFall, and cast to byte as a state ID
        /// in DoDamage and StateWaitToEnter. As a state ID, 13 equals
        /// MunsterLanderStates.Activating.
        /// </summary>
        private const int JUMP_SHOOT_FRAME_ID = 13;
        /// <summary>
        /// Spawn offset from the boss position for the jump shot, mirrored by InvertFacing to match
        /// the facing.
        /// </summary>
        private readonly Vector3 JUMP_SHOOT_OFFSET = new Vector3(75, -22, 0);

        /// <summary>
        /// Damage for the dog projectile launched in StateShootUp. Unlike the other attacks, its
        /// raw damage is larger than its elemental damage.
        /// </summary>
        private const float DOGBULLET_RAW_DMG = 32f,
                            DOGBULLET_ELM_DMG = 16f;
        private const ElementalType DOGBULLET_ELM_TYPE = ElementalType.Incendiary;
        /// <summary>
        /// Used as the launch frame in StateShootUp and cast to Character.States in StateWalkNPoop
        /// and StateDash. As a state, 11 equals MunsterLanderStates.ShootUp.
        /// </summary>
        private const int DOGBULLET_FRAME_ID = 11;
        private readonly Vector3 DOGBULLET_OFFSET = new Vector3(4f, -75f, 0);

        /// <summary>
        /// POOP_DISTANCE has two uses: the walked distance between drops, and the minimum distance
        /// that must remain to the walk target cz.
        /// </summary>
        private const float POOP_DISTANCE = 80f,
                            POOP_RAW_DMG = 8f,
                            POOP_ELM_DMG = 24f;
        private const ElementalType POOP_ELM_TYPE = ElementalType.Incendiary;
        private readonly Vector3 POOP_OFFSET = new Vector3(-32, 0, 0);

        /// <summary>
        /// Sprite drawn and moved apart from the body. The constructor creates it, and Init, Reset,
        /// Uninit and Tick pass the lifecycle on to it.
        /// </summary>
        private AnimatedObject2d mDog;
        /// <summary>
        /// Offset of the dog from the body before activation, mirrored by facing. StateActivating
        /// checks the dog's X distance from the body against SMALL_DOG_JUMP_DISTANCE.
        /// </summary>
        private readonly Vector2 SMALL_DOG_OFFSET = new Vector2(265, 1);
        private int SMALL_DOG_JUMP_DISTANCE = 60;
        private const float SMALL_DOG_WALK_SPEED = 210f;

        /// <summary>
        /// Shared timer that StateIdle, StateShootUp and StateShootFront each reset in their
        /// Constructor step, so its value never carries over between those states.
        /// </summary>
        private float mTimer;
        /// <summary>
        /// Horizontal distance walked since the last drop in StateWalkNPoop.
        /// </summary>
        private float mPoopDistance;
        /// <summary>
        /// Holds the dog projectile from the current StateShootUp. It stays null if the spawn
        /// returns null or the launch frame is never reached, and in both cases the wait phase ends
        /// at once.
        /// </summary>
        private Projectiles.MunsterLanderProjectile mDogProjectile;

        /// <summary>
        /// Returned by FlashSequence. Each entry pairs a number with White or Black, and the
        /// entries are listed in ascending order of that number.
        /// </summary>
        private List<DieSequenceFlashFrame> FLASH_SEQUENCE = new List<DieSequenceFlashFrame>()
            {
                new DieSequenceFlashFrame( 34, Color.White ),
                new DieSequenceFlashFrame( 40, Color.White ),
                new DieSequenceFlashFrame( 41, Color.Black ),
                new DieSequenceFlashFrame( 42, Color.White ),
                new DieSequenceFlashFrame( 43, Color.Black ),
                new DieSequenceFlashFrame( 45, Color.Black ),
                new DieSequenceFlashFrame( 46, Color.White ),
                new DieSequenceFlashFrame( 49, Color.White ),
                new DieSequenceFlashFrame( 52, Color.White ),

                new DieSequenceFlashFrame( 118, Color.White ),
	            new DieSequenceFlashFrame( 121, Color.Black ),
                new DieSequenceFlashFrame( 122, Color.White ),
                new DieSequenceFlashFrame( 123, Color.Black ),
                new DieSequenceFlashFrame( 124, Color.White ),
                new DieSequenceFlashFrame( 125, Color.Black ),
                new DieSequenceFlashFrame( 127, Color.White ),
                new DieSequenceFlashFrame( 128, Color.Black ),
                new DieSequenceFlashFrame( 130, Color.White ),
                new DieSequenceFlashFrame( 132, Color.White ),
                new DieSequenceFlashFrame( 133, Color.Black ),
                new DieSequenceFlashFrame( 135, Color.White ),
            };

        /// <summary>
        /// Creates the dog here rather than in Init because Init, Reset and Uninit all pass on to
        /// mDog. The view zone radius is set to 0 here and again in Init after base.Init.
        /// </summary>
        public MunsterLander()
            : base()
        {
            mDog = new AnimatedObject2d();
            mDog.AnimationSetPath = "2d\\Animations\\GameObjects\\Boss\\Munsterlander\\MunsterLanderDog\\Munsterlanderdog";

            UpdateViewZoneRadius(0);
        }

        #region GameComponent
        /// <summary>
        /// Runs base setup, then the dog. It reserves one MegaBigExplosionFX instance for StateDead
        /// and a pool of six projectiles that the jump shot, the dog launch and the drops all
        /// share.
        /// </summary>
        public override void Init()
        {
            base.Init();

            mDog.Init();

            UpdateViewZoneRadius(0);

            MegaBigExplosionFX.AllocateInstances(1);
            GameObjectPoolManager.Singleton.AddPool("Bullets\\MunsterLanderProjectile", 6);
        }

        /// <summary>
        /// Resets the dog before the base. Uninit below reverses this and tears down the base
        /// first.
        /// </summary>
        public override void Reset()
        {
            mDog.Reset();

            base.Reset();
        }

        public override void Uninit()
        {
            base.Uninit();

            mDog.Uninit();
        }
        #endregion

        #region Character
        /// <summary>
        /// Base states are added first, then the eight custom handlers in the same order as the
        /// MunsterLanderStates values 8 to 15.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateJump));
            m_fsm.AddState(new FSM.State(StateFall));
            m_fsm.AddState(new FSM.State(StateLand));

            m_fsm.AddState(new FSM.State(StateShootUp));
            m_fsm.AddState(new FSM.State(StateShootFront));

            m_fsm.AddState(new FSM.State(StateActivating));

            m_fsm.AddState(new FSM.State(StateWalkNPoop));
            m_fsm.AddState(new FSM.State(StateDash));
        }
        #endregion

        #region GameObject2d
        /// <summary>
        /// The dog's animation advances every frame, whatever state the body is in.
        /// </summary>
        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            mDog.Tick(i_fDeltaTime);
        }
        #endregion

        #region Actor2d
        /// <summary>
        /// In the editor, the dog is placed at the mirrored SMALL_DOG_OFFSET on every render and
        /// copies the body's flip, so it tracks the boss while the boss is moved.
        /// </summary>
        public override void RenderEditor()
        {
            base.RenderEditor();

            // Little Dog
            {
                mDog.SetPosition(Position2D + ParisMath.InvertFacing(SMALL_DOG_OFFSET, IsFacingRight));
                mDog.HorizontalFlipped = Animator.HorizontalFlipped;
                mDog.Render(GetRenderPriority());
            }
        }

        public override float GetRenderPriority()
        {
            return base.GetRenderPriority()
                - 0.0009999999f; // in front of Boss themselves
        }

        /// <summary>
        /// While the FSM is in state 13 (the value of JUMP_SHOOT_FRAME_ID, equal to Activating),
        /// hits are passed to DeflectDamage and the method returns false, so the boss takes no
        /// damage during startup. In every other state, base handling applies.
        /// </summary>
        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
        {
            if (m_fsm.IsInState((byte)JUMP_SHOOT_FRAME_ID))
            {
                DeflectDamage(hurtFrom, dmg);
                return false;
            }

            return base.DoDamage(hurtFrom, dmg);
        }
        #endregion

        #region States
        /// <summary>
        /// Pre-fight state: the body collision is off, the body shows Unactivated, and the dog
        /// idles beside it. The first Tick that finds a player in the fight zone switches to state
        /// 13, which is Activating.
        /// </summary>
        public override void StateWaitToEnter(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    BodyComponent.Enabled = false;

                    Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.Unactivated;
                    mDog.CurrentAnimation = (int)MunsterlanderdogAnimList.DogIdle;
                    mDog.SetPosition(Position2D + ParisMath.InvertFacing(SMALL_DOG_OFFSET, this.IsFacingRight));
                    mDog.HorizontalFlipped = Animator.HorizontalFlipped;

                    // Outside editor mode, the boss is snapped to the fight zone edge behind it.
                    // For example, with zone Left 1000, Right 1640 and a collision width of 120
                    // (halfWidth 60), facing right gives X = 1060 and facing left gives X = 1580.
                    if (!ContextManager.Singleton.EditorMode)
                    {
                        Rectangle zone = GetFightZone();
                        Vector3 pos = Position;
                        int halfWidth = BodyComponent.CollisionRect.Width / 2;
                        pos.X = this.IsFacingRight ? zone.Left + halfWidth : zone.Right - halfWidth;
                        Position = pos;
                    }

                    break;

                case FSM.StateStep.Render:
                    mDog.Render(GetRenderPriority());
                    break;

                case FSM.StateStep.Tick:
                    if (IsPlayerInZone(GetFightZone()))
                    {
                        IsFound = true;
                        m_fsm.ChangeState((byte)JUMP_SHOOT_FRAME_ID);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Startup sequence. The dog turns and runs back to the body, then the body plays a startup
        /// animation that matches its facing, then the FSM changes to Idle. The Destructor starts
        /// zone damage and turns on HP display.
        /// </summary>
        public void StateActivating(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    mDog.HorizontalFlipped = !mDog.HorizontalFlipped;
                    mDog.CurrentAnimation = (int)MunsterlanderdogAnimList.DogRun;
                    break;

                case FSM.StateStep.Render:
                    // The dog is drawn only while the body is still Unactivated. Once startup
                    // begins, this state no longer draws it.
                    if (Animator.CurrentAnimation == (int)MunsterlanderbodyAnimList.Unactivated)
                        mDog.Render();
                    break;

                case FSM.StateStep.Tick:
                    // The branches are checked in order: first a finished startup animation, then
                    // the dog close enough to start, then startup in progress (sound only), and
                    // otherwise the dog keeps running.
                    if (Animator.Finished && Animator.CurrentAnimation != (int)MunsterlanderbodyAnimList.Unactivated)
                    {
                        // The startup animations play with HorizontalFlipped set to false. The
                        // flip is set only now, to true after StartupLeft, so Idle faces the same
                        // way the startup did.
                        Animator.HorizontalFlipped = Animator.CurrentAnimation == (int)MunsterlanderbodyAnimList.StartupLeft;
                        m_fsm.ChangeState((byte)States.Idle);
                    }
                    else if (Animator.CurrentAnimation == (int)MunsterlanderbodyAnimList.Unactivated
                            && Math.Abs((mDog.Position2D - base.Position2D).X) < SMALL_DOG_JUMP_DISTANCE)
                    {
                        // Reached when the dog is within 60 units of the body on X. BodyComponent
                        // is enabled here, so collision begins with the startup animation.
                        Animator.CurrentAnimation = this.IsFacingRight ? (int)MunsterlanderbodyAnimList.StartupRight : (int)MunsterlanderbodyAnimList.StartupLeft;
                        Animator.HorizontalFlipped = false;
                        BodyComponent.Enabled = true;
                    }
                    else if (Animator.CurrentAnimation == (int)MunsterlanderbodyAnimList.StartupRight
                        || Animator.CurrentAnimation == (int)MunsterlanderbodyAnimList.StartupLeft)
                    {
                        if (IsVisibleOnScreen
                            && Animator.CurrentFrameID == 4
                            && Animator.HasJustChangedFrame)
                            AudioManager.Singleton.PlaySound(203);
                    }
                    else
                    {
                        // The dog moves opposite to the facing-adjusted X axis, which is the
                        // reverse of the direction of SMALL_DOG_OFFSET, at 210 units per second.
                        // At 60 fps that is 3.5 units per tick, so covering 265 down to 60 units
                        // takes about 0.98 s.
                        Vector2 displacement = ParisMath.InvertFacing(Vector2.UnitX, IsFacingRight) * -SMALL_DOG_WALK_SPEED * deltaTime;
                        mDog.SetPosition(mDog.Position2D + displacement);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    StartZoneDamage();
                    mDisplayHPWithAnalyser = true;
                    break;
            }
        }

        /// <summary>
        /// Base idle logic runs first on every step. This override sets the animation, and after
        /// IDLE_DELAY it replaces the queued states with a new attack sequence.
        /// </summary>
        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateIdle(stateStep, deltaTime);

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.Idle;
                    mTimer = 0;
                    break;

                case FSM.StateStep.Tick:
                    mTimer += deltaTime;

                    // When the base escape timer has run out and alternate spots exist, the target
                    // X in cz is set to the spot position before changing direction. The attack
                    // queue is then not rebuilt on this tick.
                    if (m_fEscapeTimer <= 0f && HasAlternateSpots)
                    {
                        // flee event
                        cz = GetSpotPosition().X;

                        ShouldChangeDirectionToGoToState((byte)6);
                    }
                    else if (mTimer > IDLE_DELAY)
                    {
                        // Clearing first drops any states left over from the last cycle. The queue
                        // holds six fixed entries plus up to two random ones, so it is 6 to 8
                        // states long.
                        ClearNextStates();

                        AppendNextState((byte)MunsterLanderStates.ShootFront);
                        AppendNextState((byte)MunsterLanderStates.Jump);
                        AppendNextState((byte)MunsterLanderStates.Dash);

                        // Each random insert is independent: ShootUp is queued after Dash only on
                        // an even GetRandom result, and a second Jump after the first 7 only on
                        // another even result.
                        if (GetRandom() % 2 == 0)
                            AppendNextState((byte)MunsterLanderStates.ShootUp);

                        AppendNextState(7);

                        if (GetRandom() % 2 == 0)
                            AppendNextState((byte)MunsterLanderStates.Jump);

                        AppendNextState((byte)MunsterLanderStates.WalkNPoop);
                        AppendNextState(7);

                        // StateWalkNPoop and StateDash watch the queue and enter ShootUp when it
                        // is the next state, so ShootUp fires mid-walk rather than in strict queue
                        // order.
                        GotoNextState();
                    }

                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Base fall logic runs first, then this override adjusts physics on every step and fires
        /// the jump shot on Tick.
        /// </summary>
        public override void StateFall(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateFall(stateStep, deltaTime);

            // special gravity when exploding
            if (Animator.CurrentAnimation == (int)MunsterlanderbodyAnimList.Die)
            {
                // While Die plays, speed and MaxSpeed are forced to zero on every step that this
                // handler runs.
                BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                BodyComponent.Displacement.Speed = Vector3.Zero;
                BodyComponent.Displacement.MaxSpeed = Vector3.Zero;

                if (IsVisibleOnScreen
                    && Animator.CurrentFrameID == 2
                    && Animator.HasJustChangedFrame)
                    AudioManager.Singleton.PlaySound(481);
            }
            else if (BodyComponent.Displacement.MaxSpeed != PlayerSettings.GRAVITY_MAX)
            {
                BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
            }

            // Shoot front
            if (stateStep == FSM.StateStep.Tick
                && Animator.HasJustChangedFrame
                && Animator.CurrentFrameID == JUMP_SHOOT_FRAME_ID)
            {
                // Damage info is built fresh for each shot, so each projectile carries its own
                // instance.
                MKDamageInfo dmg = new MKDamageInfo(this, BULLET_RAW_DMG, BULLET_ELM_DMG, BULLET_ELM_TYPE, DamageType.Normal, false);
                Vector3 pos = Position + ParisMath.InvertFacing(JUMP_SHOOT_OFFSET, IsFacingRight);

                Projectiles.MunsterLanderProjectile bullet = (Projectiles.MunsterLanderProjectile)GameObjectPoolManager.Singleton.SpawnObject("Bullets\\MunsterLanderProjectile", pos, false, false);
                bullet.SetType(Projectiles.MunsterLanderProjectile.Types.Front, dmg, this);

                if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound(199);
            }

        }

        /// <summary>
        /// Base land logic runs only in the Constructor and Destructor steps. This Tick replaces
        /// the base Tick: it sends the boss to death if HP has dropped to zero or below, and
        /// otherwise waits for the landing animation to finish before taking the next queued state.
        /// </summary>
        public override void StateLand(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    base.StateLand(stateStep, deltaTime);

                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound(70);
                    break;

                case FSM.StateStep.Tick:

                    if (HP <= 0)
                        GoToDeadState(false);
                    else if (Animator.Finished)
                        GotoNextState();

                    break;

                case FSM.StateStep.Destructor:
                    base.StateLand(stateStep, deltaTime);
                    break;
            }
        }

        /// <summary>
        /// Base walk setup runs first, then the walk animation and WALK_SPEED are applied.
        /// StateWalkNPoop and StateDash call this and then apply their own animation and speed.
        /// </summary>
        public override void StateWalk(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateWalk(i_stateStep, i_fDeltaTime);

            if (i_stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.Walk;
                SetWalkSpeed(0f, WALK_SPEED, 0f);
            }
        }

        public override void StateTurn(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateTurn(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.Turn;
            }
        }

        /// <summary>
        /// The enter animation faces the opposite way of the flip flag, with HorizontalFlipped true
        /// when FaceRightOnStart is false.
        /// </summary>
        public override void StateEnter(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateEnter(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.Enter;
                Animator.HorizontalFlipped = !FaceRightOnStart;
            }
        }

        public override void StateExit(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateExit(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
                Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.Exit;
        }

        /// <summary>
        /// On entry, the die animation starts, the explosion is spawned, and the body is set to
        /// fall from rest under normal gravity. While Die plays, StateFall overrides these values
        /// with zero speed limits.
        /// </summary>
        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateDead(stateStep, deltaTime);
            if (stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.Die;

                MegaBigExplosionFX.SpawnWithActor(this, 128, (List<DieSequenceFlashFrame>)null, BigExplosionFX.Patterns.MunsterLanderDeath);

                BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                BodyComponent.Displacement.Speed = Vector3.Zero;

                // The stat is incremented unless the previous state was 1.
                if (m_fsm.PreviousState != 1)
                {
                    StatsManagerBase.Singleton.IncrementStatAll(22, 1);
                }
            }
        }
        #endregion

        #region Custom

        /// <summary>
        /// Runs five animations in sequence: stop, launch the dog projectile on frame 11, wait
        /// until that projectile is gone, land, then turn. It then returns to the previous state
        /// instead of taking the next queued one, which resumes the walk or dash that entered it.
        /// </summary>
        public void StateShootUp( FSM.StateStep stateStep, float deltaTime )
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.UpwardAttackAStop;
                    mTimer = 0f;
                    mDogProjectile = null;
                    break;

                case FSM.StateStep.Tick:

                    switch( (MunsterlanderbodyAnimList)Animator.CurrentAnimation )
                    {
                        case MunsterlanderbodyAnimList.UpwardAttackAStop:

                            if (Animator.Finished)
                            {
                                // Walking stops only once the stop animation has finished.
                                SetWalkSpeed( 0f, 0f, 0f );
                                Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.UpwardAttackBLaunch;
                            }
                            break;

                        case MunsterlanderbodyAnimList.UpwardAttackBLaunch:
                            if (IsVisibleOnScreen
                                && Animator.CurrentFrameID == DOGBULLET_FRAME_ID
                                && Animator.HasJustChangedFrame)
                                AudioManager.Singleton.PlaySound(200);

                            // Finished is tested before the spawn, so if the animation finishes on
                            // the same tick it reaches frame 11, no projectile is spawned.
                            if (Animator.Finished)
                            {
                                Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.UpwardAttackCWait;
                            }
                            else if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == DOGBULLET_FRAME_ID)
                            {
                                MKDamageInfo dmg = new MKDamageInfo(this, DOGBULLET_RAW_DMG, DOGBULLET_ELM_DMG, DOGBULLET_ELM_TYPE, DamageType.Normal, false);
                                Vector3 pos = Position + ParisMath.InvertFacing(DOGBULLET_OFFSET, IsFacingRight);

                                mDogProjectile = (Projectiles.MunsterLanderProjectile)GameObjectPoolManager.Singleton.SpawnObject("Bullets\\MunsterLanderProjectile", pos, false, false);
                                if (mDogProjectile != null)
                                    mDogProjectile.SetType(Projectiles.MunsterLanderProjectile.Types.Dog, dmg, this);
                            }
                            break;

                        case MunsterlanderbodyAnimList.UpwardAttackCWait:

                            // The wait ends when the projectile is no longer Active. It also ends
                            // at once when no projectile was spawned, so the state cannot stall
                            // here.
                            if (mDogProjectile == null || !mDogProjectile.Active)
                            {
                                Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.UpwardAttackDLand;

                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound(201);
                            }
                            break;

                        case MunsterlanderbodyAnimList.UpwardAttackDLand:
                            if (Animator.Finished)
                            {
                                Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.UpwardAttackETurn;
                            }
                            break;


                        case MunsterlanderbodyAnimList.UpwardAttackETurn:

                            if (Animator.Finished)
                            {
                                // Any animation other than the five handled here throws, so the
                                // Constructor must set UpwardAttackAStop before the first Tick.
                                m_fsm.ChangeState( m_fsm.PreviousState );
                            }
                            break;
                        default:
                            throw new NotImplementedException("Invalid animation set for StateShootUp in MunsterLander");
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Beam attack. The damage info exists only from the Constructor to the Destructor, so the
        /// attack boxes deal beam damage only while this state is active.
        /// </summary>
        public void StateShootFront(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_attackBoxDmgInfo = new MKDamageInfo(this, BEAM_RAW_DMG, BEAM_ELM_DMG, BEAM_ELM_TYPE, DamageType.Normal, false);
                    m_attackBoxDmgInfo.DamageID = int.MinValue;
                    Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.LaserBegin;
                    mTimer = 0f;
                    break;

                case FSM.StateStep.Tick:

                    switch( (MunsterlanderbodyAnimList)Animator.CurrentAnimation )
                    {
                        case MunsterlanderbodyAnimList.LaserBegin:

                            // All three sounds require IsVisibleOnScreen, because the else chain
                            // belongs to the inner if. Frames 3 and 7 play once, on the frame
                            // change, but the sound from frame 13 onward is requested on every
                            // tick.
                            if (IsVisibleOnScreen)
                                if (Animator.CurrentFrameID == 3 && Animator.HasJustChangedFrame)
                                    AudioManager.Singleton.PlaySound(481);
                                else if (Animator.CurrentFrameID == 7 && Animator.HasJustChangedFrame)
                                    AudioManager.Singleton.PlaySound(46);
                                else if (Animator.CurrentFrameID >= 13)
                                    AudioManager.Singleton.PlaySound(47);

                            if (Animator.Finished)
                            {
                                Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.LaserCycle;
                            }
                            break;

                        case MunsterlanderbodyAnimList.LaserCycle:

                            if (IsVisibleOnScreen)
                                AudioManager.Singleton.PlaySound(47);

                            // mTimer counts only during LaserCycle, so the whole beam lasts
                            // BEAM_DURATION plus the length of the begin and end animations.
                            mTimer += deltaTime;

                            if (mTimer > BEAM_DURATION)
                            {
                                Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.LaserEnd;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound(48);
                            }
                            break;

                        case MunsterlanderbodyAnimList.LaserEnd:
                            if (Animator.Finished)
                            {
                                GotoNextState();
                            }
                            break;
                        // Like StateShootUp, this state throws if the animation is not one of its
                        // three laser animations.
                        default:
                            throw new NotImplementedException("Invalid animation set for StateShootFront in MunsterLander");

                    }
                    break;

                case FSM.StateStep.Destructor:
                    // Clearing the damage info stops beam damage once the state is left.
                    m_attackBoxDmgInfo = null;
                    break;
            }
        }
       
        /// <summary>
        /// Walks to the far edge of the fight zone and drops a Poop projectile every POOP_DISTANCE
        /// units. If ShootUp is queued next, it leaves the walk near the zone center.
        /// </summary>
        public void StateWalkNPoop(FSM.StateStep stateStep, float deltaTime)
        {
            StateWalk(stateStep, deltaTime);

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    SetWalkSpeed(0f, WALK_SPEED, 0f);
                    Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.Walk;

                    int halfWidth = BodyComponent.CollisionRect.Width / 2;
                    // The target cz is the edge ahead: with zone Right 1640 and halfWidth 60, a
                    // boss facing right walks to X = 1580.
                    this.cz = IsFacingRight ? GetFightZone().Right - halfWidth : GetFightZone().Left + halfWidth;

                    mPoopDistance = 0f;
                    break;

                case FSM.StateStep.Tick:
                    // Adds the horizontal movement of the last step. At 150 units per second and
                    // 60 fps that is 2.5 per tick, so the total first exceeds 80 after 33 ticks
                    // (82.5).
                    mPoopDistance += Math.Abs(BodyComponent.PreviousDisplacement.X);

                    // No drop is made within 80 units of cz, so nothing is dropped just before
                    // reaching the edge. Resetting to zero discards the amount over 80.
                    if (mPoopDistance > POOP_DISTANCE
                        && Math.Abs(Position.X - cz) > POOP_DISTANCE)
                    {
                        mPoopDistance = 0f;

                        MKDamageInfo dmg = new MKDamageInfo(this, POOP_RAW_DMG, POOP_ELM_DMG, POOP_ELM_TYPE, DamageType.Normal, false);
                        Vector3 pos = Position + ParisMath.InvertFacing(POOP_OFFSET, IsFacingRight);
                        Projectiles.MunsterLanderProjectile poop = (Projectiles.MunsterLanderProjectile)GameObjectPoolManager.Singleton.SpawnObject("Bullets\\MunsterLanderProjectile", pos, false, false);
                        poop.SetType(Projectiles.MunsterLanderProjectile.Types.Poop, dmg, this);

                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound(202);
                    }

                    // State 11 is ShootUp. The switch happens only when the boss is within 5 units
                    // of the zone center on X. Frames that step past that window miss it.
                    if (GetNextState() == (Character.States)DOGBULLET_FRAME_ID)
                    {
                        if (Math.Abs(Position.X - GetFightZone().Center.X) < 5f)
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
        /// Runs to the far edge of the fight zone at RUN_SPEED. As in StateWalkNPoop, it can break
        /// off at the zone center when ShootUp is queued next.
        /// </summary>
        public void StateDash(FSM.StateStep stateStep, float deltaTime)
        {
            // Facing is read before StateWalk runs, so the flip and target edge set below use the
            // facing the boss had on entry, whatever StateWalk changes.
            bool wasFacingRight = IsFacingRight;

            StateWalk(stateStep, deltaTime);

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.HorizontalFlipped = !wasFacingRight;

                    SetWalkSpeed(0f, RUN_SPEED, 0f);
                    Animator.CurrentAnimation = (int)MunsterlanderbodyAnimList.Run;
                    
                    int halfWidth = BodyComponent.CollisionRect.Width / 2;
                    // The target is the edge ahead, measured from wasFacingRight, with half the
                    // collision width kept inside the zone.
                    this.cz = wasFacingRight ? GetFightZone().Right - halfWidth : GetFightZone().Left + halfWidth;

                    break;

                case FSM.StateStep.Tick:
                    // When the next queued state is ShootUp, the dash hands over within 5 units of
                    // the zone center. StateShootUp later returns here through PreviousState.
                    if (GetNextState() == (Character.States)DOGBULLET_FRAME_ID)
                    {
                        if (Math.Abs(Position.X - GetFightZone().Center.X) < 5f)
                        {
                            GotoNextState();
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }
        #endregion
    }
}
