/*
 * Runs one MunsterLander projectile that acts in one of three ways chosen by SetType. Front sets a
 * fixed horizontal speed cap and uses the first state. Dog launches upward under gravity, holds
 * through a middle animation, then falls until its attack box touches its owner's vulnerability
 * box. Poop stays in place, waits through a timed animation sequence and explodes. Both custom
 * states move forward by incrementing the animation ID, so their animations must sit consecutively
 * in the animation list. Each behaviour ends by setting Active to false.
 */
using System;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Physic;
using Paris.Game.Data;
using Paris.System.FSM;
using Microsoft.Xna.Framework;
using Paris.AnimationData;


namespace Paris.Game.Actor.Projectiles
{
    public class MunsterLanderProjectile : Projectile
    {
        #region Internals

        /// <summary>
        /// These values are passed to SetState, so they must match the order in which AddStates
        /// registers the callbacks, starting after the base states.
        /// </summary>
        protected enum MunsterLanderProjectileStates
        {
            Poop = States.Custom,
            DogFly,
            Count
        }

        /// <summary>
        /// Selects the behaviour in SetType.
        /// </summary>
        public enum Types
        {
            Front,
            Dog,
            Poop
        }

        #endregion

        #region Constants

        /// <summary>
        /// Seconds the poop bomb stays idle before flashing.
        /// </summary>
        private const float POOP_IDLE_DELAY = .5f;
        /// <summary>
        /// Seconds of flashing before it explodes.
        /// </summary>
        private const float POOP_FLASH_DELAY = .25f;
        /// <summary>
        /// Horizontal speed cap of a Front shot, signed by facing.
        /// </summary>
        private const float BULLET_SPEED = 360;
        /// <summary>
        /// Starting velocity of the Dog projectile; Y is negative and gravity works against it.
        /// </summary>
        private readonly Vector3 DOG_IMPULSE = new Vector3(0, -450, 0);
        #endregion

        #region States

        /// <summary>
        /// Poop bomb fsm callback
        /// </summary>
        /// <param name="stateStep">Step function is called with</param>
        /// <param name="deltaTime">Time spent since last call</param>
        public void StatePoop(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                // Removes all motion, so the bomb stays where it was placed.
                case FSM.StateStep.Constructor:
                    BodyComponent.Displacement.Acceleration = Vector3.Zero;
                    BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    Animator.CurrentAnimation = (int)MunsterlanderprojectilesAnimList.PoopbombIdle;
                    break;

                case FSM.StateStep.Tick:
                    // One timer serves every poop phase and is set to 0 whenever a timed phase
                    // begins.
                    mTimer += deltaTime;

                    switch ((MunsterlanderprojectilesAnimList)Animator.CurrentAnimation)
                    {
                        // Start idle
                        case MunsterlanderprojectilesAnimList.PoopbombDrop:
                            // Down animation, start idle animation
                            if (Animator.Finished)
                            {
                                Animator.CurrentAnimation++;
                                mTimer = 0; // Next state is delayed.
                            }
                            break;
                        case MunsterlanderprojectilesAnimList.PoopbombIdle:

                            // After 0.5 s idle the flash begins, and after 0.25 s more the
                            // explosion plays, about 0.75 s in all before the explode animation.
                            if (mTimer > POOP_IDLE_DELAY)
                            {
                                Animator.CurrentAnimation++;
                                mTimer = 0; // Next state is delayed.
                            }
                            break;

                        // Start explosion
                        case MunsterlanderprojectilesAnimList.PoopbombFlash:
                            if (mTimer > POOP_FLASH_DELAY)
                            {
                                Animator.CurrentAnimation++;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.MunsterlanderPoopBomb);
                            }
                            break;
                        // The projectile goes inactive once the explosion animation has played
                        // out.
                        case MunsterlanderprojectilesAnimList.PoopbombExplode:
                            // Animation finished
                            if (Animator.Finished)
                            {
                                Active = false;
                            }
                            break;

                        // Incorrect fsm state
                        default:
                            // Any animation outside the poop sequence is treated as an error in
                            // this state.
                            throw new NotImplementedException("Incorrect animation for this state");
                    }

