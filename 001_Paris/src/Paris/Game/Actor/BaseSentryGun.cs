/*
 * Implements the shared behaviour of fixed sentry turrets as a state machine that idles, turns and
 * fires bursts. Subclasses supply the animation indices, the bullet offset and the firing frame.
 * Idle counts up mShootTimer, and once the timer passes SHOOT_DELAY while the gun is on screen, it
 * switches to Shoot. Shoot fires one bullet each time the animation reaches BulletFrameID and
 * returns to Idle after a full burst. A hit from behind forces Turn, which plays the turn
 * animation, flips the facing when the state is left, and then shoots. Facing is read from the
 * animator's flip flag or from mFacingRight, depending on UseAnimationFlipping.
 */
namespace Paris.Game.Actor {
    using Paris;
    using Paris.AnimationData;
    using Paris.Game.Data;
    using Paris.Engine;
    using Paris.Engine.Audio;
    using Paris.System.FSM;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    using Paris.Damage;
    using Paris.Game.Actor.Projectiles;
    using Paris.Engine.Scene;

    public abstract class BaseSentryGun : Enemy {

        protected const float SHOOT_DELAY = 2.0f;
        protected const int BULLET_BURST_COUNT = 3;
        /// <summary>
        /// Seconds accumulated in Idle since it was last entered.
        /// </summary>
        protected float   mShootTimer = 0.0f;
        /// <summary>
        /// Bullets fired in the current Shoot state, compared against BULLET_BURST_COUNT to end the
        /// burst.
        /// </summary>
        protected int     mBulletCount;

        /// <summary>
        /// Facing used only when UseAnimationFlipping is false; Turn's destructor toggles it.
        /// </summary>
        private bool mFacingRight = false;

        protected enum SentryActions { Idle = 0, Shoot, Turn, Die, Count };

        /// <summary>
        /// Values start at 3 and follow the order in which AddStates appends StateTurn and then
        /// StateShoot; Custom lets subclasses number further states after Shoot.
        /// </summary>
        protected enum BaseSentryGunStates { Turn = 3, Shoot, Count, Custom = Count }

        public override bool FlashOnDeath {
            get {
                return false;
            }
        }

        public override bool IsFacingRight {
            get {
                return this.UseAnimationFlipping ? base.IsFacingRight : this.mFacingRight;
            }
        }

        /// <summary>
        /// Added to each action's animation index. It is 3 when the gun uses separate left-facing
        /// animations (no flipping) and faces left, otherwise 0; for example, a left-facing
        /// SentryGun idles with IdleA + 3.
        /// </summary>
        protected virtual int LeftFacingOffset {
            get {
                return (this.UseAnimationFlipping ? 0 : this.IsFacingRight ? 0 : 3);
            }
        }

        protected virtual bool TurnWhenHitFromBehind {
            get {
                return true;
            }
        }
        
        protected abstract bool UseAnimationFlipping { get; }
        protected abstract Vector3 BulletOffset { get; }
        protected abstract int BulletFrameID { get; }
        protected abstract int GetAnimForAction(SentryActions action);

        public BaseSentryGun() : base() {
            this.m_viewDistance = Rectangle.Empty;
        }

        public override void Init() {
            base.Init();
            base.UpdateViewZone(this.ViewDistance);
            // Registers a pool of three enemy bullets, the same number as BULLET_BURST_COUNT.
            GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 3);
        }

        protected override void AddStates() {
            base.AddStates();

            // Add new states
            this.m_fsm.AddState(new FSM.State(this.StateTurn));
            this.m_fsm.AddState(new FSM.State(this.StateShoot));
        }

        public override void Reset( ) {
            // Starting facing is restored before base.Reset runs. With flipping, the animator flag
            // is then set to mirror it; otherwise the flag stays clear and LeftFacingOffset picks
            // the left-facing animations.
            this.mFacingRight = this.FaceRightOnStart;
            base.Reset();

            if (UseAnimationFlipping)
                base.Animator.HorizontalFlipped = !this.FaceRightOnStart;
            else 
                base.Animator.HorizontalFlipped = false;

            // Zero maximum speed and acceleration keep the gun in place.
            base.BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
            base.BodyComponent.Displacement.Acceleration = Vector3.Zero;
        }

