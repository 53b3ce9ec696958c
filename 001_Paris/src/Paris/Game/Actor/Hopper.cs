/*
 * Controls an enemy that faces a seen target and jumps toward it. The properties set the jump
 * impulse, distance, animation and state that the jump states use. Idle starts counting when
 * entered, turns toward a target after FLIP_DELAY and enters Jump after JUMP_DELAY, but only on
 * ticks when a target is found. The body uses gravity, collides with bullet and player tiles and
 * deals contact damage from a small zone at its feet.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Messaging;
using Paris.System.FSM;
using Paris.Game.Data;
using Paris.Engine.Physic;
using Microsoft.Xna.Framework.Graphics;

namespace Paris.Game.Actor
{
    public class Hopper : Enemy
    {
        /// <summary>
        /// Jump distance of 96 units.
        /// </summary>
        private const float JUMP_DISTANCE = 16 * 6;
        private const float JUMP_DELAY = 0.5f;
        private const float FLIP_DELAY = 0.2f;

        protected enum HopperStates
        {
            Jump = (byte)EnemyStates.Custom,
            Fall,
            Land,
            Count,
            Custom = Count
        }

        private float mTimer;
        /// <summary>
        /// Vertical impulse of -352 (upward) with no horizontal part.
        /// </summary>
        private readonly Vector3 JUMP_IMPULSE = new Vector3(0.0f, -44 * 8, 0.0f);


        public Hopper()
            : base()
        {
            m_viewDistance.Width = 30 * 16;
            m_viewDistance.Height = 13 * 16;
            m_viewDistance.X = -240;
            m_viewDistance.Y = -104;
        }

        public override Vector3 JumpImpulse
        {
            get { return JUMP_IMPULSE; }
        }

        public override float JumpDistance
        {
            get { return JUMP_DISTANCE; }
        }

        public override int JumpAnimation
        {
            get { return (int)AnimationData.HopperAnimList.JumpA; }
        }

        public override byte JumpState
        {
            get { return (byte)HopperStates.Jump; }
        }

        protected override void StartZoneDamage()
        {
            MKDamageInfo dmg = new MKDamageInfo(this, BodyRawDamage, BodyElementalDamage, BodyElementalDamageType);
            // Box 32 wide, centered on X (-16 to 16), running from 20 above the origin down to it.
            Rectangle r = new Rectangle(-2 * 8, -20, 2 * 16, 20);
            StartZoneDamage(r, dmg);
        }

        public override void CreateBody()
        {
            base.CreateBody();
            if (BodyComponent!=null)
            {
                // Replaces the tile mask on every body created, so only bullet and player tiles
                // collide.
                BodyComponent.CollideWithTiles = PlayfieldMask.BULLET | PlayfieldMask.PLAYER;
                
            }
        }

        public override void Init()
        {
            base.Init();

            m_fsm.SetState((byte)States.Idle);

            UpdateViewZone(ViewDistance);
        }

        public override void Reset()
        {
            base.Reset();

            BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
            BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;

            // Idle is set in both Init and Reset, so a reused enemy starts from Idle too.
            m_fsm.SetState((byte)States.Idle);

            Animator.CurrentAnimation = (int)AnimationData.HopperAnimList.Idle;
        }

        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new Paris.System.FSM.FSM.State(StateJump));
            m_fsm.AddState(new Paris.System.FSM.FSM.State(StateFall));
            m_fsm.AddState(new Paris.System.FSM.FSM.State(StateLand));
        }

        public override void StateIdle(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimationData.HopperAnimList.Idle;
                    mTimer = 0f;
                    // Clearing the target on every entry makes each Idle look for a target again.
                    TargetPlayerID = Paris.Engine.System.PlayerManager.INVALID_ID;
                    break;
                case Paris.System.FSM.FSM.StateStep.Tick:
                    mTimer += i_fDeltaTime;
                    if (UpdateTarget(true))
                    {
                        // Facing updates from 0.2 seconds on and the jump starts at 0.5; both
                        // checks are made only while a target is found.
                        if (mTimer >= FLIP_DELAY)
                            Animator.HorizontalFlipped = !IsTargetOnRight();
                        if (mTimer >= JUMP_DELAY)
                            m_fsm.ChangeState((byte)HopperStates.Jump);
                    }
                    break;
                case Paris.System.FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateDead(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateDead(i_stateStep, i_fDeltaTime);

            if (i_stateStep == FSM.StateStep.Constructor)
            {
                // Clearing acceleration and both speeds stops gravity, so the body stays where it
                // died.
                BodyComponent.Displacement.Acceleration = Vector3.Zero;
                BodyComponent.Displacement.Speed = Vector3.Zero;
                BodyComponent.Displacement.MaxSpeed = Vector3.Zero;

                Animator.CurrentAnimation = (int)AnimationData.HopperAnimList.Die;
            }
        }
    }
}
