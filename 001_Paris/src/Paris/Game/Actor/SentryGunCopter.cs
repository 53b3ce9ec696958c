/*
 * Flying sentry gun that patrols up and down inside FlyZone, a rectangle relative to its initial
 * position, and falls when destroyed. Idle moves it at FLY_SPEED and reverses the vertical speed
 * at the zone edges or on playfield contact, entering the base Turn state when on screen.
 * mLastSpeed carries the current direction across other states, because Idle's destructor stops
 * the movement. DoHurt sends it into Crash at zero HP; Crash applies gravity until it hits the
 * playfield, then enters Dead.
 */
using System.ComponentModel;
using Paris.Engine;
using Paris.System;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.Graphics;
using Microsoft.Xna.Framework;
using Paris.Game.Actor.Projectiles;
using Paris.Damage;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris.Engine.Audio;

namespace Paris.Game.Actor
{
    public class SentryGunCopter : BaseSentryGun
    {
        /// <summary>
        /// Crash takes the fixed id 5 and is registered by AddStates after the base states.
        /// </summary>
        private enum SentryGunCopterStates : int
        { 
            Crash = 5,
            
            Count,
            Custom = Count,
        };

        private static readonly int[]	SENTRY_ACTION_ANIM = new int[] {0, 1, 2, 4};
        private const float FLY_SPEED = 80f;
        private const int BULLET_FRAME = 1;
        private readonly Vector3 BULLET_OFFSET = new Vector3(27.0f, 0.5f, 0.0f);

		/// <summary>
		/// Vertical max speed saved when leaving Idle and restored on re-entry, so the patrol
		/// resumes in the same direction.
		/// </summary>
		private Vector3 mLastSpeed;

        public SentryGunCopter()
        {
            // The default zone spans 8 units either side of the start on X, and 64 units from the
            // start towards larger Y.
            FlyZone = new Rectangle(-8, 0, 16, 64);
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance), Category("Instance"), Description("Zone in which the sentry gun will fly.")]
        public Rectangle FlyZone { get; set; }

        // overrides BaseSentryGun
		protected override bool GoDirectlyToDeath					{ get { return false; } }

        // overrides BaseSentryGun
		public override bool IsDying									{ get { return base.IsDying || m_fsm.IsInState((byte)SentryGunCopterStates.Crash); } }

        // Overrides BaseSentryGun
        protected override float SpreadForDebrisFX { get { return MathHelper.TwoPi; } }

        // overrides BaseSentryGun
        protected override bool UseAnimationFlipping { get { return true; } }

        // overrides BaseSentryGun
        protected override Vector3 BulletOffset { get { return BULLET_OFFSET; } }

        // overrides BaseSentryGun
        protected override int BulletFrameID { get { return BULLET_FRAME; } }

        // overrides BaseSentryGun
        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateCrash));
        }

        // overrides Actor2d
        public override void Reset()
        {
            base.Reset();

            // Each reset starts moving towards larger Y, that is towards the zone's Bottom, at 80.
            mLastSpeed = new Vector3(0, FLY_SPEED, 0);
            BodyComponent.Displacement.MaxSpeed = mLastSpeed;
        }

        protected override void DoHurt(DamageInfo i_dmg)
        {
            base.DoHurt(i_dmg);

            // Dead is reached only through Crash, once the gun lands.
            if (HP <= 0)
                m_fsm.ChangeState((byte)SentryGunCopterStates.Crash);
        }

        protected override int GetAnimForAction(SentryActions action)
        {
            return SENTRY_ACTION_ANIM[(int)action];
        }

        #region Rendering

        private void RenderBoxes(Vector3 pos)
        {
            // The zone is drawn offset by the given position, the same way Idle tests it against
            // InitialPosition.
            Renderer.Singleton.DrawRectangle(ParisMath.OffsetExt( FlyZone, pos), Color.MediumBlue);
        }

        public override void RenderDebug()
        {
            base.RenderDebug();

            // At runtime the zone is anchored to InitialPosition, not the current position.
            Vector3 pos = InitialPosition;

            RenderBoxes(pos);
        }

        public override void RenderEditor()
        {
            base.RenderEditor();

            // In the editor the zone is drawn around the object being placed, and only when it is
            // selected.
            if (Selected)
                RenderBoxes(Position);
        }

        #endregion

        #region States

        #region Idle
        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = GetAnimForAction(SentryActions.Idle) + LeftFacingOffset;

                    // Restores the saved direction; speed and acceleration are cleared on entry.
                    BodyComponent.Displacement.MaxSpeed = mLastSpeed;
                    BodyComponent.Displacement.Acceleration = Vector3.Zero;
                    BodyComponent.Displacement.Speed = Vector3.Zero;
                    break;

                case FSM.StateStep.Tick:

                    Vector3 maxSpeed = BodyComponent.Displacement.MaxSpeed;

                    // An edge flips the speed only when moving outward. Example: zone Top 100 and
                    // Bottom 164, moving at +80 past 164 flips to -80. While still below 164 and
                    // moving up, neither test matches, so it does not flip back.
                    if (BodyComponent.HasCollidedWithPlayfieldOnY || 
                        (maxSpeed.Y < 0f && Position.Y < ParisMath.OffsetExt( FlyZone, InitialPosition).Top ||
                        maxSpeed.Y > 0f && Position.Y > ParisMath.OffsetExt( FlyZone, InitialPosition).Bottom))
                    {
                        // Invert speed to fly back in the zone.

                        maxSpeed.Y = -maxSpeed.Y;
                        BodyComponent.Displacement.MaxSpeed = maxSpeed;

                        // When off screen the direction is reversed without playing the turn
                        // animation.
                        if (IsVisibleOnScreen)
                            m_fsm.ChangeState((byte)BaseSentryGunStates.Turn);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    // Saves the current direction, then stops movement while the gun is in other
                    // states.
                    mLastSpeed = BodyComponent.Displacement.MaxSpeed;
                    BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    break;
            }
        }
        #endregion

        #region Crash
        public void StateCrash(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    BodyComponent.Displacement.Enabled = true;
                    // Enables displacement and switches to gravity so it falls, and stops its zone
                    // damage while crashing.
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                    BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;

                    Animator.CurrentAnimation = 3;

                    StopZoneDamage();
                    break;

                case FSM.StateStep.Tick:
                    // Hitting the playfield ends the fall and enters Dead.
                    if (BodyComponent.CollidingWithPlayfield)
                    {
                        m_fsm.ChangeState((byte)States.Dead);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }
        #endregion
        #endregion
    }
}
