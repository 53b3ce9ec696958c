/*
 * Drives a stationary guard whose shield blocks frontal attacks until caustic damage breaks it.
 * With the shield up, the cycle runs Idle, ShieldMove (the shield opens), Shoot one bullet,
 * ShieldMoveBack (the shield closes) and back to Idle. Idle waits on m_fDelayShoot, which blocked
 * hits push back. DoDamage decides whether a hit is deflected, breaks the shield or goes to the
 * base damage handling. Once ShieldDie clears m_bShieldAlive, the guard alternates between Shoot,
 * firing six bullets, and Reload, and it uses the unshielded death animation.
 */
namespace Paris.Game.Actor {

    using System;

    using Paris;
    using Paris.AnimationData;
    using Paris.Game.Data;
    using Paris.Engine;
    using Paris.Engine.Audio;
    using Paris.System.FSM;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Paris.Game.Actor.Projectiles;
    using Paris.Engine.Scene;
    using Paris.Damage;

    using AnimList = Paris.AnimationData.ShieldguardAnimList;


    public class ShieldGuard : Enemy {
        /// <summary>
        /// Values start at 3 and follow the order in which AddStates appends Shoot, ShieldMove,
        /// ShieldMoveBack, ShieldDie and Reload.
        /// </summary>
        protected enum ShieldGuardStates { Shoot = 3, ShieldMove, ShieldMoveBack, ShieldDie, Reload, Count, Custom = Count, }

        private static readonly Vector3 SHOOT_OFFSET = new Vector3(40.0f, -33.0f, 0.0f);

        private const int BULLETS_TO_SHOOT = 1;
        private const int BULLETS_TO_SHOOT_BROKEN_SHIELD = 6;
        private const float DELAY_SHOOT = 3.0f;
        /// <summary>
        /// Seconds added to the Idle shooting delay after each deflected hit, with the total capped
        /// at 3 seconds.
        /// </summary>
        private const float DELAY_PENALTY = 0.250f;

        /// <summary>
        /// Cleared only by ShieldDie and restored by Reset. It selects the shot count, the shoot
        /// and death animations, and whether hits can be blocked.
        /// </summary>
        private bool    m_bShieldAlive;
        /// <summary>
        /// Bullets left in the current Shoot state: 1 with the shield, 6 without.
        /// </summary>
        private int     m_iBulletsToShoot;
        private float   m_fDelayShoot;
        /// <summary>
        /// Set by a deflected hit and cleared on the next Idle tick that is still waiting. A flag
        /// left over when Idle is entered has no effect, because the delay then starts at the
        /// 3-second cap.
        /// </summary>
        private bool    m_bApplyDelayPenalty;

        public ShieldGuard() : base () {
            this.m_bShieldAlive                 = true;
            this.m_iBulletsToShoot              = 0;
            this.m_fDelayShoot                  = 0.0f;
            this.m_bApplyDelayPenalty           = false;

            // View zone 480 by 272 centred on the guard, covering X -240 to 240 and Y -136 to 136.
            this.m_viewDistance.Width   = 480;
            this.m_viewDistance.Height  = 272;
            this.m_viewDistance.X       = -240;
            this.m_viewDistance.Y       = -136;
        }

        public override bool FlashOnDeath {
            get {
                return true;
            }
        }

        protected override void AddStates( ) {
            base.AddStates();

            this.m_fsm.AddState(new FSM.State(this.StateShoot));
            this.m_fsm.AddState(new FSM.State(this.StateShieldMove));
            this.m_fsm.AddState(new FSM.State(this.StateShieldMoveBack));
            this.m_fsm.AddState(new FSM.State(this.StateShieldDie));
            this.m_fsm.AddState(new FSM.State(this.StateReload));
        }

        public override void Init() {
            base.Init();
            base.UpdateViewZone(this.ViewDistance);
            // Pool of eight enemy bullets, more than the six of an unshielded volley.
            GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 8);
        }

