/*
 * Runs a gunman that stays in Idle until it has built up more than SHOOT_DELAY seconds with a
 * target, then alternates between shooting and taking cover. Shoot fires SHOOT_COUNT projectiles,
 * one each time the cycle animation reaches SHOOT_FRAME_ID, then hands over to Crouch. Crouch's
 * cover cycle lasts CROUCH_TIMER seconds before Shoot starts again. The gun-draw animation plays
 * only on the first Shoot after a reset, which mGunInHolster tracks.
 */
using Microsoft.Xna.Framework;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Scene;
using Paris.System.FSM;
using Paris.Game.Data;

namespace Paris.Game.Actor
{
    class HostileCook : Enemy
    {
        /// <summary>
        /// This nested enum hides the inherited States inside the class, so States.Shoot and
        /// States.Crouch here mean these values, placed after Enemy.States.Custom.
        /// </summary>
        private enum States
        {
            Shoot = Enemy.States.Custom,
            Crouch,
        }

        /// <summary>
        /// True until the first ShootBegin animation finishes; Reset sets it back so the draw plays
        /// again.
        /// </summary>
        bool mGunInHolster = true;
        /// <summary>
        /// Shots left in the current burst; refilled to SHOOT_COUNT on each entry into Shoot.
        /// </summary>
        int mShootCount = 0;

        static readonly float SHOOT_DELAY = 2f;
        static readonly int SHOOT_FRAME_ID = 1;
        /// <summary>
        /// Spawn offset passed to Shoot, which also gets a velocity of 150 along X.
        /// </summary>
        static readonly Vector3 SHOOT_OFFSET = new Vector3(61f, -34f, 0f);
        static readonly int SHOOT_COUNT = 3;
        static readonly float CROUCH_TIMER = 2f;

        /// <summary>
        /// Shared by Idle, for time with a target, and Crouch, for time in the cover cycle; each
        /// state clears it on entry.
        /// </summary>
        float mTimer;


        public override bool FlashOnDeath
        {
            get { return true; }
        }


        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateShoot));
            m_fsm.AddState(new FSM.State(StateCrouch));
        }


        public override void Reset()
        {
            base.Reset();

            mGunInHolster = true;
        }


        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            // Base idle handling runs first, then the animation and timer below.
            base.StateIdle(stateStep, deltaTime);

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)CookhostileAnimList.CookIdle;
                    mTimer = 0f;
                    break;
                case FSM.StateStep.Tick:
                    // The timer advances only on ticks that find a target and is not cleared when
                    // the target is lost, so more than 2 seconds of targeting in total triggers
                    // the first burst.
                    if (UpdateTarget(true))
                    {
                        mTimer += deltaTime;

                        if (mTimer > SHOOT_DELAY)
                            m_fsm.ChangeState((byte)States.Shoot);
                    }
                    break;
                case FSM.StateStep.Destructor:
                default:
                    break;
            }
        }

        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateDead(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)CookhostileAnimList.CookDie;

                // The death sound plays only when the cook is on screen.
                if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound((int)SndID.PatrolDeath);
            }
        }


        public void StateShoot(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    if (mGunInHolster)
                        Animator.CurrentAnimation = (int)CookhostileAnimList.CookShootBegin;
                    else
                        Animator.CurrentAnimation = (int)CookhostileAnimList.CookShootCycle;

                    mShootCount = SHOOT_COUNT;
                    break;

                case FSM.StateStep.Tick:
                    {
                        switch ((CookhostileAnimList)Animator.CurrentAnimation)
                        {
                            case CookhostileAnimList.CookShootBegin:
                                if (Animator.Finished)
                                {
                                    mGunInHolster = false;
                                    ++Animator.CurrentAnimation;
                                }
                                break;
                            case CookhostileAnimList.CookShootCycle:
                                {
                                    // HasJustChangedFrame makes each pass through the firing frame
                                    // shoot exactly once; the count goes 3, 2, 1, 0 over three
                                    // passes.
                                    if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == SHOOT_FRAME_ID)
                                    {
                                        --mShootCount;

                                        if (IsVisibleOnScreen)
                                            AudioManager.Singleton.PlaySound((int)SndID.ShootPistol);

                                        Shoot(SHOOT_OFFSET, Vector3.UnitX * 150f, ProjectileSettingType.Patrol, null);
                                    }
                                    else if (Animator.Finished && mShootCount == 0)
                                    {
                                        // Shoot hands over to Crouch only when the cycle has
                                        // finished with no shots left; a finish while shots remain
                                        // does not end the burst.
                                        m_fsm.ChangeState((byte)States.Crouch);
                                    }
                                }
                                break;
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                default:
                    break;
            }
        }


        public void StateCrouch(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (int)CookhostileAnimList.CookCoverBegin;
                        mTimer = 0f;
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        // ++CurrentAnimation steps CoverBegin to CoverCycle and CoverCycle to
                        // CoverEnd, so these entries have to stay next to each other in the list.
                        switch ((CookhostileAnimList)Animator.CurrentAnimation)
                        {
                            case CookhostileAnimList.CookCoverBegin: 
                                if(Animator.Finished)
                                   ++Animator.CurrentAnimation;
                                break;
                            case CookhostileAnimList.CookCoverCycle: 
                                // Counted only during the cover cycle, so total cover time is
                                // CoverBegin plus 2 seconds plus CoverEnd.
                                mTimer += deltaTime;

                                if (mTimer > CROUCH_TIMER)
                                    ++Animator.CurrentAnimation;
                                break;
                            // After cover, Shoot starts again with the gun already out, so it goes
                            // straight to the cycle and refills the burst; the cook keeps
                            // alternating without going back to Idle.
                            case CookhostileAnimList.CookCoverEnd:
                                if (Animator.Finished)
                                   m_fsm.ChangeState((byte)States.Shoot);
                                break;
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                default:
                    break;
            }
        }
    }
}
