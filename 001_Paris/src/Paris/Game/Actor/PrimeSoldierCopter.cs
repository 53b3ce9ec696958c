/*
 * A flying enemy that hovers inside a boss-shield zone, holding a target height and moving
 * sideways between target X positions while a PrimeSoldier may ride it. Reset looks for the active
 * BossShield that contains the spawn point, snaps the copter to an inner edge of that zone and
 * sets a hover target just above it. From then on, each Tick steers vertical speed toward
 * mTargetPos.Y. FlyTo, AttachSoldier and Detach are the outside controls: each flags network sync
 * on the host, and the two attach calls go through Stabilize, which waits for height and vertical
 * speed to settle before choosing Fly or Idle. While a soldier is attached, damage is ignored, and
 * the soldier link travels in network packets.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Engine.System.Helper;
using Paris.Engine.System.Networking;
using Paris.Game.Actor.Objects;
using Paris.System.FSM;


namespace Paris.Game.Actor
{
    public class PrimeSoldierCopter : Enemy
    {
        /// <summary>
        /// The values are passed to ChangeState, so their order must match the AddState calls in
        /// AddStates: Fly, Patrol, then Stabilize.
        /// </summary>
        protected enum PrimeSoldierCopterStates
        {
            Fly = 3,
            Patrol,
            Stabilize,
            Count,
            Custom = Count,
        }

        static readonly float HOVER_SPEED = 20f;
        /// <summary>
        /// Dead band around the target height: Tick only corrects when further than this, and
        /// Stabilize treats anything within it as settled.
        /// </summary>
        static readonly float HOVER_DISTANCE = 3f;
        /// <summary>
        /// Height above the zone bottom used by Reset and Patrol.
        /// </summary>
        static readonly float DEFAULT_HOVER_OFFSET = 176f;
        static readonly float FLY_SPEED = 140f;

        protected float mTimer;
        Vector3 mTargetPos;
        BossShield mShield;
        Rectangle mZone;
        PrimeSoldier mSoldier;
        protected override bool FallOnDeath => false;
        protected override bool GoDirectlyToDeath => false;
        public override bool ShouldTick => true;
        /// <summary>
        /// Replication only happens while ForceNetworkSync is set, which FlyTo, AttachSoldier and
        /// Detach set on the host.
        /// </summary>
        public override bool ShouldUpdateNetwork { get { return ForceNetworkSync; } }
        protected override float SpreadForDebrisFX => MathHelper.TwoPi;
        internal bool IsFree => mSoldier == null && !IsDying && !IsDead;

        public PrimeSoldierCopter()
        {
            m_viewDistance = Rectangle.Empty;
        }


        public override void Init()
        {
            base.Init();
            UpdateViewZone(ViewDistance);

            // Reserves five smoke effects up front.
            GameFX.AllocateFX(GameFX.Types.Smoke, 5);
        }

        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateFly));
            m_fsm.AddState(new FSM.State(StatePatrol));
            m_fsm.AddState(new FSM.State(StateStabilize));
        }

        public override void Reset()
        {
            base.Reset();

            mZone = Rectangle.Empty.OffsetExt(Position);
            mTargetPos = Position;

            if (!ContextManager.Singleton.EditorMode)
            {
                // Picks the first active shield whose zone holds the spawn position; in editor
                // mode the zone stays at Position.
                mShield = Scene2d.Active.GetGameObjectsOfType<BossShield>().FirstOrDefault(go => go.Active && go.Zone.Contains(Position));
                if (mShield != null)
                {
                    mZone = mShield.Zone;
                    var right = Position.X > mZone.Center.X;
                    // Example: with zone Left 100, Right 500 and Bottom 400, a spawn at X 350 is
                    // right of the center (300), so the copter is placed at (464, 224).
                    Position2D = new Vector2(right ? mZone.Right - 36 : mZone.Left + 36, mZone.Bottom - DEFAULT_HOVER_OFFSET);
                    // The target sits 4 units up, just outside the 3-unit dead band, so the first
                    // Tick already starts a correction.
                    mTargetPos = Position - (HOVER_DISTANCE + 1) * Vector3.UnitY;

                    // Starts rising with a max vertical speed of -20 and an acceleration of 80.
                    SetFlySpeed(-HOVER_SPEED, 0f, HOVER_SPEED * 4);
                }
            }

            mDisplayHPWithAnalyser = false;
            mSoldier = null;
            mTimer = 0;

            m_fsm.SetState((byte)States.Idle);
        }

        /// <summary>
        /// Changes only the Y parts, keeping X and zeroing Z. A null accel falls back to 60, and a
        /// null current leaves the speed as it is.
        /// </summary>
        private void SetFlySpeed(float max, float? current, float? accel)
        {
            BodyComponent.Displacement.MaxSpeed = new Vector3(BodyComponent.Displacement.MaxSpeed.X, max, 0);
            BodyComponent.Displacement.Acceleration = new Vector3(BodyComponent.Displacement.Acceleration.X, accel ?? (HOVER_SPEED * 3), 0);
            if (current != null)
                BodyComponent.Displacement.Speed = new Vector3(BodyComponent.Displacement.Speed.X, (float)current, 0);
        }

        public override void Tick(float deltaTime)
        {
            if (!IsDying)
            {
                // Example: Y 110 with target 100 gives rel 10 and sign -1, so the max speed
                // becomes -20 with accel 20. Inside the band nothing is reset, so the last
                // settings stay in effect.
                var rel = Position.Y - mTargetPos.Y;
                if (Math.Abs(rel) > HOVER_DISTANCE)
                {
                    var sign = Math.Sign(-rel);
                    var vel = HOVER_SPEED * sign;
                    var accel = HOVER_SPEED * Math.Abs(sign);
                    SetFlySpeed(vel, null, accel);
                }
            }
            base.Tick(deltaTime);
        }

        public override bool DoDamage(GameObject2d i_hurtFrom, DamageInfo i_dmg)
        {
            // The copter cannot be hurt while it carries a soldier.
            if (mSoldier != null)
                return false;
            return base.DoDamage(i_hurtFrom, i_dmg);
        }

        internal void AttachSoldier(PrimeSoldier soldier)
        {
            ForceNetworkSync = NetworkManagerBase.Singleton.IsHost;
            mSoldier = soldier;
            m_fsm.ChangeState((int)PrimeSoldierCopterStates.Stabilize);
        }

        internal void Detach()
        {
            ForceNetworkSync = NetworkManagerBase.Singleton.IsHost;
            mSoldier = null;
            m_fsm.ChangeState((int)PrimeSoldierCopterStates.Stabilize);
        }

        internal void FlyTo(float X, float? Y)
        {
            ForceNetworkSync = NetworkManagerBase.Singleton.IsHost;
            // A null Y keeps the current height, and the target is always clamped into mZone.
            // During Stabilize the state is left alone, and Stabilize later switches to Fly if X
            // is still more than 3 away.
            mTargetPos = new Vector3(X, Y != null ? (float)Y : Position.Y, 0).Clamp(mZone);
            if (!m_fsm.IsInState((int)PrimeSoldierCopterStates.Stabilize))
                m_fsm.ChangeState((int)PrimeSoldierCopterStates.Fly);
        }

        public override CollisionMask GetVulnerabilityType()
        {
            return CollisionMask.NONE;
        }

        public void Explode()
        {
            // Guards against running the Dead constructor twice, which would spawn a second
            // explosion.
            if (!m_fsm.IsInState((byte)States.Dead))
                m_fsm.ChangeState((byte)States.Dead);
        }

        public override void WritePacket(BinaryWriter writer)
        {
            base.WritePacket(writer);
            // The write order must mirror ReadPacket: base data first, then the soldier link.
            Helpers.WriteObjectLink(writer, mSoldier);
        }

        public override bool ReadPacket(BinaryReader reader)
        {
            var result = base.ReadPacket(reader);
            mSoldier = Helpers.ReadObjectLink(reader) as PrimeSoldier;
            return result;
        }

        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateIdle(stateStep, deltaTime);

            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = 0;
                    SetWalkSpeed(0, 0, 0);
                    mTimer = 0;
                    // Turns to face the zone center.
                    Animator.HorizontalFlipped = Position.X > mZone.Center.X;
                    break;
                case FSM.StateStep.Destructor:
                    break;
                case FSM.StateStep.Tick:
                    break;
            }
        }

        public void StateFly(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.HorizontalFlipped = Position.X > mTargetPos.X;
                    SetWalkSpeed(FLY_SPEED * 2, FLY_SPEED, 0);
                    break;
                case FSM.StateStep.Destructor:
                    break;
                case FSM.StateStep.Tick:
                    // The distance is measured along the facing direction and goes negative once
                    // the target is passed. Example: facing right with target 310, X 300 gives 10
                    // and X 312 gives -2, which snaps X to 310 and switches to Idle.
                    var dist = (IsFacingRight ? (mTargetPos.X - Position.X) : (Position.X - mTargetPos.X));
                    if (dist < 0)
                    {
                        Position2D = new Vector2(mTargetPos.X, Position.Y);
                        m_fsm.ChangeState((byte)States.Idle);
                    }
                    break;
            }
        }

        public void StateStabilize(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    SetWalkSpeed(FLY_SPEED, 0, (float)BodyComponent.Displacement.Speed.X);
                    break;
                case FSM.StateStep.Destructor:
                    break;
                case FSM.StateStep.Tick:
                    var rel = mTargetPos.Y - Position.Y;
                    // Settled means within 3 units of the target height and moving vertically at
                    // no more than 20.
                    if (Math.Abs(rel) <= HOVER_DISTANCE && Math.Abs(BodyComponent.Displacement.Speed.Y) <= HOVER_SPEED)
                    {
                        if (Math.Abs(mTargetPos.X - Position.X) > HOVER_DISTANCE)
                            m_fsm.ChangeState((int)PrimeSoldierCopterStates.Fly);
                        else
                            m_fsm.ChangeState((byte)States.Idle);
                    }
                    break;
            }
        }

        public void StatePatrol(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                // Heads for the zone edge the copter is facing, at the default hover height, then
                // reuses Fly for the movement and arrival.
                mTargetPos.X = IsFacingRight ? mZone.Right : mZone.Left;
                mTargetPos.Y = mZone.Bottom - DEFAULT_HOVER_OFFSET;
            }

            StateFly(stateStep, deltaTime);
        }

        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateDead(stateStep, deltaTime);

            if (stateStep == FSM.StateStep.Constructor)
            {
                // No fall on death, so the copter just explodes and is hidden.
                GameFX.Spawn(GameFX.Types.Explosion, Position);
                Animator.Visible = false;
            }
        }
    }
}
