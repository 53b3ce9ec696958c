/*
 * Implements a stationary flamethrower enemy that alternates between waiting and firing. Idle
 * waits SHOOT_DELAY seconds and then enters Shoot once UpdateTarget reports a target. Shoot plays
 * a start animation, loops the flame for SHOOT_DURATION seconds, then plays an end animation and
 * returns to Idle. Both states share m_fLocalTimer. Damage info exists only from the loop until
 * the end animation finishes.
 */
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using System.Diagnostics.CodeAnalysis;
using Paris.System.FSM;
using System;
using System.ComponentModel;
using Paris.Game.Data;

namespace Paris.Game.Actor
{
    public class HazmatSoldier : Enemy
    {
        /// <summary>
        /// Shoot takes the first value after the base EnemyStates; AddStates registers StateShoot
        /// after the base states so this value reaches it, and Custom marks the next free value.
        /// </summary>
        protected enum HazmatSoldierStates
        {
            Shoot = (int)EnemyStates.Custom,
            Count,
            Custom = Count
        }

        /// <summary>
        /// Length in seconds of the looping flame phase, counted only while FlamethrowerShootloop
        /// plays.
        /// </summary>
        private const float SHOOT_DURATION = 1.5f;
        /// <summary>
        /// Seconds Idle waits before it starts checking for a target.
        /// </summary>
        private const float SHOOT_DELAY = 1.5f;
    
        /// <summary>
        /// Defaults to true; it is read only when Idle is entered, so changing it takes effect on
        /// the next Idle.
        /// </summary>
        private bool m_lookAt = true;
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Whether this enemy should look at the nearest player.")]
        public bool LookAt
        {
            get
            {
                return m_lookAt;
            }
            set
            {
                m_lookAt = value;
            }
        }

        /// <summary>
        /// Returns true for this soldier.
        /// </summary>
        public override bool HasDynamicBoxes
        {
            get { return true; }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public HazmatSoldier()
        {
            // View box of 960 by 544 with X and Y at minus half of each, so it is centred on the
            // soldier.
            m_viewDistance.Width = 960;
            m_viewDistance.Height = 544;
            m_viewDistance.X = -480;
            m_viewDistance.Y = -272;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public override void Init()
        {
            base.Init();
            UpdateViewZone(ViewDistance);
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateShoot));
        }

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)HazmatsoldierAnimList.FlamethrowerIdle;
                    // Reuses the shared local timer as the Idle wait; Shoot overwrites it with its
                    // own duration.
                    m_fLocalTimer = SHOOT_DELAY;

                    // Facing is set once per Idle entry, not tracked while waiting.
                    if (this.LookAt)
                        Animator.HorizontalFlipped = !EnemyManager.Singleton.PlayerOnRight(this, this.TargetPlayerID);
                    break;

                case FSM.StateStep.Tick:
                    // Once the delay has elapsed, the timer stays at or below zero, so
                    // UpdateTarget is retried every tick until it returns true.
                    if (m_fLocalTimer <= 0.0f)
                    {
                        if (this.UpdateTarget(true))
                            m_fsm.ChangeState((byte)HazmatSoldier.HazmatSoldierStates.Shoot);
                    }
                    else
                    {
                        m_fLocalTimer -= (float)i_fDeltaTime;
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
                default:
                    break;
            }
        }

        public void StateShoot(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)HazmatsoldierAnimList.FlamethrowerShootstart;
                    // This timer is only decremented in the loop phase, so the start animation's
                    // length is added to the 1.5 seconds.
                    m_fLocalTimer = SHOOT_DURATION;
                    if (this.IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.Flamethrower);
                    break;

                case FSM.StateStep.Tick:
                    switch ((HazmatsoldierAnimList)Animator.CurrentAnimation)
                    {
                        case HazmatsoldierAnimList.FlamethrowerShootstart:
                            if (Animator.Finished)
                            {
                                Animator.CurrentAnimation = (int)HazmatsoldierAnimList.FlamethrowerShootloop;
                                // Damage info is created only when the loop begins, so the start
                                // animation deals none; it stays set through the end animation.
                                m_attackBoxDmgInfo = new MKDamageInfo(this, RawDamage, ElementalDamage, ElementalDamageType, DamageType.Normal);
                                m_attackBoxDmgInfo.DamageID = int.MinValue;
                            }
                            break;
                        case HazmatsoldierAnimList.FlamethrowerShootloop:
                            m_fLocalTimer -= (float)i_fDeltaTime;
                            if (m_fLocalTimer <= 0.0f)
                            {
                                Animator.CurrentAnimation = (int)HazmatsoldierAnimList.FlamethrowerShootend;
                            }
                            break;
                        case HazmatsoldierAnimList.FlamethrowerShootend:
                            if (Animator.Finished)
                            {
                                // Damage info is cleared before returning to Idle, so the soldier
                                // deals no damage while waiting.
                                m_attackBoxDmgInfo = null;
                                m_fsm.ChangeState((byte)States.Idle);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case FSM.StateStep.Destructor:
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
                    Animator.CurrentAnimation = (int)HazmatsoldierAnimList.FlamethrowerDeath;
                    if (IsVisibleOnScreen)
                    {
                        // The looping flamethrower sound is stopped and the death sound played
                        // only when the soldier is visible on screen.
                        AudioManager.Singleton.StopSound((int)SndID.Flamethrower);
                        AudioManager.Singleton.PlaySound((int)SndID.HazmatDeath);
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
