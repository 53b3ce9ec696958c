/*
 * Drives a stationary enemy that throws one boomerang at a time and then waits to catch it. Idle
 * waits for a target, and once its timer reaches SHOOT_DELAY it enters Shoot. Shoot spawns the
 * boomerang on a set frame, switches stance between standing and crouched, and moves to Catch.
 * Catch returns to Idle either after the catch animation ends or once the boomerang is gone. The
 * stance flag picks the animation index, the release frame and the launch offset, so every throw
 * uses the stance opposite to the one before.
 */
using Microsoft.Xna.Framework;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Messaging;
using Paris.Engine.Scene;
using Paris.Game.Data;
using NLog;
using Paris.Engine.Physic;
using Paris.System.FSM;

namespace Paris.Game.Actor
{
    class BoomerangBilly : Enemy
    {
        /// <summary>
        /// Seconds the Idle timer must reach before a seen target triggers Shoot; the timer also
        /// runs while no target is seen, so a target that appears late is shot at on the first tick
        /// it is seen.
        /// </summary>
        const float SHOOT_DELAY = 0.25f;

        /// <summary>
        /// Frame of the shoot animation that releases the boomerang: index 0 is used while standing
        /// and index 1 while crouched, and SHOOT_OFFSET is indexed the same way.
        /// </summary>
        readonly int[] SHOOT_FRAME = { 6, 5 };

        /// <summary>
        /// Launch point relative to Position for the unflipped facing; StateShoot negates X when
        /// flipped, so a crouched throw facing left spawns at (-33, -9).
        /// </summary>
        readonly Vector3[] SHOOT_OFFSET =
        {
            new Vector3(42, -32, 0),
            new Vector3(33, -9, 0)
        };

        /// <summary>
        /// Custom states start at EnemyStates.Custom so they never collide with the base enemy
        /// states; Custom = Count lets subclasses append after Catch.
        /// </summary>
        protected enum BoomerangStates
        {
            Shoot = (byte)EnemyStates.Custom,
            Catch,
            Count,
            Custom = Count
        }

        float mTimer;
        /// <summary>
        /// Animation indices are 1 idle, 2 shoot and 3 catch while standing, and 3 higher (4, 5, 6)
        /// while crouched; 0 is the death animation.
        /// </summary>
        bool mIsStanding = true;

        /// <summary>
        /// The boomerang in flight, or null; it blocks a second spawn and is what Catch watches.
        /// </summary>
        Projectiles.Boomerang mBoomerang;

        /// <summary>
        /// Zone in which a returning boomerang counts as caught: the vulnerability box widened by
        /// 16 on each side, set once in Reset and not refreshed afterwards.
        /// </summary>
        Rectangle mCatchBox;

        public BoomerangBilly()
        {
            LookAt = true;

            // View zone 480 wide and 112 high; X offset -240 spans it evenly left and right, and Y
            // offset -64 starts it 64 above.
            m_viewDistance.Width = 160 * 3;
            m_viewDistance.Height = 112;
            m_viewDistance.X = -240;
            m_viewDistance.Y = -64;
        }

        public override bool FlashOnDeath
        {
            get { return true; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance),
            global::System.ComponentModel.Category("Instance"), 
            global::System.ComponentModel.Description("Whether this enemy should look at the nearest player.")]
        public bool LookAt { get; set; }

        public bool IsCrouched
        {
            get { return !mIsStanding; }
        }

