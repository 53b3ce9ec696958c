/*
 * An enemy built on Hopper that idles, turns to face a target that gets behind it, and jumps at
 * intervals. On each landing it fires one energy bullet toward the target player. The Idle tick
 * drives the cycle: it adds frame time to mTimer, refreshes the target, and then picks either the
 * Turn state or the inherited Jump state. Turn plays its animation, flips the sprite and returns
 * to Idle. Init registers a pool of one enemy energy bullet, which the landing shot draws from
 * through Shoot.
 */
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.System.FSM;
using Microsoft.Xna.Framework;

namespace Paris.Game.Actor
{
    public class AutoCarrier : Hopper
    {
        protected enum AutoCarrierStates : int
        {
            Turn = 6,
            Count,
            /// <summary>
            /// Count evaluates to 7, and Custom aliases it as the first id after Turn.
            /// </summary>
            Custom = Count
        }

        /// <summary>
        /// Seconds spent in Idle, zeroed by Reset and when a jump starts. A Turn does not zero it,
        /// so after turning back to Idle with, say, 1.3 s already counted, the next Idle tick that
        /// finds the target in front jumps at once.
        /// </summary>
        protected float mTimer;

        private static readonly Vector3 SHOOT_OFFSET = new Vector3(
            25, -22, 0);

        private static readonly Vector3 JUMP_IMPULSE = new Vector3(
            0, -592, 0);

        private static readonly float JUMP_DELAY = 1.0f;

        private static readonly float JUMP_DISTANCE = 64.0f;

        public override Vector3 JumpImpulse
        {
            get { return JUMP_IMPULSE; }
        }

        public override float JumpDistance
        {
            get { return JUMP_DISTANCE; }
        }

        public AutoCarrier()
        {
            m_viewDistance.Width = 544;
            m_viewDistance.Height = 480;
            // This centres the view zone on the actor: X = -(544 >> 1) = -272 and Y = -(480 >> 1)
            // = -240.
            m_viewDistance.X = -(m_viewDistance.Width >> 1);
            m_viewDistance.Y = -(m_viewDistance.Height >> 1);
        }

        public override void Init()
        {
            base.Init();

            GameObjectPoolManager.Singleton.AddPool(
                "Bullets\\EnemyEnergyBullet", 1);

            UpdateViewZone(ViewDistance);
        }

        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateTurn));
        }

        public override void Reset()
        {
            base.Reset();

            mTimer = 0;

            m_fsm.SetState((byte) States.Idle);
        }

        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        base.StateIdle(stateStep, deltaTime);
                        break;
                    }

                case FSM.StateStep.Tick:
                    {
                        mTimer += deltaTime;

                        if (UpdateTarget()) // Had to be here otherwise when forced to check target, to wake up.
                        {
                            // The XOR is true only when the target's side and the facing differ,
                            // which means the target is behind.
                            if (IsTargetOnRight() ^ IsFacingRight)
                            {
                                // Player behind us!, change directions
                                m_fsm.ChangeState((byte) AutoCarrierStates.Turn);
                            }
                            else if (mTimer >= JUMP_DELAY)
                            {
                                mTimer = 0;
                                m_fsm.ChangeState((byte) HopperStates.Jump);
                            }
                        }

                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        base.StateIdle(stateStep, deltaTime);
                        break;
                    }
            }
        }

        public void StateTurn(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = 7;
                        break;
                    }

                case FSM.StateStep.Tick:
                    {

                        if (Animator.Finished)
                        {
                            // The flip is applied only after the turn animation finishes, so the
                            // turn plays with the old facing.
                            Animator.HorizontalFlipped = !Animator.HorizontalFlipped;

                            m_fsm.ChangeState((byte) States.Idle);
                        }

                        break;
                    }

                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        public override void StateLand(FSM.StateStep stateStep, float deltaTime)
        {
            // The base landing behaviour runs for every step, and the shot is added only on
            // Constructor, once per landing.
            base.StateLand(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
            {
                MKDamageInfo dmg = new MKDamageInfo(
                    this, RawDamage, ElementalDamage, ElementalDamageType, DamageType.Normal);

                Player target = GetTargetPlayer();
                // The shot aims at the centre of the target's vulnerability box. With no target,
                // it aims at the muzzle position moved by Offset(0, 0, 20), so the direction
                // vector is still non-zero.
                var posTarget = (null != target)
                                    ? target.GetVulnerabilityBox().Center.ToVector3()
                                    : Position + SHOOT_OFFSET.InvertFacing(IsFacingRight).Offset(0, 0, 20);

                Vector3 dir = (posTarget) - (Position + SHOOT_OFFSET.InvertFacing(IsFacingRight));
                dir.Normalize();
                // The horizontal component is made non-negative, e.g. (-0.6, 0.8, 0) becomes (0.6,
                // 0.8, 0). Multiplying by 180 then gives the bullet's velocity.
                dir.X = global::System.Math.Abs(dir.X);

                Shoot(
                SHOOT_OFFSET,
                dir * 180.0f,
                ProjectileSettingType.Shaman,
                dmg);

                // The sound plays only while the carrier is visible on screen.
                if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound(255);
            }
        }
    }
}
