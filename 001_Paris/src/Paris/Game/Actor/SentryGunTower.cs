/*
 * Tower sentry gun that fires two bullets per shot in opposite directions, from a top and a bottom
 * muzzle; it neither flips its animations nor turns when hit from behind. Init keeps the full
 * collision box as the vulnerability and damage zone and shrinks the physical collision box to 16
 * high. CreateBody makes the body collide with the playfield. The shoot state fires three times
 * per burst before returning to idle.
 */
using System.Linq;
using Paris.Engine;
using Paris.System;
using Paris.Engine.Context;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.Graphics;
using Microsoft.Xna.Framework;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris.Engine.Audio;

namespace Paris.Game.Actor
{
    public class SentryGunTower : BaseSentryGun
    {
        private static readonly int[] SENTRY_ACTION_ANIM = new int[] { 0, 1, 2, 6 };
        private const int BULLET_FRAME = 1;

        private readonly Vector3 BULLET_OFFSET_TOP = new Vector3(31.0f, -36.0f, 0.0f);
        private readonly Vector3 BULLET_OFFSET_BOTTOM = new Vector3(-29.0f, -14.5f, 0.0f);

        /// <summary>
        /// Full collision box, saved in Init before shrinking; used as the vulnerability box and
        /// the damage zone.
        /// </summary>
        private Rectangle mCollisionZone;

        // overrides BaseSentryGun
        protected override bool UseAnimationFlipping { get { return false; } }

        // overrides BaseSentryGun
        protected override Vector3 BulletOffset { get { return BULLET_OFFSET_TOP; } }

        // overrides BaseSentryGun
        protected override int BulletFrameID { get { return BULLET_FRAME; } }

        // Can't turn when hit from behind - see FB 3341
        protected override bool TurnWhenHitFromBehind { get { return false; } }

        // overrides Actor2d
        public override void Init()
        {
            base.Init();

            // SentryGunTower special vulnerability box.
            if (!ContextManager.Singleton.EditorMode)
            {
                Rectangle collisionBox = CollisionBox;
                mCollisionZone = collisionBox;
                // Only the body's collision box is cut to 16 high; hits still use the full saved
                // box.
                collisionBox.Height = 16;
                CollisionBox = collisionBox;
            }
            // Pool of three EnemyBullets.
            GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 3);
        }

        protected override int GetAnimForAction(SentryActions action)
        {
            return SENTRY_ACTION_ANIM[(int)action];
        }

        // Overrides BaseSentryGun
        public override void CreateBody()
        {
            base.CreateBody();

            // PHYSICALS combined with itself is just PHYSICALS.
            BodyComponent.PlayfieldType = PlayfieldMask.PHYSICALS | PlayfieldMask.PHYSICALS;
            BodyComponent.CollisionType |= CollisionMask.PLAYFIELD;
        }

        // Overrides Collidable2d
        public override Rectangle GetVulnerabilityBox()
        {
            // The saved box, offset to the current position.
            return ParisMath.OffsetExt(mCollisionZone, this);
        }

        // Overrides BaseSentryGun
        protected override Rectangle GetDamageZone()
        {
            return ParisMath.OffsetExt(mCollisionZone, this);
        }

        #region States
        #region Shoot
        public override void StateShoot(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = GetAnimForAction(SentryActions.Shoot) + LeftFacingOffset;
                    // Counts shots, not bullets: each shot spawns two.
                    mBulletCount = 0;
                    break;

                case FSM.StateStep.Tick:
                    if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == BULLET_FRAME)
                    {
                        // The top muzzle gets a velocity of +150 on X and the bottom one -150, so
                        // each shot covers both sides.
                        Shoot(BulletOffset, Vector3.UnitX * 150, ProjectileSettingType.SentryGun);
                        Shoot(BULLET_OFFSET_BOTTOM, Vector3.UnitX * -150, ProjectileSettingType.SentryGun);
                        mBulletCount++;
				        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.SentryShoot);
                    }

                    // After three shots it goes back to idle, which waits before the next burst.
                    if (Animator.Finished && mBulletCount == 3)
                    {
                        m_fsm.ChangeState((byte)States.Idle);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }
        #endregion

        #region Turn

        public override void StateTurn(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                // Entry and exit reuse the base Turn; only the tick is replaced.
                case FSM.StateStep.Constructor:
                    base.StateTurn(stateStep, deltaTime);
				break;

                case FSM.StateStep.Tick:
                    if (Animator.Finished)
				        m_fsm.ChangeState((byte)States.Idle);
                    break;

                case FSM.StateStep.Destructor:
                    // Dont hide bullet origins for a frame - See FB 3341
                    base.StateTurn(stateStep, deltaTime);
                    break;
            }
        }

        #endregion

        #region Die

        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateDead(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
            {
                // The body is disabled after the base death handling.
                BodyComponent.Enabled = false;
            }
        }

        #endregion

        #endregion
    }
}
