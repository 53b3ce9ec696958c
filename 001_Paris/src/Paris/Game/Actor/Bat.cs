using System;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Physic;
using Paris.Game.Data;
using Paris.System.FSM;

using AnimList = Paris.AnimationData.BatAnimList;

namespace Paris.Game.Actor
{
    /// <summary>
    /// Enemy that flies back and forth over FlyDistance from where it was placed, rising and
    /// diving on a wave of height Radius, and hurts on contact. Killed, it falls and vanishes
    /// once it has dropped DisapearDistance.
    /// </summary>
    public class Bat : Enemy
    {
        protected enum BatStates
        {
            Fly = (byte)EnemyStates.Custom,
            Count,
            Custom = Count
        }

        private const float FLY_SPEED = 60f;
        /// <summary>
        /// Horizontal distance of one full rise and dive of the wave.
        /// </summary>
        private const float WAVE_LENGTH = 96f;

        private float mTravelled;
        private float mDeathY;

        public Bat()
            : base()
        {
            FlyDistance = 128f;
            Radius = 16f;
            StartGoingUpward = true;
            DisapearDistance = 160f;
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Distance flown before turning back.")]
        public float FlyDistance { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Height of the rise and dive while flying.")]
        public float Radius { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Whether the flight starts by rising.")]
        public bool StartGoingUpward { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class"), Description("Distance fallen after death before the bat disappears.")]
        public float DisapearDistance { get; set; }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateFly));
        }

        public override void Reset()
        {
            base.Reset();

            // No gravity while flying: the wave sets the vertical speed each tick.
            BodyComponent.Displacement.Acceleration = Vector3.Zero;
            BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
            BodyComponent.Displacement.Speed = Vector3.Zero;
            BodyComponent.CollideWithTiles = PlayfieldMask.NONE;

            mTravelled = 0f;
            m_fsm.SetState((byte)BatStates.Fly);
        }

        public void StateFly(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Fly;
                    break;
                case FSM.StateStep.Tick:
                    mTravelled += FLY_SPEED * i_fDeltaTime;
                    if (mTravelled >= FlyDistance)
                    {
                        mTravelled -= FlyDistance;
                        Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                    }

                    // Derivative of a sine of height Radius over WAVE_LENGTH; negative Y is up,
                    // so rising first means starting with a negative vertical speed.
                    float phase = mTravelled / WAVE_LENGTH * MathHelper.TwoPi;
                    float speedY = (float)Math.Cos(phase) * Radius * MathHelper.TwoPi / WAVE_LENGTH * FLY_SPEED;
                    if (StartGoingUpward)
                        speedY = -speedY;

                    Vector3 speed = new Vector3(IsFacingRight ? FLY_SPEED : -FLY_SPEED, speedY, 0f);
                    BodyComponent.Displacement.MaxSpeed = speed;
                    BodyComponent.Displacement.Speed = speed;
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            if (i_stateStep == FSM.StateStep.Constructor)
            {
                // Gravity comes back so the body drops once killed.
                BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                mDeathY = Position.Y;
            }

            base.StateDead(i_stateStep, i_fDeltaTime);

            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Die;
                    break;
                case FSM.StateStep.Tick:
                    if (Animator.Visible && Position.Y - mDeathY >= DisapearDistance)
                    {
                        Animator.Visible = false;
                        BodyComponent.Displacement.Enabled = false;
                    }
                    break;
            }
        }
    }
}
