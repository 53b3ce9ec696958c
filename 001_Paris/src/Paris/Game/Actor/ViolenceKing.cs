/*
 * Abstract boss base for two brothers that share the first TempleArc found in the scene on Reset.
 * StateJumpOnArc enables the arc, takes a target from it and queues the transform state, then
 * reuses the jump logic. The jump logic walks through JumpState, JumpState+1 and JumpState+2 with
 * matching animations. Damage is blocked while IgnoreBullets is on, which Reset and the arc jump
 * set, or deflected when the subclass asks for it. A change in frozen state is copied to the
 * brother. Subclasses supply the animation and state indices and the deflection flags.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris.Game.Actor.Projectiles;
using Paris.AnimationData;
using Paris.Engine.Audio;

namespace Paris.Game.Actor
{
    public abstract class ViolenceKing : Boss
    {
        /// <summary>
        /// Read by the jump and fall states to aim and snap X. StateJumpOnArc fills it, and any
        /// other route into StateJump must set it first.
        /// </summary>
        protected Vector3 mJumpTarget;
        protected TempleArc mArc;
        /// <summary>
        /// True after Reset; IsDead reports false while it stays true.
        /// </summary>
        protected bool mFirstForm;
        /// <summary>
        /// Dereferenced without a check when freezing or testing the arc, so it must be assigned
        /// before those run.
        /// </summary>
        protected ViolenceKing mBrother;

        protected abstract byte WalkArmoredAnim { get; }
        protected abstract byte TransformState { get; }
        /// <summary>
        /// FSM index under which the subclass registered StateJumpOnArc.
        /// </summary>
        protected abstract byte JumpArcState { get; }
        public abstract bool DeflectsAttackedBullet { get; }
        public abstract bool DeflectsBulletWhenHit { get; }

        public override bool IsBreakingBackground
        {
            get { return false; }
        }
        protected override bool IsBig
        {
            get { return false; }
        }
        public override bool HasDynamicBoxes
        {
            get { return true; }
        }
        public override bool IsDead
        {
            get
            {
                return mFirstForm == false && base.IsDead;
            }
        }
        protected bool IsOnArc
        {
            get { return mArc.IsOnArc(this); }
        }
        protected bool AreBothOnArc
        {
            get { return mArc.IsOnArc(this) && mArc.IsOnArc(mBrother); }
        }

        public virtual bool IgnoreBullets { get; set; }

        protected bool HasWalkedToTarget
        {
            // True once the distance reported to the target is zero or less.
            get { return GetDistanceToTarget() <= 0.0f; }
        }

        protected override bool GoDirectlyToDeath
        {
            get
            {
                return false;
            }
        }

        public override void Reset()
        {
            // Set before base.Reset, so both values are already in place while the base reset
            // runs.
            IgnoreBullets = true;
            mFirstForm = true;
            base.Reset();

            // Null when the scene has no TempleArc. Tick and the jump states use mArc without a
            // check, so the scene must contain one.
            mArc = Scene2d.Active.GetGameObjectsOfType<TempleArc>().FirstOrDefault();
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            // During the arc jump, only the X max speed is kept each tick; while standing on the
            // arc, only Z is zeroed.
            if (m_fsm.IsInState(JumpArcState))
                BodyComponent.Displacement.MaxSpeed = new Vector3(BodyComponent.Displacement.MaxSpeed.X, 0.0f, 0.0f);
            else if (mArc.IsOnArc(this))
                BodyComponent.Displacement.MaxSpeed = new Vector3(BodyComponent.Displacement.MaxSpeed.X, BodyComponent.Displacement.MaxSpeed.Y, 0.0f);
        }

        public override CollisionMask GetAttackBoxType()
        {
            return base.GetAttackBoxType() | CollisionMask.PLAYER;
        }

        protected override Rectangle GetDamageZone()
        {
            return GetVulnerabilityBox();
        }

        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
        {
            // Repeated hits, hits while dying and hits while IgnoreBullets is on are all dropped
            // before any deflection.
            if (HitAlreadyProcessed(dmg.DamageID) || IsDying || IgnoreBullets)
                return false;

            if (DeflectsBulletWhenHit)
            {
                DeflectDamage(hurtFrom, dmg);
                return false;
            }

            return base.DoDamage(hurtFrom, dmg);
        }

        protected override void ReceivedElementalDamage(float dmg, ElementalType elmType)
        {
            // The frozen state is compared before and after. Any change, freezing or thawing,
            // calls Freeze on the brother with this king's current frozen timer.
            bool wasFrozen = IsFrozen;
            base.ReceivedElementalDamage(dmg, elmType);

            if (wasFrozen != IsFrozen)
                mBrother.Freeze(m_fFrozenTimer);
        }

        public override void AttackBoxCollided(GameObject2d victim)
        {
            // Deflect bullets that hit our attack box
            if (DeflectsAttackedBullet && victim is IDeflectable)
            {
                var dmg = victim.GetAttackBoxDamageInfo();
                // The bullet's damage ID is recorded first, so if the same bullet also reaches the
                // vulnerability box, DoDamage drops it as already processed.
                if (dmg != null) AddHitToProcessed(dmg.DamageID);
                ((IDeflectable)victim).Deflect();
            }

            base.AttackBoxCollided(victim);
        }

        public override void HasCollidedWith(RigidBody i_bodyContact)
        {
            // Forwards the contact to the arc, so the arc sees the king too.
            if (i_bodyContact.Owner is TempleArc)
            {
                // We need the arcs to check collisions with the Kings
                i_bodyContact.Owner.HasCollidedWith(BodyComponent);
            }

            base.HasCollidedWith(i_bodyContact);
        }

        #region State Jump On Arc
        public void StateJumpOnArc(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                // Enables the arc body, hides the analyser HP display and ignores bullets for the
                // whole jump.
                mArc.BodyComponent.Enabled = true;
                mDisplayHPWithAnalyser = false;
                IgnoreBullets = true;

                mJumpTarget = mArc.GetJumpTarget(this);

                // Replacing the queue means the landing's GotoNextState goes to the transform
                // state.
                ClearNextStates();
                AppendNextState(TransformState);
            }

            StateJump(stateStep, deltaTime);
        }
        #endregion

        #region State Jump
        public override void StateJump(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Detaches from the arc body before moving, so the arc no longer carries the
                    // king.
                    mArc.BodyComponent.LinkedBodies.Remove(BodyComponent);
                    BodyComponent.Linked = false;
                    Animator.HorizontalFlipped = mJumpTarget.X < Position.X;
                    Animator.CurrentAnimation = JumpAnimation;

                    // The vertical start speed is the height difference plus 18, plus half a
                    // second of gravity. For example, Y 300 to a target at 200 gives 118, so the
                    // upward speed is -(118 + 0.5 × GRAVITY_ACCEL.Y).
                    float yToTarget = Position.Y - mJumpTarget.Y + 18.0f;
                    float timeAtMaxHeight = 0.5f;

                    BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;

                    float yStart = yToTarget + PlayerSettings.GRAVITY_ACCEL.Y * timeAtMaxHeight;
                    BodyComponent.Displacement.Speed = new Vector3(0.0f, -yStart, 0.0f);

                    // Dividing by 0.5 and then multiplying by 0.5 leaves the X offset unchanged: a
                    // target 120 to the right gives a max X speed of 120. The sign carries the
                    // direction.
                    float xSpeed = (mJumpTarget.X - Position.X) / timeAtMaxHeight * 0.5f;

                    BodyComponent.Displacement.MaxSpeed = new Vector3(xSpeed, PlayerSettings.GRAVITY_MAX.Y, 0);
                    BodyComponent.Displacement.Enabled = true;

                    if (IsVisibleOnScreen)
                    {
                        AudioManager.Singleton.PlaySound((int)SndID.VK_JumpJunior);
                        AudioManager.Singleton.PlaySound((int)SndID.VK_JumpSenior);
                    }
                    break;
                case FSM.StateStep.Tick:
                    // When the jump animation finishes, the next animation in the list plays.
                    if (Animator.CurrentAnimation == (byte)Cumulonimbus_fightAnimList.Jump && Animator.Finished)
                    {
                        Animator.CurrentAnimation = (byte)(Cumulonimbus_fightAnimList.Jump + 1);
                    }

                    // The distance is measured along the facing direction; a negative value means
                    // the king has passed the target, so X is snapped to it and horizontal motion
                    // stops.
                    float distanceToTarget = IsFacingRight ? mJumpTarget.X - Position.X : Position.X - mJumpTarget.X;
                    if (distanceToTarget < 0.0f)
                    {
                        Position2D = new Vector2(mJumpTarget.X, Position.Y);
                        Vector3 v = BodyComponent.Displacement.MaxSpeed;
                        BodyComponent.Displacement.MaxSpeed = new Vector3(0, v.Y, 0);
                        v = BodyComponent.Displacement.Speed;
                        BodyComponent.Displacement.Speed = new Vector3(0, v.Y, 0);
                    }

                    // Once vertical speed is no longer upward, the state at JumpState+1 takes
                    // over; this relies on fall being registered right after jump.
                    if (BodyComponent.Displacement.Speed.Y >= 0.0f)
                    {
                        m_fsm.ChangeState((byte)(JumpState + 1));
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region State Fall
        public override void StateFall(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor: break;
                case FSM.StateStep.Tick:
                    // A landing needs the king to be moving down and the playfield collision Y to
                    // be negative. X is snapped to the target again before entering JumpState+2,
                    // the land state.
                    if (BodyComponent.Displacement.Speed.Y >= 0.0f &&
                        BodyComponent.PlayfieldCollision.Y < 0.0f)
                    {
                        Position2D = new Vector2(mJumpTarget.X, Position.Y);
                        m_fsm.ChangeState((byte)(JumpState + 2));
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region State Land
        public override void StateLand(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (byte)(JumpAnimation + 2);

                    if (IsVisibleOnScreen)
                    {
                        AudioManager.Singleton.PlaySound((int)SndID.VK_LandJunior);
                        AudioManager.Singleton.PlaySound((int)SndID.VK_LandSenior);
                    }

                    // Restores the default gravity limits for after the jump; the speed is set to
                    // the gravity acceleration vector itself.
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                    BodyComponent.Displacement.Speed = PlayerSettings.GRAVITY_ACCEL;
                    break;
                case FSM.StateStep.Tick:
                    // A king whose HP hit zero during the jump goes to death; otherwise, the next
                    // queued state starts when the landing animation ends, which is the transform
                    // state after an arc jump.
                    if (HP <= 0)
                        GoToDeadState(false);
                    else if (Animator.Finished)
                        GotoNextState();
                    break;
                case FSM.StateStep.Destructor:
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