        public override void Reset() {
            // The shield is restored before base.Reset runs.
            this.m_bShieldAlive = true;
            base.Reset();
        }

        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg) {
            // Hits already processed, or arriving while dying, are ignored.
            if (this.HitAlreadyProcessed(dmg.DamageID) || this.IsDying) {
                return false;
            }

            bool bAttackFail = false;

            // A hit is blocked when the guard is idle, in the first three frames of the opening
            // animation or after frame 2 of the closing one, and then only while the shield is up
            // and the attacker is in front.
            bAttackFail |= this.m_fsm.IsInState((int)States.Idle);
            bAttackFail |= (base.Animator.CurrentAnimation == (int)AnimList.ShieldGuardShieldopen && base.Animator.CurrentFrameID < 3);
            bAttackFail |= (base.Animator.CurrentAnimation == (int)AnimList.ShieldGuardShieldclose && base.Animator.CurrentFrameID > 2);
            bAttackFail &= this.m_bShieldAlive;
            bAttackFail &= this.IsAttackingFront(hurtFrom);

            if (bAttackFail) {
                MKDamageInfo mkdmg = dmg as MKDamageInfo;
                // Caustic elemental damage above zero breaks the shield instead of hurting the
                // guard, reports the damage to the attacker and returns true.
                if (mkdmg.ElmType == ElementalType.Caustic && mkdmg.ElementalDamage > 0f) {
                    this.m_fsm.ChangeState((int)ShieldGuardStates.ShieldDie);
                    this.SendMessage(hurtFrom, (int)MessageType.DidDamage, new MKDamageExtraInfo(mkdmg));
                    return true;
                } else {
                    // Apply penalty to the delay timer
                    this.m_bApplyDelayPenalty = true;
                    this.DeflectDamage(hurtFrom, dmg);
                }
                return false;

            } else {
                // Unblocked hits, including any from behind or after the shield is gone, use the
                // base damage handling.
                return base.DoDamage(hurtFrom, dmg);
            }
        }

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            base.StateIdle(i_stateStep, i_fDeltaTime);

            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation  = (int)AnimList.ShieldGuardIdle;
                // Same 3 seconds as DELAY_SHOOT, so re-entering Idle always restarts the full
                // wait.
                this.m_fDelayShoot              = 3.0f;
                break;
            case FSM.StateStep.Tick:
                if (this.m_fDelayShoot <= 0f) {
                    // The shield opens only once the delay has run out and UpdateTarget finds a
                    // target; until then Idle keeps waiting.
                    if (base.UpdateTarget()) {
                        this.m_fsm.ChangeState((int)ShieldGuardStates.ShieldMove);
                    }
                } else {
                    if (this.m_bApplyDelayPenalty) {
                        // Example: with 1.0 second left, a deflected hit raises the delay to 1.25
                        // before this tick's deltaTime is subtracted; at 2.9 it is capped at 3.0.
                        this.m_fDelayShoot = global::System.Math.Min(this.m_fDelayShoot + DELAY_PENALTY, 3.0f);
                        this.m_bApplyDelayPenalty = false;
                    }
                    this.m_fDelayShoot -= i_fDeltaTime;
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public void StateShoot(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation  = this.m_bShieldAlive ? (int)AnimList.ShieldGuardShieldshoot : (int)AnimList.ShieldGuardShoot;
                this.m_iBulletsToShoot          = this.m_bShieldAlive ? BULLETS_TO_SHOOT : BULLETS_TO_SHOOT_BROKEN_SHIELD;

                // Faces the target player when one exists, flipping when the player is left of the
                // guard.
                Player p = EnemyManager.Singleton.GetPlayer(this.TargetPlayerID);
                if (p != null) {
                    this.HorizontalFlipped = p.Position.X < this.Position.X;
                }
                break;
            case FSM.StateStep.Tick:
                // A bullet is fired on entering frame 1 of the shoot animation; because of the
                // else, the finished check is skipped on that same tick.
                if (base.Animator.HasJustChangedFrame && base.Animator.CurrentFrameID == 1) {
                    this.m_iBulletsToShoot--;
                    this.Shoot(SHOOT_OFFSET, Vector3.UnitX * 150.0f, ProjectileSettingType.Patrol);
                    if (base.IsVisibleOnScreen) AudioManager.Singleton.PlaySound((int)SndID.EnemyShootLarge);

                } else if (base.Animator.Finished) {
                    // With all bullets spent, a shielded guard closes its shield and an unshielded
                    // one reloads and shoots again.
                    if (this.m_iBulletsToShoot == 0) {
                        if (this.m_bShieldAlive)
                            this.m_fsm.ChangeState((int)ShieldGuardStates.ShieldMoveBack);
                        else
                            this.m_fsm.ChangeState((int)ShieldGuardStates.Reload);
                    } else {
                        // Bullets remain after the animation has ended. A shielded guard with a
                        // living target keeps its aim; otherwise it looks for a target and faces
                        // it, and a shielded guard that finds none closes its shield. Without a
                        // shield autoTarget is always false, so the guard re-targets after every
                        // animation.
                        Player player = EnemyManager.Singleton.GetPlayer(this.TargetPlayerID);
                        bool autoTarget = this.m_bShieldAlive && player != null && !player.IsDead;
                        
                        // Try to gain new target
                        if (!autoTarget) {
                            if (this.UpdateTarget())
                                this.HorizontalFlipped = !this.IsTargetOnRight();
                            else if (this.m_bShieldAlive)
                                this.m_fsm.ChangeState((int)ShieldGuardStates.ShieldMoveBack);
                        }
                    }
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public void StateReload(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation  = (int)AnimList.ShieldGuardReload;
                break;
            case FSM.StateStep.Tick:
                // Reload always returns to Shoot, so an unshielded guard keeps firing six-bullet
                // volleys.
                if (base.Animator.Finished)
                    this.m_fsm.ChangeState((int)ShieldGuardStates.Shoot);
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public void StateShieldMove(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation  = (int)AnimList.ShieldGuardShieldopen;
                // Turns toward the target unless TargetPlayerID is 255.
                if (this.TargetPlayerID != 255)
                    this.HorizontalFlipped          =! this.IsTargetOnRight();
                break;
            case FSM.StateStep.Tick:
                // From frame 3 of the opening animation on, DoDamage no longer blocks frontal
                // hits, and Shoot begins once the animation ends.
                if (base.Animator.Finished) {
                    this.m_fsm.ChangeState((int)ShieldGuardStates.Shoot);
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }
        public void StateShieldMoveBack(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation  = (int)AnimList.ShieldGuardShieldclose;
                break;
            case FSM.StateStep.Tick:
                // The closing animation blocks frontal hits from frame 3 on; when it finishes,
                // Idle restarts the shooting delay.
                if (base.Animator.Finished) {
                    this.m_fsm.ChangeState((int)States.Idle);
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public void StateShieldDie(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation  = (int)AnimList.ShieldGuardShieldbreak;
                // Clearing the flag here makes the following Shoot fire the six-bullet volley with
                // the unshielded animation.
                this.m_bShieldAlive             = false;
                break;
            case FSM.StateStep.Tick:
                if (base.Animator.Finished) {
                    this.m_fsm.ChangeState((int)ShieldGuardStates.Shoot);
                }   
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            base.StateDead(i_stateStep, i_fDeltaTime);

            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                // The explosion sound plays only on screen, and the death animation shows whether
                // the shield was still intact.
                if (base.IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound((int)SndID.Explosion);
                base.Animator.CurrentAnimation = (this.m_bShieldAlive ? (int)AnimList.ShieldGuardShielddie : (int)AnimList.ShieldGuardDie);
                break;
            case FSM.StateStep.Tick:
                break;
            case FSM.StateStep.Render:
                break;
            }
        }
    }
}