        protected override void DoHurt(DamageInfo i_dmg) {
            base.DoHurt(i_dmg);
            if (this.TurnWhenHitFromBehind) {
                // A hit with negative X while facing right, or positive X while facing left,
                // counts as coming from behind; a hit at exactly 0 never triggers a turn.
                if ((this.mLastHitPos.X < 0.0f && this.IsFacingRight) || (this.mLastHitPos.X > 0.0f && !this.IsFacingRight)) {
                    // Skipped while already turning, so further hits do not start the turn again.
                    if (!this.m_fsm.IsInState((int)BaseSentryGunStates.Turn)) {
                        this.m_fsm.ChangeState((int)BaseSentryGunStates.Turn);
                    }
                }
            }
        }

        public override void StateIdle(FSM.StateStep stateStep, float deltaTime) {
            base.StateIdle(stateStep, deltaTime);

            switch(stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation  = GetAnimForAction(SentryActions.Idle) + LeftFacingOffset;
                this.mShootTimer                = 0.0f;
                break;
            case FSM.StateStep.Tick:
                // Once the timer exceeds SHOOT_DELAY it stops advancing, so an off-screen gun
                // waits and fires as soon as it becomes visible. At a deltaTime of about 0.0167
                // this takes about 121 ticks.
                if (this.mShootTimer > SHOOT_DELAY) {
                    if (base.IsVisibleOnScreen) this.m_fsm.ChangeState((int)BaseSentryGunStates.Shoot);
                }
                else {
                    this.mShootTimer += deltaTime;
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public virtual void StateTurn(FSM.StateStep stateStep, float deltaTime) {

            switch(stateStep) {
            case FSM.StateStep.Constructor:
                // Uses the offset of the facing held before the turn; the facing itself changes
                // only when the state is left.
                base.Animator.CurrentAnimation = this.GetAnimForAction(SentryActions.Turn) + this.LeftFacingOffset;
                break;
            case FSM.StateStep.Tick:
                // A finished turn always leads straight into a burst.
                if (base.Animator.Finished) {
                    this.m_fsm.ChangeState((int)BaseSentryGunStates.Shoot);
                }
                break;
            case FSM.StateStep.Destructor:
                // Leaving Turn flips whichever facing is in use: the animator flag or
                // mFacingRight.
                if (this.UseAnimationFlipping) 
                    base.Animator.HorizontalFlipped = !base.Animator.HorizontalFlipped;
                else
                    this.mFacingRight =! this.mFacingRight;
                break;
            }
        }

        public virtual void StateShoot(FSM.StateStep stateStep, float deltaTime) {

            switch(stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation = this.GetAnimForAction(SentryActions.Shoot) + this.LeftFacingOffset;
                this.mBulletCount                  = 0;
                break;
            case FSM.StateStep.Tick:
                // Fires once per entry into the bullet frame, because HasJustChangedFrame is
                // checked together with the frame ID.
                if (base.Animator.HasJustChangedFrame && base.Animator.CurrentFrameID == this.BulletFrameID) {
                    this.Shoot(this.BulletOffset, Vector3.UnitX * 150.0f, ProjectileSettingType.SentryGun);
                    this.mBulletCount++;
                    // The bullet is fired even off screen; only the sound depends on visibility.
                    if (base.IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.SentryShoot);
                }

                // The burst ends only when the animation has finished and exactly
                // BULLET_BURST_COUNT shots have been counted.
                if (base.Animator.Finished && this.mBulletCount == BULLET_BURST_COUNT) {
                    this.m_fsm.ChangeState((int)States.Idle);
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public override void StateDead(FSM.StateStep stateStep, float deltaTime) {
            base.StateDead(stateStep, deltaTime);
            // The death animation is not shifted by LeftFacingOffset.
            if (stateStep == FSM.StateStep.Constructor) base.Animator.CurrentAnimation = GetAnimForAction(SentryActions.Die);
        }
    }
}
