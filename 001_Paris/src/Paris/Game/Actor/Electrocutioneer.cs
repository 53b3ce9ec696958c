/*
 * Stationary electric enemy. It waits in idle, turns to face its target, and after a delay runs a
 * three-phase attack that fires electric bullets in two volleys of four before going back to idle.
 * The idle, electrocute and turn states run on the FSM's constructor, tick and destructor steps
 * and share mTimer, which idle and electrocute reset on entry. The attack draws on pools set up in
 * Init: ElectroBullets for the volleys, and two Electrode items that StateDead drops on death.
 */
using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.System;
using Paris.Game.Data;
using Paris.Game.Actor.Objects;
using Paris.Game.Actor.Projectiles;
using Microsoft.Xna.Framework;
using Paris.Engine.Scene;
using Paris.System.FSM;
using Paris.Engine.Physic;
using Paris.Engine.Audio;

namespace Paris.Game.Actor
{
    public class Electrocutioneer : Enemy
    {
        /// <summary>
        /// State ids continue from EnemyStates.Custom so they follow the base enemy states. Custom
        /// lets a subclass continue numbering after Turn. Values are cast to byte for ChangeState.
        /// </summary>
        public enum ElectrocutioneerStates : int
        {
            Electrocute = (int)EnemyStates.Custom,
            Turn,

            Count,
            Custom = Count,
        };

        private const float ELECTROCUTE_DELAY = 2f;
        private const float ELECTROCUTE_DURATION = 0.5f;

        /// <summary>
        /// Seconds elapsed. In Idle it measures the wait before attacking; in Electrocute it
        /// measures the gap between volleys.
        /// </summary>
        private float mTimer;

        /// <summary>
        /// Bullets actually spawned during the current Electrocute state. It also decides whether
        /// the next volley uses even or odd direction values.
        /// </summary>
        private int mBulletCount;
        private const int BULLET_COUNT = 8;
        /// <summary>
        /// Muzzle offset from Position for the bullets. It is also used, plain and mirrored on X,
        /// for where the Electrode items drop on death.
        /// </summary>
        private readonly Vector3 ELECTRO_BULLET_OFFSET = new Vector3(-7.0f, -61.0f, 0.0f);

        public Electrocutioneer()
        {
            // View zone is 480 by 272 centred on the enemy: X = -240 and Y = -136 relative to its
            // position.
            m_viewDistance.Width = 480;
            m_viewDistance.Height = 272;
            m_viewDistance.X = -m_viewDistance.Width / 2;
            m_viewDistance.Y = -m_viewDistance.Height / 2;
        }

        public override void Init()
        {
            base.Init();

            UpdateViewZone(ViewDistance);

            // The pool size equals BULLET_COUNT, so one full attack can draw all eight bullets.
            // The two electrodes match the two spawned in StateDead.
            GameObjectPoolManager.Singleton.AddPool("Bullets\\ElectroBullet", BULLET_COUNT);
            EnemyItem.Allocate(EnemyItem.Types.Electrode, 2);
        }

        protected override void AddStates()
        {
            base.AddStates();

            // Added after the base states, in the same order as ElectrocutioneerStates.
            m_fsm.AddState(new FSM.State(StateElectrocute));
            m_fsm.AddState(new FSM.State(StateTurn));
        }

        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateIdle(stateStep, deltaTime);

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = 4;
                    mTimer = 0.0f;
                    break;

                case FSM.StateStep.Tick:
                    mTimer += deltaTime;

                    // mTimer keeps counting even with no target, so after two seconds the enemy
                    // attacks on the first tick it has a target it is facing. Turning takes
                    // priority; because Idle's constructor resets mTimer, coming back from Turn
                    // restarts the two-second wait.
                    if (UpdateTarget(true))
                    {
                        if (IsFacingRight != IsTargetOnRight())
                        {
                            m_fsm.ChangeState((byte)ElectrocutioneerStates.Turn);
                        }
                        else if (mTimer > ELECTROCUTE_DELAY)
                        {
                            m_fsm.ChangeState((byte)ElectrocutioneerStates.Electrocute);
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateElectrocute(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Animation 0 is the wind-up. It plays to its end before animation 1, the
                    // firing phase, begins below.
                    Animator.CurrentAnimation = 0;
                    mTimer = 0.0f;
                    mBulletCount = 0;
                    break;

                case FSM.StateStep.Tick:
                    // mTimer only runs during animation 1. The first volley fires 0.5 s after
                    // firing starts and the second 0.5 s later. The switch to animation 2 comes on
                    // the next 0.5 s gap, about 1.5 s in total when both volleys are full.
                    if (Animator.CurrentAnimation == 1)
                    {
                        mTimer += deltaTime;

                        if (mTimer > ELECTROCUTE_DURATION)
                        {
                            // Each volley adds up to 4 bullets, so 8 is reached after two full
                            // volleys; if a volley came up short, firing continues until the count
                            // reaches or passes 8.
                            if (mBulletCount >= BULLET_COUNT)
                            {
                                Animator.CurrentAnimation = 2;
                            }
                            else
                            {
                                // The first volley uses direction values 0, 2, 4, 6; any later
                                // volley uses 1, 3, 5, 7 (i * 2 + 1).
                                bool shift = mBulletCount != 0;
                                for (int i = 0; i < 4; ++i)
                                {
                                    ElectroBullet eb = Shoot(ELECTRO_BULLET_OFFSET, Vector3.Zero, ProjectileSettingType.Electrocutioneer) as ElectroBullet;

                                    // Shoot can return null when the pool is empty; the count
                                    // only advances for bullets that actually spawned.
                                    if (eb != null)
                                    {
                                        eb.Direction = (ElectroBullet.Directions)(i * 2 + (shift ? 1 : 0));
                                        mBulletCount++;
                                    }
                                }
                                // Restarts the 0.5 s gap whether or not any bullet spawned.
                                mTimer = 0.0f;

				                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.EFXElectric);
                            }
                        }
                    }
                    else
                    {
                        // Outside the firing phase the state only moves on when an animation ends:
                        // 0 goes on to 1 with the attack sound, and 2 returns to Idle.
                        if (Animator.Finished)
                        {
                            //Telegrpahed for just a bit calling it premature
                            if (Animator.CurrentAnimation == 0)
                            {
                                Animator.CurrentAnimation++;
				                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.ElectricAttack);
                            }
                            else if (Animator.CurrentAnimation == 2)
                                m_fsm.ChangeState((byte)States.Idle);
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Plays the turn animation, 5, and returns to Idle when it ends.
        /// </summary>
        public void StateTurn(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = 5;
                    break;

                case FSM.StateStep.Tick:
                    if (Animator.Finished)
                    {
                        m_fsm.ChangeState((byte)States.Idle);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    // The sprite is flipped only when the state is left, so the turn animation
                    // itself plays in the old orientation.
                    Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                    break;
            }
        }

        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateDead(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
            {
                // The two electrodes drop at the muzzle offset and at its mirror image across X,
                // the second with the flag set to true.
                EnemyItem.Spawn(EnemyItem.Types.Electrode, Position + ELECTRO_BULLET_OFFSET, false);
                EnemyItem.Spawn(EnemyItem.Types.Electrode, Position + ParisMath.InvertX(ELECTRO_BULLET_OFFSET), true);

                Animator.CurrentAnimation = 6;
		        if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound((int)SndID.ShockExplode);
            }
        }
    }
}
