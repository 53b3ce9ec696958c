/*
 * Implements a crouching guard that hides in its Idle state and pops up to shoot at a target. On
 * Reset, it probes the tiles 16 pixels in front of and behind its starting facing to choose a
 * covered or uncovered crouch pose. Idle counts down CROUCH_DELAY and then switches to Standing if
 * a target is set. Standing plays the stand-up, attack and crouch-down animations in sequence,
 * using a taller, narrower collision rectangle that its Destructor restores. Death picks one of
 * two animations and sounds from the height of the last hit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.AnimationData;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.Engine.Physic;
using Paris.System.FSM;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Paris.Game.Actor
{
    public class Guard : Enemy
    {
        /// <summary>
        /// Standing starts at the base EnemyStates.Custom value, and AddStates registers its
        /// handler after the base states. ChangeState casts this value to byte to enter
        /// StateStanding, and Custom = Count gives the next free value for further subclasses.
        /// </summary>
        protected enum GuardStates
        {
            Standing = (int)EnemyStates.Custom,
            Count,
            Custom = Count,
        }

        /// <summary>
        /// Seconds spent in Idle between stand-up attempts; it is reset in Reset and after each
        /// expiry in StateIdle.
        /// </summary>
        private const float CROUCH_DELAY = 2.0f;
        /// <summary>
        /// The standing collision rectangle is 24 wide and 44 high, bottom-aligned and horizontally
        /// centred on CollisionBox in StateStanding.
        /// </summary>
        private const int STAND_HEIGHT = 44;
        private const int STAND_WIDTH = 24;
        /// <summary>
        /// Frame index of GuardstandAttack on which a single bullet is fired.
        /// </summary>
        private const int STANCE_SHOOT_FRAME = 2;
        /// <summary>
        /// A last hit whose Y is at or below -28 (for example -30) selects BDeath and the headshot
        /// sound, while -10 selects ADeath.
        /// </summary>
        private const float B_DEATH_Y_OFFSET = -28.0f;
        
        /// <summary>
        /// Spawn offset passed to Shoot for the bullet fired from the standing pose.
        /// </summary>
        private readonly Vector3 STANCE_SHOOT_OFFSET = new Vector3(35, -26, 0);

        private float m_crouchTimer = CROUCH_DELAY;
        /// <summary>
        /// Crouch animation that Idle shows; Reset sets it from front cover, and StateStanding
        /// updates it each time the guard stands.
        /// </summary>
        private int m_crouchedAnimation;
        /// <summary>
        /// Set in Reset when collidable tiles lie 16 pixels toward the starting facing; the Behind
        /// flag tests the opposite side.
        /// </summary>
        private bool m_coverFront;
        private bool m_coverBehind;

        public override bool FlashOnDeath
        {
            get { return true; }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public Guard()
        {
            // View box of 480 by 270 with X and Y at minus half of each, so it is centred on the
            // guard.
            m_viewDistance.Width = 480;
            m_viewDistance.Height = 270;
            m_viewDistance.X = -240;
            m_viewDistance.Y = -135;
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateStanding));
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public override void Init()
        {
            base.Init();
            // Registers a pool with one EnemyBullet so Shoot has a projectile to draw from.
            GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 1);
            UpdateViewZone(ViewDistance);
        }

        public override void Reset()
        {
            base.Reset();
            m_crouchTimer = CROUCH_DELAY;
            Vector2 connectOffset = Vector2.Zero;
            // Probe distance of 16 pixels toward the starting facing: +16 when facing right, -16
            // when facing left.
            connectOffset.X = FaceRightOnStart ? 16 : -16;
            // Solid tiles in front select the covered Crouch pose, and an open front selects
            // CrouchNoCovert.
            if (IsInPhysicalTiles(new Vector2(Position.X + connectOffset.X, Position.Y)))
            {
                this.Animator.CurrentAnimation = (int)GuardAnimList.Crouch;
                m_coverFront = true;
            }
            else
            {
                this.Animator.CurrentAnimation = (int)GuardAnimList.CrouchNoCovert;
                m_coverFront = false;
            }
            m_crouchedAnimation = Animator.CurrentAnimation;

            // The same probe mirrored to the other side records whether cover exists behind, for
            // when the target is on that side.
            m_coverBehind = IsInPhysicalTiles(new Vector2(Position.X - connectOffset.X, Position.Y));
        }

        private bool IsInPhysicalTiles(Vector2 position)
        {
            Rectangle collisionRect = this.BodyComponent.CollisionRect;
            // Moves the body's collision rectangle to the probe position and asks the collision
            // layer whether any PHYSICALS tile overlaps it.
            return Scene2d.Active.Playfield.CollisionLayer.HasCollidableTileOfType(PlayfieldMask.PHYSICALS, collisionRect.OffsetExt(position));
        }

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    this.Animator.CurrentAnimation = m_crouchedAnimation;
                    break;
                case FSM.StateStep.Tick:
                    this.UpdateTarget(true);

                    // Only the uncovered crouch turns to face the target every tick; the covered
                    // crouch keeps its facing.
                    if (m_crouchedAnimation == (int)GuardAnimList.CrouchNoCovert)
                        this.Animator.HorizontalFlipped = !this.IsTargetOnRight();

                    // When the timer reaches zero it is refilled whether or not the guard stands,
                    // so with no target it retries every 2 seconds.
                    m_crouchTimer -= (float)i_fDeltaTime;
                    if (m_crouchTimer <= 0.0f)
                    {
                        if (this.TargetPlayerID != 255)
                            m_fsm.ChangeState((byte)Guard.GuardStates.Standing);
                        m_crouchTimer = CROUCH_DELAY;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
                default:
                    break;
            }
        }

        public void StateStanding(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // A covered guard plays CrouchToStand and turns toward the target player; an
                    // uncovered one plays the no-cover transition and keeps the facing set in
                    // Idle.
                    if (this.Animator.CurrentAnimation == (int)GuardAnimList.Crouch)
                    {
                        this.Animator.CurrentAnimation = (int)GuardAnimList.CrouchToStand;

                        this.Animator.HorizontalFlipped = !EnemyManager.Singleton.PlayerOnRight(this, this.TargetPlayerID);
                    }
                    else
                        this.Animator.CurrentAnimation = (int)GuardAnimList.GuardstandnocovertTransition;

                    // Shrinks the collision rectangle to the standing size. For example, with
                    // CollisionBox Y=0, Height=60 and Width=32, the result is Y=16, Height=44, X
                    // offset +4 and Width=24.
                    Rectangle collisionRect = this.BodyComponent.CollisionRect;
                    collisionRect.Height = STAND_HEIGHT;
                    collisionRect.Y = this.CollisionBox.Y + (this.CollisionBox.Height - STAND_HEIGHT);
                    collisionRect.Width = STAND_WIDTH;
                    collisionRect.X = this.CollisionBox.X + (this.CollisionBox.Width - STAND_WIDTH)/2;
                    this.BodyComponent.CollisionRect = collisionRect;
                    break;
                case FSM.StateStep.Tick:
                    this.UpdateTarget(true);
                    // Each finished animation advances the chain: transition, then
                    // GuardstandAttack, then crouch-down, then Idle.
                    if (this.Animator.Finished)
                    {
                        if (this.Animator.CurrentAnimation == (int)GuardAnimList.CrouchToStand || this.Animator.CurrentAnimation == (int)GuardAnimList.GuardstandnocovertTransition)
                        {
                            // If the target is on the side opposite the starting facing, the guard
                            // will turn, so the cover behind decides which crouch to return to;
                            // otherwise the front cover decides.
                            if (FaceRightOnStart != EnemyManager.Singleton.PlayerOnRight(this, this.TargetPlayerID))
                            {
                                if (m_coverBehind)
                                    m_crouchedAnimation = (int)GuardAnimList.Crouch;
                                else
                                    m_crouchedAnimation = (int)GuardAnimList.CrouchNoCovert;
                            }
                            else
                            {
                                if (m_coverFront)
                                    m_crouchedAnimation = (int)GuardAnimList.Crouch;
                                else
                                    m_crouchedAnimation = (int)GuardAnimList.CrouchNoCovert;
                            }
                            this.Animator.CurrentAnimation = (int)GuardAnimList.GuardstandAttack;
                        }
                        else if (this.Animator.CurrentAnimation == (int)GuardAnimList.GuardstandAttack)
                        {
                            // The crouch-down animation matches the crouch pose chosen above, so
                            // the pose Idle shows next is consistent.
                            if (m_crouchedAnimation == (int)GuardAnimList.Crouch)
                                this.Animator.CurrentAnimation = (int)GuardAnimList.StandToCrouch;
                            else
                                this.Animator.CurrentAnimation = (int)GuardAnimList.GuardstandnocovertDeTransition;
                        }
                        else if (this.Animator.CurrentAnimation == (int)GuardAnimList.StandToCrouch || this.Animator.CurrentAnimation == (int)GuardAnimList.GuardstandnocovertDeTransition)
                        {
                            m_fsm.ChangeState((byte)States.Idle);
                        }
                    }
                    else if (this.Animator.CurrentAnimation == (int)GuardAnimList.GuardstandAttack && this.Animator.HasJustChangedFrame)
                    {
                        if (this.Animator.CurrentFrameID == STANCE_SHOOT_FRAME)
                        {
                            if (this.IsVisibleOnScreen)
                                AudioManager.Singleton.PlaySound((int)SndID.PatrolShoot);
                            // Fires with velocity 150 along X using the Patrol projectile
                            // settings; the sound plays only when the guard is on screen.
                            Shoot(STANCE_SHOOT_OFFSET, Vector3.UnitX * 150, ProjectileSettingType.Patrol);
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    // Restores the full CollisionBox when leaving Standing, including when the
                    // state is left through death or another change.
                    this.BodyComponent.CollisionRect = this.CollisionBox;
                    break;
                default:
                    break;
            }
        }

        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateDead(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // The base StateDead runs first; here only the animation and sound are chosen.
                    if (mLastHitPos.Y <= B_DEATH_Y_OFFSET)
                    {
                        if (this.IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.PatrolHeadshot);
                        this.Animator.CurrentAnimation = (int)GuardAnimList.BDeath;
                    }
                    else
                    {
                        if (this.IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.PatrolDeath);
                        this.Animator.CurrentAnimation = (int)GuardAnimList.ADeath;
                    }
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    break;
                default:
                    break;

            }
        }
    }
}
