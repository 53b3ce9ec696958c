/*
 * Controls a floating enemy that chases a target and may fire rings of bullets. Idle waits, for a
 * delay after dealing damage, until a target is found, then Fly steers toward the center of the
 * target's vulnerability box at a fixed speed. When CanShoot is set, time spent flying toward a
 * visible target builds up until Shoot fires eight bullets in a circle, pauses briefly and returns
 * to Fly. Turn flips the facing when UseTurnAnimation is set and the ghost is facing away from the
 * target. The body has no gravity and collides with nothing, so movement comes only from the
 * speeds set here.
 */
using System;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Messaging;
using Paris.Game.Data;
using Paris.Engine.Physic;
using Paris.Damage;
using Paris.Engine.Scene;
using Paris.Engine.Audio;
using Paris.System.FSM;

namespace Paris.Game.Actor
{
    public class Ghost : Enemy
    {
        protected enum GhostStates
        {
            Fly = (byte)EnemyStates.Custom,
            Turn,
            Shoot,
            Count,
            Custom = Count
        }

        /// <summary>
        /// Seconds spent in Idle after dealing damage while flying, before the ghost looks for a
        /// target again.
        /// </summary>
        const float HURT_DELAY = 1.5f;
        /// <summary>
        /// Flight speed, 80 units per second.
        /// </summary>
        const float FLY_SPEED = 10 * 8f;
        const float HURT_IMPULSE_SPEED = 300;
        /// <summary>
        /// Seconds of flying toward a visible target before a volley.
        /// </summary>
        const float SHOOT_DELAY = 2f;
        /// <summary>
        /// Distance from Position at which each volley bullet spawns.
        /// </summary>
        const float SHOOT_OFFSET = 24f;
        /// <summary>
        /// Seconds Shoot waits after firing before returning to Fly.
        /// </summary>
        const float SHOOT_PAUSE = 0.25f;
        readonly static Vector3 TARGET_OFFSET = new Vector3(0, -4 * 8, 0);

        float mWaitTimer;
        float mShootTimer;
        float mShootPause;

        bool mCanShoot = false;

