/*
 * Turns an Enemy into a practice target that takes hits but never stays hurt: each damage call
 * refills its health, and its idle state keeps returning to animation 0.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Types;
using Paris.Damage;
using Paris.Engine.GameObject;
using Paris.Engine.System;
using Paris.Game.Data;
using Paris.System.FSM;

namespace Paris.Game.Actor.Objects
{
    public class TargetPractice : Enemy
    {
        #region Properties
        protected override bool GoDirectlyToDeath { get { return false; } }
        #endregion Properties
        public override void Reset()
        {
            base.Reset();
            // Starts idle with no zone damage, no raw body damage and no analyser HP display.
            StopZoneDamage();
            BodyRawDamage = 0.0f;
            mDisplayHPWithAnalyser = false;
            m_fsm.ChangeState((byte)States.Idle);
        }

        public override bool DoDamage(GameObject2d i_hurtFrom, DamageInfo i_dmg)
        {
            bool destroyed = base.DoDamage(i_hurtFrom, i_dmg);

            // HP is refilled after the base class applies the hit, so damage never accumulates;
            // the base result is still returned.
            HP = MaxHP;
            m_fFreezeMaxHealthRatio = 1;
            FreezeMaxHealth = 200;

            return destroyed;
        }    

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);

            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    base.Animator.CurrentAnimation = 0;
                    StopZoneDamage();
                    break;
                case FSM.StateStep.Tick:
                    // Any other animation returns to animation 0 once it finishes.
                    if (base.Animator.CurrentAnimation != 0 && base.Animator.Finished)
                        base.Animator.CurrentAnimation = 0;

                    break;
              

                case FSM.StateStep.Render:
                    break;
            }
        }
    }
}