                    break;
            }
        }

        /*
         *  Dog fly callbacks
         */

        public void StateDogFly(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Gives the upward impulse, with normal gravity pulling it back.
                    BodyComponent.Displacement.Speed = DOG_IMPULSE;
                    BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                    Animator.CurrentAnimation = (int)MunsterlanderprojectilesAnimList.UpwardAttackProjectileA;
                    break;

                case FSM.StateStep.Tick:
                    switch ((MunsterlanderprojectilesAnimList)Animator.CurrentAnimation)
                    {
                        // Start middle animation.
                        case MunsterlanderprojectilesAnimList.UpwardAttackProjectileA:
                            // Once gravity has turned the vertical speed positive, the middle
                            // animation starts and acceleration and the speed cap are set to zero.
                            if (BodyComponent.Displacement.Speed.Y > 0)
                            {
                                Animator.CurrentAnimation++;
                                BodyComponent.Displacement.Acceleration = Vector3.Zero;
                                BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                            }
                            break;

                        // Continue middle animation.
                        case MunsterlanderprojectilesAnimList.UpwardAttackProjectileB:
                            //Play an impact sound when "hitting" the ground
                            if (IsVisibleOnScreen && (Animator.CurrentFrameID == 17 || Animator.CurrentFrameID == 21) && Animator.HasJustChangedFrame)
                                AudioManager.Singleton.PlaySound((int)SndID.LandMediumGround);

                            // When the middle animation ends, gravity is restored for the final
                            // fall.
                            if (Animator.Finished)
                            {
                                BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                                BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                                Animator.CurrentAnimation++;
                            }
                            break;

                        // Animation c: end, fall along gravity until hitting player
                        case MunsterlanderprojectilesAnimList.UpwardAttackProjectileC:
                            // Detect collision
                            if (Owner != null)
                            {
                                // The collision is checked against the Owner's box, which SetType
                                // sets to the launching MunsterLander.
                                Rectangle vul = Owner.GetVulnerabilityBox();
                                if (GetAttackBox().Intersects(vul))
                                {
                                    // Without an owner this check never runs, so the projectile
                                    // falls without ever deactivating here.
                                    Active = false;
                                }
                            }
                            break;

                        // Incorrect fsm state
                        default:
                            throw new NotImplementedException("Invalid animation for this state.");
                    }

                    break;
            }
        }

        #endregion

        /// <summary>
        /// Elapsed-time counter used only by StatePoop.
        /// </summary>
        private float mTimer;

        public override bool HasDynamicBoxes
        {
            get { return true; }
        }

        public override GameRenderPriority.GamePriority GamePriority
        {
            get 
            {
                // Every branch returns EnemyProjectile, so the animation checks do not change the
                // result.
                if (Animator.CurrentAnimation == 2) return GameRenderPriority.GamePriority.EnemyProjectile;
                else if (Animator.CurrentAnimation == 5 || Animator.CurrentAnimation == 1) return GameRenderPriority.GamePriority.EnemyProjectile;

                return GameRenderPriority.GamePriority.EnemyProjectile; 
            }
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// NONE means nothing can hit this projectile.
        /// </summary>
        public override CollisionMask GetVulnerabilityType()
        {
            return CollisionMask.NONE;
        }

        /// <summary>
        /// Damage, facing, owner and hostility are set before the state change so the new state's
        /// constructor sees them.
        /// </summary>
        public void SetType(Types type, MKDamageInfo dmg, MunsterLander munster)
        {
            m_attackBoxDmgInfo = dmg;
            Animator.HorizontalFlipped = !munster.IsFacingRight;
            Owner = munster;
            SetFriendly(false);

            switch (type)
            {
                case Types.Dog:
                    m_fsm.SetState((int)MunsterLanderProjectileStates.DogFly);
                    break;
                case Types.Poop:
                    // A zero speed cap keeps the bomb still from the moment it appears.
                    BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    m_fsm.SetState((int)MunsterLanderProjectileStates.Poop);
                    break;
                case Types.Front:
                    // Facing is read after HorizontalFlipped has been copied from the launcher.
                    BodyComponent.Displacement.MaxSpeed = Vector3.UnitX * (this.IsFacingRight ? BULLET_SPEED : -BULLET_SPEED);
                    // State 0 is the first base Projectile state, used here for straight flight.
                    m_fsm.SetState(0);
                    break;
            }

        }


        /// <summary>
        /// Register states to the FSM
        /// </summary>
        protected override void AddStates()
        {
            // Base states are registered first so the custom callbacks follow them, in the order
            // of MunsterLanderProjectileStates.
            base.AddStates();

            m_fsm.AddState(new FSM.State(StatePoop));  // 3
            m_fsm.AddState(new FSM.State(StateDogFly));  // 4

        }
    }
}
