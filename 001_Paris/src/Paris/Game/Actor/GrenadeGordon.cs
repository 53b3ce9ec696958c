/*
 * Grenade-throwing enemy. It waits two seconds in idle, facing its target if LookAt is set, then
 * plays a throwing animation that lobs incendiary grenades at the target before going back to
 * idle. The idle and shoot states share mTimer and mGrenadeCount. Each grenade's speed comes from
 * the horizontal distance to the target and is mirrored to the enemy's facing.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.System;
using Paris.Engine.Context;
using Paris.Game.Actor.Projectiles;
using Paris.Engine.Physic;
using Microsoft.Xna.Framework;
using Paris.Damage;
using Paris.Game.Data;
using Paris.Engine.Scene;
using Paris.System.FSM;
using Paris.Engine.Audio;

namespace Paris.Game.Actor
{
    internal class GrenadeGordon : Enemy
    {
        /// <summary>
        /// Shoot continues from EnemyStates.Custom; Custom here is the literal 5 rather than Count.
        /// </summary>
        protected enum GrenadeGordonStates : int
        {
            Shoot = (int)EnemyStates.Custom,

            Count,
            Custom = 5,
        };

        private const float SHOOT_DELAY = 2f;
        private const int SHOOT_FRAME = 5;
        private const int GRENADE_COUNT = 3;

        private	float		mTimer;
        private readonly Vector3 SHOOT_OFFSET = new Vector3(25.0f, -30.0f, 0.0f);
        /// <summary>
        /// Fixed vertical launch speed; StateShoot works out the horizontal part for each throw.
        /// </summary>
        private readonly float GRENADE_VSPEED = -480f;
        /// <summary>
        /// Grenades aim this many units short of the target on X, but never slower than
        /// GRENADE_MIN_HSPEED.
        /// </summary>
        private readonly float GRENADE_AIM_XOFFSET = 64;
        private readonly float GRENADE_MIN_HSPEED = 60;

        /// <summary>
        /// Editable per placed instance. When false, the enemy keeps its placed facing in idle and
        /// when shooting.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance), Category("Instance"), Description("Whether this enemy should look at the nearest player.")]
        public bool LookAt { get; set; }

        private int mGrenadeCount = 0;

        public GrenadeGordon()
        { 
            LookAt = true;

            m_viewDistance.Width = 480;
            m_viewDistance.Height = 272;
            m_viewDistance.X = -m_viewDistance.Width / 2;
            m_viewDistance.Y = -m_viewDistance.Height / 2;
        }

        public override void Init()
        {
            base.Init();

            UpdateViewZone(ViewDistance);

            // Pool of three grenades, one per throw of a full attack.
            GameObjectPoolManager.Singleton.AddPool("Objects\\Grenade", 3);
        }
        
        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateShoot));
        }
        
        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    mTimer					= 0f;
                    Animator.CurrentAnimation = 0;
                    break;

                case FSM.StateStep.Tick:
                    // The timer also runs without a target, so after two seconds the first tick
                    // with a target goes straight to Shoot.
                    mTimer += deltaTime;

                    if (UpdateTarget(true))
                    {
                        // Shooting takes priority over facing the target; the break leaves the
                        // Tick case right after the state change.
                        if (mTimer >= SHOOT_DELAY)
                        {
                            m_fsm.ChangeState((byte)GrenadeGordonStates.Shoot);
                            break;
                        }
                        else if (LookAt)
                            Animator.HorizontalFlipped = !IsTargetOnRight();
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateShoot(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // The count is reset for each attack. Facing is set here once and is not
                    // updated while throwing.
                    mGrenadeCount = 0;
                    Animator.CurrentAnimation = 1;

                    if (LookAt)
                        Animator.HorizontalFlipped = !IsTargetOnRight();
                    break;

                case FSM.StateStep.Tick:
                    // HasJustChangedFrame makes each pass through frame 5 throw once, however many
                    // ticks the frame lasts.
                    if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == SHOOT_FRAME)
                    {
                        MKDamageInfo di = new MKDamageInfo(this, RawDamage, ElementalDamage, ElementalType.Incendiary); // these are grenades
                        Vector3 speed = new Vector3(0f, GRENADE_VSPEED, 0f);
                        // Horizontal speed is the distance to the target minus 64, with a floor of
                        // 60. A target 200 away gives 136; one 100 away gives 36, which is raised
                        // to 60. This relies on GetTargetPlayer returning the target found in
                        // Idle.
                        speed.X = Math.Max(Math.Abs(Position.X - GetTargetPlayer().Position.X) - GRENADE_AIM_XOFFSET, GRENADE_MIN_HSPEED);
                        // Offset and speed are both mirrored for the current facing, so the same
                        // constants work in either direction.
                        Grenade.Throw( this, Position + ParisMath.InvertFacing(SHOOT_OFFSET, IsFacingRight), ParisMath.InvertFacing(speed, IsFacingRight), GrenadeTypes.Enemy, di);
                        mGrenadeCount++;
                    }

                    // The throw sound plays on frame 4, one frame before the grenade leaves, and
                    // only when the enemy is on screen.
                    if (IsVisibleOnScreen && Animator.CurrentFrameID == 4 && Animator.HasJustChangedFrame)
                        AudioManager.Singleton.PlaySound((int)SndID.GrenadeThrow);
                    // The state ends only when the animation reports finished and at least three
                    // throws have happened, so frame 5 has to be reached three times.
                    if (Animator.Finished && mGrenadeCount >= GRENADE_COUNT)
                    {
                        m_fsm.ChangeState((byte)States.Idle);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateDead(stateStep, deltaTime);

            // Death animation 2 is set after the base death handling.
            if (stateStep == FSM.StateStep.Constructor)
                Animator.CurrentAnimation = 2;

        }
    }
}
