/*
 * Drives an enemy that repeatedly claps and then rolls across the floor under gravity. Idle waits
 * until a target is seen, or until the enemy is on screen when it has no view zone. After that it
 * loops through WaitForRoll, BellyTap and Roll and does not return to Idle. Roll plays three
 * animations in sequence and turns the enemy around at the end. While rolling, DoDamage takes no
 * damage: most hits are deflected and caustic ones are zeroed.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Messaging;
using Paris.Game.Data;
using Paris.Engine.Audio;
using Paris.Engine.Physic;
using Paris.Damage;
using Paris.System.FSM;

namespace Paris.Game.Actor
{
    public class Fatso : Enemy
    {
        /// <summary>
        /// Pause in seconds in WaitForRoll before the belly clap.
        /// </summary>
        private const float DELAY_ROLL = 0.5f;
        /// <summary>
        /// Roll walk speed, 240 units per second.
        /// </summary>
        private const float ROLL_SPEED = 30 * 8f;
        /// <summary>
        /// Seconds spent in the Rollloop animation before stopping; the count starts only when the
        /// loop begins, not during Rollstart.
        /// </summary>
        private const float ROLL_DURATION = 0.75f;
        /// <summary>
        /// Upward speed at roll start (negative Y is up), giving a small hop.
        /// </summary>
        private const float HOP_IMPULSE = -170;

        protected enum FatsoStates
        {
            Roll = (byte)EnemyStates.Custom,
            BellyTap,
            WaitForRoll,
            Count,
            Custom = Count
        }

        public override void Reset()
        {
            base.Reset();

            // Gravity limits are restored on every Reset, so the roll hop falls back down.
            BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
            BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new Paris.System.FSM.FSM.State(StateRoll));
            m_fsm.AddState(new Paris.System.FSM.FSM.State(StateBellyTap));
            m_fsm.AddState(new Paris.System.FSM.FSM.State(StateWaitForRoll));
        }

        public override bool DoDamage(GameObject2d hurtFrom, Paris.Damage.DamageInfo i_dmg)
        {
            // Rolling makes the enemy immune: the method returns false whatever the damage type.
            if (m_fsm.CurrentState == (byte)FatsoStates.Roll)
            {
                //Rolling!
                MKDamageInfo dmg = i_dmg as MKDamageInfo;

                //We then look if it's caustic, and if not we deflect.
                if (dmg != null)
                {
                    // Non-caustic hits are deflected.
                    if (dmg.ElmType != ElementalType.Caustic)
                    {
                        DeflectDamage(hurtFrom, dmg);
                    }
                    else
                    {
                        // A caustic hit is not deflected but has its damage zeroed; damage that is
                        // not MKDamageInfo is ignored.
                        i_dmg.Damage = 0;
                    }
                }

                return false;
            }
            else
                return base.DoDamage(hurtFrom, i_dmg);
        }

        public override void StateIdle(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimationData.FatsoAnimList.Idle;
                    SetWalkSpeed(0, 0, 0);
                    break;
                case Paris.System.FSM.FSM.StateStep.Tick:
                    bool playerInSight = UpdateTarget(false);
                    // && binds tighter than ||, so this reads (no view zone and on screen) or
                    // target seen; for example, a zero-width zone makes the enemy start as soon as
                    // it appears on screen.
                    if (ViewZone.Width == 0 && IsVisibleOnScreen || playerInSight)
                    {
                        // Without a seen target the facing is kept as it was.
                        if (playerInSight)
                            Animator.HorizontalFlipped = !IsTargetOnRight();

                        m_fsm.ChangeState((byte)FatsoStates.WaitForRoll);
                    }
                    break;
                case Paris.System.FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateWaitForRoll(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimationData.FatsoAnimList.Idle;
                    // m_fLocalTimer is shared with Roll, which reloads it with ROLL_DURATION in
                    // its own constructor.
                    m_fLocalTimer = DELAY_ROLL;
                    SetWalkSpeed(0, 0, 0);
                    break;
                case Paris.System.FSM.FSM.StateStep.Tick:
                    m_fLocalTimer -= deltaTime;
                    if (m_fLocalTimer <= 0f)
                        m_fsm.ChangeState((byte)FatsoStates.BellyTap);
                    break;
            }
        }

        public void StateBellyTap(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimationData.FatsoAnimList.Bellyclap;
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.FatsoClaps);
                    break;
                case Paris.System.FSM.FSM.StateStep.Tick:
                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)FatsoStates.Roll);
                    break;
                case Paris.System.FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateRoll(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimationData.FatsoAnimList.Rollstart;
                    SetWalkSpeed(ROLL_SPEED, ROLL_SPEED, 0);
                    // Keeps the horizontal maximum that SetWalkSpeed left and adds HOP_IMPULSE
                    // vertically.
                    BodyComponent.Displacement.Speed = new Vector3(BodyComponent.Displacement.MaxSpeed.X, HOP_IMPULSE, 0.0f);

                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.FatsoRoll_Start);

                    m_fLocalTimer = ROLL_DURATION;

                    break;
                case Paris.System.FSM.FSM.StateStep.Tick:
                    //animation switch
                    switch ((AnimationData.FatsoAnimList)Animator.CurrentAnimation)
                    {
                        case AnimationData.FatsoAnimList.Rollstart:
                            // Plays the loop sound on every tick that shows frame 4, and only
                            // while the enemy is visible.
                            if (IsVisibleOnScreen && Animator.CurrentFrameID == 4)
                                AudioManager.Singleton.PlaySound((int)SndID.FatsoRoll_Loop);
                            if (Animator.Finished)
                            {
                                Animator.CurrentAnimation = (int)AnimationData.FatsoAnimList.Rollloop;
                            }
                            break;
                        case AnimationData.FatsoAnimList.Rollloop:
                            {
                                // Counts down only during the loop, so the total roll lasts longer
                                // than 0.75 seconds by the length of Rollstart and Rolllend.
                                m_fLocalTimer -= i_fDeltaTime;
                                if (IsVisibleOnScreen)
                                    AudioManager.Singleton.PlaySound((int)SndID.FatsoRoll_Loop);
                                // Ends early on hitting a wall; for example, a wall after 0.3
                                // seconds stops the roll at once.
                                if (m_fLocalTimer <= 0f || BodyComponent.HasCollidedWithPlayfieldOnX)
                                {
                                    SetWalkSpeed(0, 0, 0);
                                    Animator.CurrentAnimation = (int)AnimationData.FatsoAnimList.Rolllend;
                                    if (IsVisibleOnScreen)
                                        AudioManager.Singleton.PlaySound((int)SndID.FatsoRoll_End);
                                }
                            }
                            break;
                        case AnimationData.FatsoAnimList.Rolllend:
                            if (Animator.Finished)
                            {
                                // Turns around after each roll, so the next roll goes the other
                                // way.
                                Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                                m_fsm.ChangeState((byte)FatsoStates.WaitForRoll);
                            }
                            break;
                    }
                    break;
                case Paris.System.FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateDead(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateDead(i_stateStep, i_fDeltaTime);

            if (i_stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)AnimationData.FatsoAnimList.Death;
            }
        }
    }
}
