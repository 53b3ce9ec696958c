using System;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.System.FSM;

using AnimList = Paris.AnimationData.BomberAnimList;

namespace Paris.Game.Actor
{
    /// <summary>
    /// Flying enemy that patrols left and right at its height, turning at walls or at the end of
    /// its range, and drops a bomb when a player is below it. Killed, it falls and breaks apart on
    /// the ground.
    /// </summary>
    public class Bomber : Enemy
    {
        protected enum BomberStates
        {
            Fly = (byte)EnemyStates.Custom,
            Turn,
            DropBomb,
            Count,
            Custom = Count
        }

        private const float FLY_SPEED = 70f;
        /// <summary>
        /// How far it flies from its start position before turning back.
        /// </summary>
        private const float FLY_RANGE = 12 * 16;
        private const float BOMB_DELAY = 1.5f;
        /// <summary>
        /// A player counts as below when within this many units on X.
        /// </summary>
        private const float DROP_RANGE_X = 24f;
        private static readonly Vector3 BOMB_OFFSET = new Vector3(0f, 8f, 0f);

        private float mBombTimer;

        public Bomber()
            : base()
        {
            // A zone 96 wide reaching 16 tiles down under the bomber.
            m_viewDistance.Width = 6 * 16;
            m_viewDistance.Height = 16 * 16;
            m_viewDistance.X = -48;
            m_viewDistance.Y = 0;
        }

        public override void Init()
        {
            base.Init();
            UpdateViewZone(ViewDistance);
            GameObjectPoolManager.Singleton.AddPool(BulletData.BOMB_BULLET_PROJECT, 2);
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateFly));
            m_fsm.AddState(new FSM.State(StateTurn));
            m_fsm.AddState(new FSM.State(StateDropBomb));
        }

        public override void Reset()
        {
            base.Reset();

            // No gravity while flying.
            BodyComponent.Displacement.Acceleration = Vector3.Zero;
            BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
            BodyComponent.Displacement.Speed = Vector3.Zero;

            mBombTimer = 0f;
            m_fsm.SetState((byte)BomberStates.Fly);
        }

        private void SetFlySpeed(float i_fSpeed)
        {
            Vector3 speed = new Vector3(IsFacingRight ? i_fSpeed : -i_fSpeed, 0f, 0f);
            BodyComponent.Displacement.MaxSpeed = speed;
            BodyComponent.Displacement.Speed = speed;
        }

        private bool IsTargetBelow()
        {
            if (!UpdateTarget(true))
                return false;
            Player target = GetTargetPlayer();
            return target != null && target.Position.Y > Position.Y && Math.Abs(target.Position.X - Position.X) <= DROP_RANGE_X;
        }

        public void StateFly(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Fly;
                    SetFlySpeed(FLY_SPEED);
                    break;
                case FSM.StateStep.Tick:
                    if (mBombTimer > 0f)
                        mBombTimer -= i_fDeltaTime;

                    float fromStart = Position.X - InitialPosition.X;
                    // Turns only when heading further away, so it cannot get stuck turning at
                    // the end of its range.
                    if (BodyComponent.HasCollidedWithPlayfieldOnX ||
                        (Math.Abs(fromStart) >= FLY_RANGE && (fromStart > 0) == IsFacingRight))
                        m_fsm.ChangeState((byte)BomberStates.Turn);
                    else if (mBombTimer <= 0f && IsTargetBelow())
                        m_fsm.ChangeState((byte)BomberStates.DropBomb);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateTurn(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Turn;
                    SetFlySpeed(0f);
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.Finished)
                    {
                        // Flipped after the turn animation, which plays from the old facing.
                        Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                        m_fsm.ChangeState((byte)BomberStates.Fly);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateDropBomb(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Dropbomb;
                    SetFlySpeed(0f);
                    // The bomb is let go with no speed of its own and falls from under the body.
                    Shoot(BOMB_OFFSET, Vector3.Zero, ProjectileSettingType.Bomber);
                    mBombTimer = BOMB_DELAY;
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)BomberStates.Fly);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Gravity comes back so the wreck drops; it falls first and breaks apart on
                    // the ground.
                    BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                    break;
                case FSM.StateStep.Tick:
                    // Switched before the base tick, which ends the death on the Die animation.
                    if (Animator.CurrentAnimation == (int)AnimList.Fall && BodyComponent.PlayfieldCollision.Y < 0)
                        Animator.CurrentAnimation = (int)AnimList.Die;
                    break;
            }

            base.StateDead(i_stateStep, i_fDeltaTime);

            if (i_stateStep == FSM.StateStep.Constructor)
                Animator.CurrentAnimation = (int)AnimList.Fall;
        }
    }
}