        public Ghost()
            : base()
        {
            // Square view zone 480 by 480, centered on the ghost by the -240 offsets.
            m_viewDistance.Width = 30 * 16;
            m_viewDistance.Height = 30 * 16;
            m_viewDistance.X = -240;
            m_viewDistance.Y = -240;

            UseTurnAnimation = false;
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class),
            global::System.ComponentModel.Category("Class"),
            global::System.ComponentModel.DisplayName("UseTurnAnimation"),
            global::System.ComponentModel.Description("Tell if the actor support left/right orientation.")]
        public bool UseTurnAnimation { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class),
            global::System.ComponentModel.Category("Class"),
            global::System.ComponentModel.Description("Whether the enemy can shoot projectiles.")]
        public bool CanShoot
        {
            get { return mCanShoot; }
            set { mCanShoot = value; }
        }

        protected override bool FallOnDeath
        {
            get { return false; }
        }

        protected override float SpreadForDebrisFX
        {
            get { return 2 * MathHelper.Pi;  }
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new Paris.System.FSM.FSM.State(StateFly));
            m_fsm.AddState(new Paris.System.FSM.FSM.State(StateTurn));
            m_fsm.AddState(new Paris.System.FSM.FSM.State(StateShoot));
        }

        public override void Init()
        {
            base.Init();
            UpdateViewZone(ViewDistance);

            //Make sure the pool exists.
            if (mCanShoot)
                GameObjectPoolManager.Singleton.AddPool("Bullets\\EnemyBullet", 8);
        }

        public override void Reset()
        {
            base.Reset();

            BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
            BodyComponent.Displacement.Speed = Vector3.Zero;
            // No collision mask, so the ghost passes through everything; with zero speeds it stays
            // still until Fly moves it.
            BodyComponent.CollideWith = CollisionMask.NONE;

            mWaitTimer = 0;
            mShootTimer = 0;
            mShootPause = 0;

            m_fsm.SetState((byte)States.Idle);
        }

        public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            if (i_messageType == (int)MessageType.DidDamage)
            {
                // Only a hit dealt while flying forces the pause; the message is then passed on to
                // the base class in every case.
                if (m_fsm.IsInState((byte)GhostStates.Fly))
                {
                    mWaitTimer = HURT_DELAY;
                    m_fsm.ChangeState((byte)States.Idle);
                }
            }

            base.ProcessMessage(i_sender, i_messageType, i_param);
        }

        private bool IsInPhysicalTiles()
        {
            Rectangle rect = BodyComponent.CollisionRect;
            // Tests for FALLTHRU tiles under the collision rect after it is moved to the ghost's
            // world position.
            return Scene2d.Active.Playfield.CollisionLayer.HasCollidableTileOfType(PlayfieldMask.FALLTHRU, ParisMath.OffsetExt(rect, Position));
        }

        public override void StateIdle(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimationData.GhostAnimList.Fly;
                    BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    break;
                case Paris.System.FSM.FSM.StateStep.Tick:
                    if (mWaitTimer > 0)
                    {
                        // The return skips target search until the post-hit delay runs out; for
                        // example, 1.5 seconds at 60 ticks per second is about 90 ticks.
                        mWaitTimer -= i_fDeltaTime;
                        return;
                    }

                    // Whether the ghost overlaps FALLTHRU tiles becomes the argument given to
                    // UpdateTarget.
                    if (UpdateTarget(IsInPhysicalTiles()))
                        m_fsm.ChangeState((byte)GhostStates.Fly);
                    break;
                case Paris.System.FSM.FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateDead(stateStep, deltaTime);
            if(stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)AnimationData.GhostAnimList.Die;
            }
        }

        public void StateFly(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimationData.GhostAnimList.Fly;
                    break;

                case Paris.System.FSM.FSM.StateStep.Tick:
                    if (IsTargetInViewZone())
                    {
                        //update displacement
                        Vector3 dir = ParisMath.ToVector3(GetTargetPlayer().GetVulnerabilityBox().Center) - Position;
                        // A zero-length direction would make Normalize produce invalid values, so
                        // steering is skipped when the ghost sits on the target's center.
                        if (dir.Length() > 0)
                        {
                            // ^ binds tighter than &&, so a turn starts only when the feature is
                            // on and the ghost faces away from the target, meaning target on the
                            // right while flipped or on the left while not flipped.
                            if (UseTurnAnimation && IsTargetOnRight() ^ Animator.HorizontalFlipped)
                            {
                                //Switch the direction and restart
                                m_fsm.ChangeState((byte)GhostStates.Turn);
                                break;
                            }

                            dir.Normalize();
                            // Speed and MaxSpeed are both set, so the ghost moves at full speed at
                            // once; for a target 30 right and 40 down, dir is (0.6, 0.8) and speed
                            // is (48, 64).
                            BodyComponent.Displacement.MaxSpeed = dir * FLY_SPEED;
                            BodyComponent.Displacement.Speed = dir * FLY_SPEED;
                        }

                        if (mCanShoot)
                        {
                            // Builds up only while the target is in the view zone, and is cleared
                            // in Shoot's constructor.
                            mShootTimer += i_fDeltaTime;

                            if (mShootTimer > SHOOT_DELAY)
                                //Shoot at the player.
                                m_fsm.ChangeState((byte)GhostStates.Shoot);
                        }
                    }
                    else
                    {
                        //try to update the player
                        if (!UpdateTarget(false))
                        {
                            // Only when no target can be found does the ghost go back to Idle,
                            // without the post-hit delay.
                            m_fsm.ChangeState((byte)States.Idle);
                        }
                    }
                    break;
                case Paris.System.FSM.FSM.StateStep.Destructor:
                    // Clearing the target on every exit means that after Shoot or Turn, Fly has to
                    // pick a target again.
                    TargetPlayerID = Paris.Engine.System.PlayerManager.INVALID_ID;
                    break;
            }
        }

        public void StateShoot(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    mShootTimer = 0;

                    //Stop the body.
                    BodyComponent.Displacement.MaxSpeed = Vector3.Zero;

                    float angle = 0;
                    // Angles 0, 45, … 315 degrees give eight evenly spread directions; each bullet
                    // starts SHOOT_OFFSET out along its direction and moves at 180 along it.
                    for (int i = 0; i < 8; ++i)
                    {
                        Vector2 dir = ParisMath.Vector2FromAngle(MathHelper.ToRadians(angle));
                        angle += 45;
                        Vector3 vecOffset = new Vector3(dir.X, dir.Y, 0) * SHOOT_OFFSET;
                        Vector3 vecDir = new Vector3(dir.X, dir.Y, 0) * 180;
                        base.Shoot(vecOffset, vecDir, ProjectileSettingType.Ghost);
                    }

                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.BossChargeBegin);

                    break;

                case FSM.StateStep.Tick:
                    mShootPause += i_fDeltaTime;

                    // mShootPause is cleared in the destructor, so each volley waits a full
                    // SHOOT_PAUSE.
                    if (mShootPause > SHOOT_PAUSE)
                        m_fsm.ChangeState((byte)GhostStates.Fly);
                    break;

                case FSM.StateStep.Destructor:
                    mShootPause = 0;
                    break;
            }
        }

        public void StateTurn(Paris.System.FSM.FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    Animator.CurrentAnimation = (int)AnimationData.GhostAnimList.Fly;
                    break;
                case FSM.StateStep.Tick:
                    // Reuses the Fly animation and flips the facing only once it has finished,
                    // then resumes flying.
                    if (Animator.Finished)
                    {
                        Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                        m_fsm.ChangeState((byte)GhostStates.Fly);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }
    }
}
