/*
 * Sentry gun with a shield that it opens when it has a target and closes when it loses one. Idle
 * switches through StateToggleShield, whose destructor flips mShieldDown, and runs the base idle
 * and shooting logic only while the shield is open. GetAnimForAction reads the same flag to pick
 * the open variants of the idle and turn animations. DoDamage deflects or zeroes hits while
 * shooting or while the shield is closed and covers the hit, and ignores hits centred too low on
 * the body.
 */
using System.Linq;
using Paris.Engine;
using Paris.System;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.Graphics;
using Microsoft.Xna.Framework;
using Paris.Game.Actor.Projectiles;
using Paris.Damage;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris.Engine.Audio;

namespace Paris.Game.Actor
{
    public class SentryGunShield : BaseSentryGun
    {
        /// <summary>
        /// ToggleShield takes the fixed id 5 and is registered after the base states.
        /// </summary>
        private enum SentryGunShieldStates : int
        {
            ToggleShield = 5,

            Count,
            Custom = Count,
		};

        private static readonly int[] SENTRY_ACTION_ANIM = new int[] { 0, 6, 2, 7 };
        /// <summary>
        /// Hits centred less than this far above Position.Y are ignored.
        /// </summary>
        private const float LOW_BULLET_IGNORE_HEIGHT = 20.0f;
        private const int BULLET_FRAME = 1;
        private readonly Vector3 BULLET_OFFSET = new Vector3(29.0f, -27.0f, 0.0f);

        /// <summary>
        /// True while the shield is closed; it changes only in ToggleShield's destructor.
        /// </summary>
        private bool mShieldDown = true;

        public SentryGunShield()
        {
            // View zone is 240 wide, from -80 to +160 on X (240 / 3 = 80), and 272 high, centred
            // on Y.
            m_viewDistance.Width = 240;
            m_viewDistance.Height = 272;
            m_viewDistance.X = -m_viewDistance.Width / 3;
            m_viewDistance.Y = -m_viewDistance.Height / 2;
        }

        // overrides BaseSentryGun
        protected override bool UseAnimationFlipping { get { return true; } }

        // overrides BaseSentryGun
        protected override Vector3 BulletOffset { get { return BULLET_OFFSET; } }

        // overrides BaseSentryGun
        protected override int BulletFrameID { get { return BULLET_FRAME; } }

        // overrides BaseSentryGun
        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateToggleShield));
        }

        // overrides Actor2d
        public override void Reset()
        {
            // Set before base.Reset so the base reset already runs with a closed shield.
            mShieldDown = true;

            base.Reset();
        }

        protected override int GetAnimForAction(SentryActions action)
        {
            // For Idle and Turn only, the open-shield variant sits one index after the closed one.
            int baseIndex = SENTRY_ACTION_ANIM[(int)action];

            // Open shield animations
            if ( !mShieldDown && (action == SentryActions.Idle || action == SentryActions.Turn))
                baseIndex++;

            return baseIndex;
        }

        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo i_dmg)
        {
            // Repeated hit ids and hits while dying are refused before any deflection.
            if (HitAlreadyProcessed(i_dmg.DamageID) || IsDying)
                return false;

            // isAttackingFront holds the negation of IsAttackingFront(hurtFrom), and the shield
            // test below negates it again.
            bool isAttackingFront = !(IsAttackingFront(hurtFrom));

            // Centre of the overlap between the attacker's attack box and this vulnerability box,
            // used for the height test.
            Vector3 dmgPos = ParisMath.ToVector3(Rectangle.Intersect(hurtFrom.GetAttackBox(), GetVulnerabilityBox()).Center);
            Rectangle damageZone = Rectangle.Intersect(hurtFrom.GetAttackBox(), GetVulnerabilityBox());

            // Protected while shooting, or while the shield is closed and
            // IsAttackingFront(hurtFrom) is true. Only MKDamageInfo hits are handled here; other
            // damage types fall through.
            if (m_fsm.IsInState((byte)BaseSentryGunStates.Shoot) || (mShieldDown && !isAttackingFront))
            {
                MKDamageInfo damageInfo = i_dmg as MKDamageInfo;
                if (damageInfo != null)
                {
                    if (damageInfo.ElmType == ElementalType.Caustic)
                    {
                        // Do not hurt enemy see FB 4099 (Plasma trap should not damage Sentry Gun with shield)
                        damageInfo.Damage = 0f;
                    }
                    else
                    {
                        // projectiles and primary attacks are deflected
                        DeflectDamage(hurtFrom, i_dmg);
                        return false;
                    }
                }
            }

            // low bullets should not hit it's head (they are visually over it's head)
            if (Position.Y - dmgPos.Y < LOW_BULLET_IGNORE_HEIGHT)
                return false;

            // Example: with Position.Y 200, a hit centred at 190 gives 10 and is ignored above,
            // while one centred at 170 gives 30 and reaches the base.
            return base.DoDamage(hurtFrom, i_dmg);
        }

        #region States

        #region Idle
        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    base.StateIdle(stateStep, deltaTime);

                    // Coming back from a toggle, the shoot timer is set to 2 after the base
                    // constructor has run, overriding whatever it set.
                    if (m_fsm.PreviousState == (byte)SentryGunShieldStates.ToggleShield)
                    {
                        mShootTimer = 2f;
                    }
                    break;

                case FSM.StateStep.Tick:
                    // With a target and the shield closed, it opens. With a target and the shield
                    // open, the base idle runs. With no target and the shield open, it closes.
                    // With no target and the shield closed, nothing happens.
                    bool hasTarget = UpdateTarget(false);

                    if (mShieldDown && hasTarget)
                    {
                        m_fsm.ChangeState((byte)SentryGunShieldStates.ToggleShield);
                    }
                    else if (hasTarget)
                    {
                        base.StateIdle(stateStep, deltaTime);
                    }
                    else if (!mShieldDown)
                    {
                        m_fsm.ChangeState((byte)SentryGunShieldStates.ToggleShield);
                    }

                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }
        #endregion

        #region Toggle Shield
        public void StateToggleShield(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Animation 5 while closed (opening), 4 while open (closing).
                    Animator.CurrentAnimation = mShieldDown ? 5 : 4;
                    break;

                case FSM.StateStep.Tick:
                    if (Animator.Finished)
                    {
                        m_fsm.ChangeState((byte)States.Idle);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    // The flag flips on exit, so animation choices made during the toggle still
                    // see the old shield state.
                    mShieldDown = !mShieldDown;
                    break;
            }
        }
        #endregion
        #endregion
    }
}
