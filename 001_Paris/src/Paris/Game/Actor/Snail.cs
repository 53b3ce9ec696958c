/*
 * Drives a snail enemy that hides in its shell, emerges to fire a three-way spread, crawls briefly
 * and withdraws again. Reset starts it in Withdraw, which ends in Idle. Idle waits
 * WAIT_TO_SHOOT_TIMER and needs a target before Emerge, and Emerge turns to face the target when
 * needed. Shoot plays the open, loop and close animations around Fire, and Walk moves for
 * WALK_DURATION before withdrawing. Emerge and Walk both use Turn, which resumes whichever state
 * mNextState names. DoDamage makes the shell deflect all but caustic hits, which pass on with
 * their damage set to zero.
 */
using Paris.Game.Actor.Projectiles;
namespace Paris.Game.Actor {
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    using Paris.System.FSM;
    using Paris.AnimationData;
    using Paris.Game.Data;
    using Paris.Engine.Audio;
    using Paris.Engine;
    using Paris.Engine.Scene;
    using Paris.Damage;

    using AnimList = Paris.AnimationData.SnailAnimList;

    public class Snail : Enemy {
        /// <summary>
        /// Muzzle position relative to the snail, used by each of the three shots.
        /// </summary>
        private static readonly Vector3 SHOOT_OFFSET    = new Vector3(32.0f, -12.0f, 0.0f);
        /// <summary>
        /// Angles in degrees for the three shots Fire launches: one straight ahead and two at 45
        /// degrees either side.
        /// </summary>
        private static readonly float[] SHOT_DIRECTIONS = new float[] { -45.0f, 0.0f, 45.0f };

        private const float WALK_DURATION       = 1.0f;
        private const float WALK_SPEED          = 90.0f;
        private const float WAIT_TO_SHOOT_TIMER = 1.5f;
        private const float SHOT_SPEED          = 120.0f;

        /// <summary>
        /// Values start at 3 and follow the order in which AddStates appends Walk, Withdraw,
        /// Emerge, Shoot and Turn.
        /// </summary>
        protected enum SnailStates { Walk = 3, Withdraw, Emerge, Shoot, Turn, Count, Custom = Count, };
        
        /// <summary>
        /// State that Turn switches to when it finishes. It is set just before each change to Turn:
        /// Shoot when coming from Emerge, Walk when coming from Walk.
        /// </summary>
        private byte mNextState;

        public Snail() : base() {
            // View zone 288 by 144 centred on the snail, covering X -144 to 144 and Y -72 to 72.
            this.m_viewDistance.Width   = 288;
            this.m_viewDistance.Height  = 144;
            this.m_viewDistance.X       = -144;
            this.m_viewDistance.Y       = -72;
        }

        public override void Init() {
            base.Init();

            // Six energy bullets, enough for two full spreads of three.
            GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyEnergyBullet", 6);
                     
            base.UpdateViewZone(this.ViewDistance);
        }

        public override void Reset() {
            base.Reset();
            // Start withdrawn in the shell
            this.m_fsm.SetState((byte)SnailStates.Withdraw);
        }

        protected override void AddStates() {
            base.AddStates();

            // Add new states
            this.m_fsm.AddState(new FSM.State(this.StateWalk));
            this.m_fsm.AddState(new FSM.State(this.StateWithdraw));
            this.m_fsm.AddState(new FSM.State(this.StateEmerge));
            this.m_fsm.AddState(new FSM.State(this.StateShoot));
            this.m_fsm.AddState(new FSM.State(this.StateTurn));
        }

        public override bool DoDamage(GameObject2d i_hurtFrom, DamageInfo i_dmg) {
            if (base.HitAlreadyProcessed(i_dmg.DamageID) || base.IsDying) {
                return false;
            }

            // The shell protects in Idle and Turn, in Withdraw from frame 2 on, and in Emerge
            // before frame 3.
            if (this.m_fsm.CurrentState == (int)States.Idle || this.m_fsm.CurrentState == (int)SnailStates.Turn ||
                (this.m_fsm.CurrentState == (int)SnailStates.Withdraw && base.Animator.CurrentFrameID > 1) ||
                (this.m_fsm.CurrentState == (int)SnailStates.Emerge && base.Animator.CurrentFrameID < 3)
            ) {
                MKDamageInfo mkDamageInfo = i_dmg as MKDamageInfo;
                // Anything but caustic damage is deflected and rejected. Caustic hits continue to
                // base.DoDamage with Damage set to 0, while their other fields, such as the
                // elemental type, are left as they are.
                if (mkDamageInfo == null || mkDamageInfo.ElmType != ElementalType.Caustic) {
                    this.DeflectDamage(i_hurtFrom, mkDamageInfo);
                    return false;
                } else {
                    i_dmg.Damage = 0f;
                }
            }

            // Outside the protected windows, hits go to the base handling unchanged.
            return base.DoDamage(i_hurtFrom, i_dmg);
        }

