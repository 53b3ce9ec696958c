/*
 * A stationary enemy watches for a player inside a 480 by 480 view box centered on itself. It
 * turns toward the target, picks one of three aiming animations, and fires one sniper bullet after
 * an attack delay. Idle keeps aiming and counting up to the delay. Shoot adds 3 to the aiming
 * animation to play the matching firing animation, fires on frame 1 and returns to Idle when the
 * animation finishes. The aiming animation index is also the index into BULLET_OFFSET and
 * BULLET_SPEED.
 */
using System;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Scene;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.System.FSM;
using Microsoft.Xna.Framework;
using Paris.Engine.Physic;

namespace Paris.Game.Actor
{
    class Sniper : Enemy
    {
        /// <summary>
        /// Indexed by aim: 0 for a target with greater Y, 1 for a level target, 2 for a target with
        /// lesser Y. Offsets and speeds are paired by index.
        /// </summary>
        readonly Vector3[] BULLET_OFFSET = {   new Vector3(34, 18, 0),
                                               new Vector3(32, -21, 0),
                                               new Vector3(31, -63, 0)    };

        readonly Vector3[] BULLET_SPEED = {   new Vector3(75, 75, 0),
                                               new Vector3(150, 0, 0),
                                               new Vector3(75, -75, 0)    };

        /// <summary>
        /// Shoot is the id passed to ChangeState, so StateShoot is only reached if AddStates
        /// registers it at that id. Custom starts after it.
        /// </summary>
        protected enum SniperStates
        {
            Shoot = 3,
            Count,
            Custom = Count
        }

        private const float ATTACK_DELAY = 1.25F;
        
        /// <summary>
        /// Read and written through LookAt.
        /// </summary>
        bool m_lookAt = true;
        /// <summary>
        /// Limits each Shoot state to one bullet.
        /// </summary>
        bool m_bShot = false;
        /// <summary>
        /// Time since the last shot while a target is seen. Reset sets it to ATTACK_DELAY, so a
        /// newly seen target is shot at once.
        /// </summary>
        protected float mTimer;

        public override bool FlashOnDeath { get { return true; } }


        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Whether this enemy should look at the nearest player.")]
        public bool LookAt { get { return m_lookAt; } set { m_lookAt = value; } }


        #region ConstructorDisposer
        /// <summary>
        /// The view box is offset by half its size so it is centered on the sniper.
        /// </summary>
        public Sniper()
            : base()
        {
            m_viewDistance.Width = 480;
            m_viewDistance.Height = 480;
            m_viewDistance.X = -240;
            m_viewDistance.Y = -240;
        }

        #endregion ConstructorDisposer


        #region LifeCycle

        public override void Init()
        {
            base.Init();

            // Pool for the enemy bullets fired in StateShoot.
            GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 3);

            UpdateViewZone(ViewDistance);
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateShoot));
        }

        public override void Reset()
        {
            base.Reset();

            // Animation 1 is the level aim.
            m_fsm.SetState((byte)States.Idle);

            Animator.CurrentAnimation = 1;

            // Ready to attack
            this.mTimer = ATTACK_DELAY;
        }

        #endregion LifeCycle


        #region InheritedFunction

        public override GunRange GetGunRange()
        {
            return GunRange.Extreme;
        }

        #endregion InheritedFunction


        #region FSM

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);

            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    break;

                case FSM.StateStep.Tick:

                    if (UpdateTarget(true))
                    {
                        // Look at
                        if (LookAt)
                            this.Animator.HorizontalFlipped = (!EnemyManager.Singleton.PlayerOnRight(this, TargetPlayerID));

                        // Set animation position relative to player
                        float distY = Math.Abs(EnemyManager.Singleton.GetPlayer(TargetPlayerID).Position.Y - this.Position.Y);
                        float distX = Math.Abs(EnemyManager.Singleton.GetPlayer(TargetPlayerID).Position.X - this.Position.X);
                        // The larger axis distance picks the aim. A mostly vertical target gives
                        // -1 for greater Y or 1 for lesser Y, and a mostly horizontal one gives 0.
                        // Adding 1 maps these to animations 0, 1 and 2; a target 30 away in X and
                        // 80 further in Y gets animation 0.
                        int animPosition = 0;
                        if (distY > distX)
                        {
                            if (EnemyManager.Singleton.GetPlayer(TargetPlayerID).Position.Y > this.Position.Y)
                                animPosition = -1;
                            else
                                animPosition = 1;
                        }
                        else
                        {
                            animPosition = 0;
                        }
                        ++animPosition;
                        if (Animator.CurrentAnimation != animPosition)
                            Animator.CurrentAnimation = animPosition;

                        // Timer
                        mTimer += i_fDeltaTime;
                        // Counts up while a target is visible; losing the target resets the count,
                        // so the delay restarts.
                        if (mTimer > ATTACK_DELAY)
                        {
                            m_fsm.ChangeState((byte)Paris.Game.Actor.Sniper.SniperStates.Shoot);
                        }
                    }
                    else
                    {
                        mTimer = 0;
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateShoot(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                {
                    m_bShot = false;
                    // Aim animations 0 to 2 map to firing animations 3 to 5.
                    Animator.CurrentAnimation += 3;
                }
                break;

                case FSM.StateStep.Tick:
                {
                    if (!m_bShot)
                    {
                        // Fires once, when the firing animation first enters frame 1.
                        if (Animator.CurrentFrameID == 1 && Animator.HasJustChangedFrame)
                        {
                            m_bShot = true;

                            // Recovers the aim index to pick the matching muzzle offset and bullet
                            // velocity.
                            int index = Animator.CurrentAnimation - 3;
                            Projectile bullet = Shoot(BULLET_OFFSET[index], BULLET_SPEED[index], ProjectileSettingType.Sniper);

                            if (IsVisibleOnScreen)
                                AudioManager.Singleton.PlaySound(60);
                        }
                    }

                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)States.Idle);
                }
                break;

                case FSM.StateStep.Destructor:
                {
                    // Restores the aim animation and restarts the attack delay.
                    Animator.CurrentAnimation -= 3;
                    this.mTimer = 0;
                }
                break;
            }
        }

        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateDead(i_stateStep, i_fDeltaTime);

            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                {
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound(249);

                    // Death uses animation 6, after the aim (0 to 2) and firing (3 to 5)
                    // animations.
                    Animator.CurrentAnimation = 6;
                }
                break;
            }
        }
        #endregion FSM
    }
}