        public override void Init()
        {
            base.Init();
            // Pool of one boomerang, which matches the one-at-a-time rule kept by mBoomerang.
            GameObjectPoolManager.Singleton.AddPool("Bullets\\Boomerang", 1);
            int height = BodyComponent.CollisionRect.Height;
            UpdateViewZone(ViewDistance);
        }

        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new Paris.System.FSM.FSM.State(StateShoot));
            m_fsm.AddState(new Paris.System.FSM.FSM.State(StateCatch));
        }

        public override void Reset()
        {
            base.Reset();

            // Starts crouched whatever the field's initial value, so the first throw uses frame 5
            // and offset (33, -9).
            mIsStanding = false;
            mBoomerang = null;

            mCatchBox = GetVulnerabilityBox();
            mCatchBox.Inflate(16, 0);

            m_fsm.SetState((byte)States.Idle);
        }

        public override GunRange GetGunRange()
        {
            return GunRange.Medium;
        }

        public override void StateIdle(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = 1 + (mIsStanding ? 0 : 3);
                    mTimer = 0f;
                    break;
                case Paris.System.FSM.FSM.StateStep.Tick:
                    mTimer += i_fDeltaTime;

                    if (UpdateTarget(true))
                    {
                        if (mTimer >= SHOOT_DELAY)
                            m_fsm.ChangeState((byte)BoomerangStates.Shoot);
                        else if (LookAt)
                            // flip attitude to look at nearest player
                            Animator.HorizontalFlipped = !IsTargetOnRight();
                    }
                    break;
                case Paris.System.FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateCatch(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = 1 + (mIsStanding ? 0 : 3);
                    break;
                case Paris.System.FSM.FSM.StateStep.Tick:
                    // mIsStanding was already toggled at the end of Shoot, so the catch plays in
                    // the new stance.
                    int catchAnim = 3 + (mIsStanding ? 0 : 3);
                    // Once the catch animation is playing, the boomerang is deactivated and
                    // released, and Idle follows when the animation ends.
                    if (Animator.CurrentAnimation == catchAnim)
                    {
                        if (mBoomerang != null)
                        {
                            mBoomerang.Active = false;
                            mBoomerang = null;
                        }

                        if (Animator.Finished)
                            m_fsm.ChangeState((byte)States.Idle);
                    }
                    else if (mBoomerang == null || !mBoomerang.Active)
                    {
                        // A lost or expired boomerang, or a spawn that gave no Boomerang, ends the
                        // wait without a catch.
                        mBoomerang = null;
                        m_fsm.ChangeState((byte)States.Idle);
                    }
                    else if (mBoomerang.IsComingBack && mBoomerang.GetAttackBox().Intersects(mCatchBox))
                        Animator.CurrentAnimation = catchAnim;
                    break;
                case Paris.System.FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateShoot(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = 2 + (mIsStanding ? 0 : 3);

                    if (TargetPlayerID != Paris.Engine.System.PlayerManager.INVALID_ID && LookAt)
                        Animator.HorizontalFlipped = !IsTargetOnRight();
                    break;
                case Paris.System.FSM.FSM.StateStep.Tick:
                    // Fires only on the first tick of the release frame and only while no
                    // boomerang is out, so one shoot animation cannot spawn two.
                    if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == SHOOT_FRAME[mIsStanding ? 0 : 1] && mBoomerang == null)
                    {
                        Vector3 vecOffset = SHOOT_OFFSET[mIsStanding ? 0 : 1];
                        if (Animator.HorizontalFlipped)
                            vecOffset.X = -vecOffset.X;

                        Vector3 vecPos = Position + vecOffset;
                        // Horizontal speed of 150 in the facing direction, with no vertical part.
                        Vector3 vecDir = new Vector3(Animator.HorizontalFlipped ? -150 : 150, 0, 0);

                        MKDamageInfo dInfo = new MKDamageInfo(this, RawDamage, ElementalDamage, ElementalDamageType);


                        Projectiles.Projectile projectile = Projectiles.Projectile.Spawn(this, vecPos, vecDir, dInfo, ProjectileSettingType.Boomerang, false);
                        // The cast yields null if the spawned projectile is not a Boomerang; Catch
                        // then goes straight back to Idle.
                        mBoomerang = projectile as Projectiles.Boomerang;

                        if (IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)SndID.EnemyShootLarge);
                    }

                    if (Animator.Finished)
                    {

                        // Toggling here makes consecutive throws alternate between standing and
                        // crouched.
                        mIsStanding = !mIsStanding;
                        m_fsm.ChangeState((byte)BoomerangStates.Catch);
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
                Animator.CurrentAnimation = 0;

                if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound((int)SndID.PatrolDeath);
            }
        }
    }
}