        private void Fire() {

            for (int i = 0; i < SHOT_DIRECTIONS.Length; i++) {
                // Each angle is converted to radians, then to a unit vector, and scaled by
                // SHOT_SPEED, so all three shots move at the same speed of 120.
                Vector2 unitDir = ParisMath.Vector2FromAngle( ParisMath.DegreeToRadian(SHOT_DIRECTIONS[i]) );
                Vector3 vel     = new Vector3(unitDir.X, unitDir.Y, 0.0f) * SHOT_SPEED;
                Projectile p    = this.Shoot(SHOOT_OFFSET, vel, ProjectileSettingType.Snail);
            }

            // One sound per volley, played only when on screen.
            if (base.IsVisibleOnScreen)
                AudioManager.Singleton.PlaySound((int)SndID.SnailShoot);
        }

        #region FSM State Callbacks

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            base.StateIdle(i_stateStep, i_fDeltaTime);

            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                // m_fLocalTimer is shared with Walk; each state's constructor sets its own
                // duration.
                this.m_fLocalTimer = WAIT_TO_SHOOT_TIMER;
                break;
            case FSM.StateStep.Tick:
                // Once the timer reaches zero it stops counting, and the snail stays in Idle until
                // UpdateTarget finds a target.
                if (this.m_fLocalTimer <= 0.0f) {
                    if (base.UpdateTarget()) {
                        this.m_fsm.ChangeState((int)SnailStates.Emerge);
                    }
                } else this.m_fLocalTimer -= (float)i_fDeltaTime;
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public void StateEmerge(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            switch(i_stateStep) {

            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation = (int)AnimList.Emerge;
                break;

            case FSM.StateStep.Tick:
                if (base.Animator.Finished) {

                    // The XOR is true when the facing and the target's side differ; for example,
                    // facing right with the target on the left turns first and then shoots.
                    if (this.IsFacingRight ^ this.IsTargetOnRight()) {
                        mNextState = (int)SnailStates.Shoot;
                        this.m_fsm.ChangeState((int)SnailStates.Turn);
                    } else {
                        this.m_fsm.ChangeState((int)SnailStates.Shoot);
                    }
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public void StateWithdraw(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            switch(i_stateStep) {
            case FSM.StateStep.Constructor:

                base.Animator.CurrentAnimation = (int)AnimList.Withdraw;
                base.SetWalkSpeed(0.0f, 0.0f);
                break;
            case FSM.StateStep.Tick:
                // Withdraw always ends in Idle, which restarts the wait before the next emergence.
                if (base.Animator.Finished) this.m_fsm.ChangeState((int)States.Idle);
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public void StateShoot(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation = (int)SnailAnimList.ShootOpen;
                break;
            case FSM.StateStep.Tick:
                // The three shoot animations are chained within this one state, and Fire runs
                // once, when the opening animation finishes.
                switch ((SnailAnimList)base.Animator.CurrentAnimation) {
                case SnailAnimList.ShootOpen:
                    if (base.Animator.Finished) {
                        this.Fire();
                        base.Animator.CurrentAnimation = (int)SnailAnimList.ShootLoop;
                    }
                    break;
                case SnailAnimList.ShootLoop:
                    if (base.Animator.Finished) {
                        base.Animator.CurrentAnimation = (int)SnailAnimList.ShootClose;
                    }
                    break;
                case SnailAnimList.ShootClose:
                    // After the volley the snail leaves the shoot state to crawl.
                    if (base.Animator.Finished) this.m_fsm.ChangeState((int)SnailStates.Walk);
                    break;
                }               
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        #endregion

        #region New FSM callbacks

        public void StateWalk(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation  = (int)AnimList.Move;
                // Every entry, including a return from Turn after hitting a wall, restarts the
                // full one-second walk.
                this.m_fLocalTimer              = WALK_DURATION;
                this.SetWalkSpeed(0.0f, WALK_SPEED);
                break;
            case FSM.StateStep.Tick:
                this.m_fLocalTimer -= (float)i_fDeltaTime;
                // A wall on X takes priority over the timer: the snail turns and then re-enters
                // Walk.
                if (base.BodyComponent.HasCollidedWithPlayfieldOnX) {
                    mNextState = (int)SnailStates.Walk;  
                    this.m_fsm.ChangeState((int)SnailStates.Turn);
                } else if (this.m_fLocalTimer <= 0.0f) {
                    this.m_fsm.ChangeState((int)SnailStates.Withdraw);
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public void StateTurn(FSM.StateStep stateStep, float deltaTime) {

            switch(stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation = (int)SnailAnimList.Turn;
                break;
            case FSM.StateStep.Tick:
                if (base.Animator.Finished) {
                    // The sprite flips only once the turn animation has finished, and then the
                    // state stored in mNextState resumes.
                    base.Animator.HorizontalFlipped = !base.Animator.HorizontalFlipped;
                    this.m_fsm.ChangeState(mNextState);
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            base.StateDead(i_stateStep, i_fDeltaTime);
            if (i_stateStep == FSM.StateStep.Constructor) {
                base.Animator.CurrentAnimation = (int)AnimList.Death;
                // The death sound plays only when on screen.
                if (base.IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound((int)SndID.SnailDeath);
            }
        }

        #endregion
    }
}
