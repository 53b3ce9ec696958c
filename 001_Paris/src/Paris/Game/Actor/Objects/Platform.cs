/*
 * A platform, driven by a state machine, that either shuttles inside a zone or sinks or rises
 * under the weight of players standing on it. Reset picks the starting state from MovePattern. The
 * two move states bounce the body between the edges of MovingZone, taken relative to
 * InitialPosition, and pause for STOP_TIMER seconds at each end. Idle sums the weight of players
 * on the platform and enters Fall once the sum exceeds FallingWeight. Fall moves faster the more
 * excess weight there is. MovingBack returns the platform to its start once the load drops, and
 * goes back to Fall if weight returns. mGoingForward and mStopDelay are the state shared across
 * ticks and sent in network packets.
 */
using System;
using System.ComponentModel;
using System.IO;
using Paris.System.FSM;
using Paris.Engine;
using Paris.Engine.Physic;
using Paris.Engine.Graphics;
using Paris.Engine.System.Networking;
using Paris.Game.Data;
using Microsoft.Xna.Framework;


namespace Paris.Game.Actor.Objects
{
    public class Platform : Actor2d
    {
        /// <summary>
        /// Chooses the state Reset starts in: Horizontal and Vertical use the move states,
        /// NoMovement uses Idle.
        /// </summary>
        public enum MovingPatterns
        {
            NoMovement,
            Horizontal,
            Vertical,
        }

        /// <summary>
        /// NoMovement keeps Idle from ever entering Fall. Fall drives positive Y under load, and
        /// Elevate drives negative Y.
        /// </summary>
        public enum FallPatterns
        {
            NoMovement,
            Fall,
            Elevate,
        }

        /// <summary>
        /// These values are cast to byte to address states, and they follow the order in which
        /// AddStates registers the state methods; keep the two lists in step.
        /// </summary>
        public enum PlatformStates
        {
            Idle,
            MoveVertical,
            MoveHorizontal,
            Fall,
            MovingBack
        }

        /// <summary>
        /// Default for MoveSpeed, the speed magnitude. The move states choose its sign from
        /// mGoingForward.
        /// </summary>
        private const float DEFAULT_MOVE_SPEED = 60.0f;
        /// <summary>
        /// Seconds the platform stays stopped at a zone edge before it moves off in the new
        /// direction.
        /// </summary>
        private const float STOP_TIMER = 0.5f;

        /// <summary>
        /// Read relative to InitialPosition through ParisMath.OffsetExt. The move states use its
        /// edges as turning points, and Fall uses its Top or Bottom as the travel limit.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Zone in which the platform will move.")]
        public virtual Rectangle MovingZone { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Start state.")]
        public MovingPatterns MovePattern { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Movement speed.")]
        public float MoveSpeed { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("If true, platform will act as a fallthru physic.")]
        public bool JumpThrough { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("If true, platform will fall ")]
        public FallPatterns FallPattern { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Total weight the platform can take before going down.")]
        public int FallingWeight { get; set; }

        /// <summary>
        /// Accumulates deltaTime while MaxSpeed is zero at an edge. It is reset to zero each time a
        /// turn starts.
        /// </summary>
        private float mStopDelay = 0.0f; // if > 0 the platform has stop moving last frame
        /// <summary>
        /// True means moving toward negative X or Y, that is toward Left or Top. It flips at each
        /// edge, and Reset sets it back to true.
        /// </summary>
        private bool mGoingForward = true;

        public Platform() : base()
        {
            FallingWeight = 0;
            FallPattern = FallPatterns.NoMovement;
            JumpThrough = true;
            MoveSpeed = DEFAULT_MOVE_SPEED;
            MovePattern = MovingPatterns.NoMovement;
            MovingZone = new Rectangle(0, 0, 0, 128);
        }

        public override void Init()
        {
            base.Init();

            // We want the platform exactly on tile
            Position = ParisMath.ToVector3(ParisMath.ToPoint(Position));
        }

        public override void Reset()
        {
            base.Reset();
            mGoingForward = true;

            // Only MovePattern decides the start state. A platform set up only with a FallPattern
            // starts in Idle, where the weight check lives.
            if (MovePattern == MovingPatterns.Horizontal)
                m_fsm.SetState((byte)PlatformStates.MoveHorizontal);
            else if (MovePattern == MovingPatterns.Vertical)
                m_fsm.SetState((byte)PlatformStates.MoveVertical);
            else
                m_fsm.SetState((byte)PlatformStates.Idle);
        }

        #region Default Implementation

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(this.StateIdle));
            m_fsm.AddState(new FSM.State(this.StateMoveVertical));
            m_fsm.AddState(new FSM.State(this.StateMoveHorizontal));
            m_fsm.AddState(new FSM.State(this.StateFall));
            m_fsm.AddState(new FSM.State(this.StateMoveBack));
        }

        public override void CreateBody()
        {
            base.CreateBody();

            // GetTotalWeightOnPlatform and the Idle and MovingBack checks all read
            // BodyComponent.LinkedBodies.
            this.BodyComponent.LinkWithCollidedObjects = true;
            this.BodyComponent.PlayfieldType = PlayfieldMask.PHYSICALS;
            // JumpThrough is read only when the body is created. Changing it later does not alter
            // an existing body's playfield mask.
            if (JumpThrough)
                this.BodyComponent.PlayfieldType |= PlayfieldMask.FALLTHRU;

            this.BodyComponent.CollisionType = CollisionMask.PLAYFIELD;
            // With no tile collision and an empty collision mask, the platform's own motion comes
            // only from its displacement settings.
            this.BodyComponent.CollideWithTiles = PlayfieldMask.NONE;
            this.BodyComponent.CollideWith = CollisionMask.NONE;
        }

        public override bool ShouldUpdateNetwork
        {
            get
            {
                // While a network session is Playing, the platform never asks for network updates;
                // in any other state the base class decides.
                if (NetworkManagerBase.Singleton.CurrentNetState == NetworkSessionState.Playing)
                    return false;
                else
                    return base.ShouldUpdateNetwork;
            }
        }

        public override bool ShouldTick
        {
            get { return true; }
        }

        public override void WritePacket(BinaryWriter writer)
        {
            // These fields are written before the base data and read back in the same order in
            // ReadPacket; keep the two methods symmetric.
            writer.Write(mGoingForward);
            writer.Write(mStopDelay);
            base.WritePacket(writer);
        }

        public override bool ReadPacket(BinaryReader reader)
        {
            mGoingForward = reader.ReadBoolean();
            mStopDelay = reader.ReadSingle();
            bool succ = base.ReadPacket(reader);
            return succ;
        }

        protected virtual void RenderBoxes(Vector3 pos)
        {
            var render = Renderer.Singleton;

            // Render moving zone
            Rectangle zone = ParisMath.OffsetExt(MovingZone, pos);
            render.DrawRectangle(zone, Color.Plum);
        }

        public override void RenderDebug()
        {
            base.RenderDebug();

            // The debug box uses InitialPosition, the same origin the states use. The editor box
            // at RenderEditor uses the current Position.
            RenderBoxes(InitialPosition);

            Renderer.Singleton.DrawText(Position2D - new Vector2(0, 20), "Weight: " + GetTotalWeightOnPlatform().ToString(), Color.Yellow);
        }

        public override void RenderEditor()
        {
            base.RenderEditor();
            if (Selected)
                RenderBoxes(Position);
        }


        /// <summary>
        /// Each linked body owned by a Player adds 1 plus its CurrentWeight truncated to int, and
        /// other bodies add nothing. For example, two players with weights 0.5 and 2.0 give
        /// (1+0)+(1+2) = 4. This means a player always counts for at least 1.
        /// </summary>
        protected int GetTotalWeightOnPlatform()
        {
            int totalWeight = 0;
            foreach(RigidBody rb in BodyComponent.LinkedBodies)
            {
                Player p = rb.Owner as Player;
                if(p != null)
                {
                    totalWeight += 1 + (int)p.CurrentWeight;
                }
            }

            return totalWeight;
        }
        #endregion

        #region State Methods

        public virtual void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        // The check is strictly greater than. With FallingWeight 0, one player is
                        // enough, since each player counts for at least 1.
                        if (FallPattern != FallPatterns.NoMovement && BodyComponent.LinkedBodies.Count > 0 &&
                            GetTotalWeightOnPlatform() > FallingWeight)
                        {
                            m_fsm.ChangeState((byte)PlatformStates.Fall);
                        }                        
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        public virtual void StateMoveVertical(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Only the Y component is replaced, so any X in the current MaxSpeed is
                        // kept. Acceleration is zeroed so the body moves at this speed.
                        Vector3 speed = BodyComponent.Displacement.MaxSpeed;
                        speed.Y = mGoingForward ? -MoveSpeed : MoveSpeed;
                        BodyComponent.Displacement.MaxSpeed = speed;
                        
                        BodyComponent.Displacement.Acceleration = Vector3.Zero;

                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        // A zero MaxSpeed marks the pause at an edge. Once mStopDelay passes
                        // STOP_TIMER, the speed is set again for the already flipped direction.
                        // With MoveSpeed 0 the speed stays zero, so the platform stays in this
                        // branch.
                        if (BodyComponent.Displacement.MaxSpeed == Vector3.Zero)
                        {
                            mStopDelay += deltaTime;
                            if (mStopDelay > STOP_TIMER)
                            {
                                Vector3 speed = BodyComponent.Displacement.MaxSpeed;
                                speed.Y = mGoingForward ? -MoveSpeed : MoveSpeed;
                                BodyComponent.Displacement.MaxSpeed = speed;
                            }
                        }
                        else
                        {
                            // Going forward, the platform turns once Y passes above the zone's
                            // Top. Going back, it turns once Y passes below the Bottom. The
                            // direction flips at once, and the zeroed speed starts the pause.
                            if (((mGoingForward && Position.Y < ParisMath.OffsetExt(MovingZone,InitialPosition).Top ||
                                (!mGoingForward && Position.Y > ParisMath.OffsetExt(MovingZone,InitialPosition).Bottom))))
                            {
                                mGoingForward = !mGoingForward;
                                BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                                mStopDelay = 0.0f;
                            };
                        }
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        // The platform stops moving when it leaves the state, so the next state
                        // starts from rest.
                        BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                        break;
                    }
            }
        }

        public virtual void StateMoveHorizontal(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        Vector3 speed = BodyComponent.Displacement.MaxSpeed;
                        speed.X = mGoingForward ? -MoveSpeed : MoveSpeed;
                        BodyComponent.Displacement.MaxSpeed = speed;
                        
                        BodyComponent.Displacement.Acceleration = Vector3.Zero;

                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        if (BodyComponent.Displacement.MaxSpeed == Vector3.Zero)
                        {
                            mStopDelay += deltaTime;
                            if (mStopDelay > STOP_TIMER)
                            {
                                Vector3 speed = BodyComponent.Displacement.MaxSpeed;
                                speed.X = mGoingForward ? -MoveSpeed : MoveSpeed;
                                BodyComponent.Displacement.MaxSpeed = speed;
                            }
                        }
                        else
                        {
                            // Same turning rule as the vertical state, applied to X against the
                            // zone's Left and Right edges.
                            if (((mGoingForward && Position.X < ParisMath.OffsetExt(MovingZone,InitialPosition).Left ||
                                (!mGoingForward && Position.X > ParisMath.OffsetExt(MovingZone,InitialPosition).Right)))) 
                            {
                                BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                                mStopDelay = 0.0f;
                                mGoingForward = !mGoingForward;
                            };
                        }
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                        break;
                    }
            }
        }

        public void StateFall(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Acceleration is set to gravity. Elevate starts with an upward maximum
                        // speed, and Fall starts with the gravity maximum.
                        BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                        if (FallPattern == FallPatterns.Elevate)
                            BodyComponent.Displacement.MaxSpeed = Vector3.UnitY * -MoveSpeed;
                        else
                            BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        // This is the load beyond the threshold. Zero or less means players
                        // stepped off, or the load dropped enough, so the platform heads back.
                        int weight = GetTotalWeightOnPlatform() - FallingWeight;

                        if (weight <= 0)
                        {
                            m_fsm.ChangeState((byte)PlatformStates.MovingBack);                            
                        }
                        else if(FallPattern == FallPatterns.Fall && Position.Y < ParisMath.OffsetExt(MovingZone,InitialPosition).Bottom)
                        {                            
                            // Speed grows by 15% of MoveSpeed per unit of excess weight, capped at
                            // GRAVITY_MAX.Y. For example, MoveSpeed 60 and excess 3 give 60 × 1.45
                            // = 87. This applies only while Y is still above the zone's Bottom.
                            float fSpeedVel = Math.Min(MoveSpeed * (1 + (weight * 0.15f)), PlayerSettings.GRAVITY_MAX.Y);
                            BodyComponent.Displacement.MaxSpeed = (Vector3.UnitY * fSpeedVel);
                        }
                        else if (FallPattern == FallPatterns.Elevate && Position.Y > ParisMath.OffsetExt(MovingZone,InitialPosition).Top)
                        {
                            // This mirrors the Fall case with negative speeds, capped at
                            // -GRAVITY_MAX.Y, while Y is still below the zone's Top.
                            float fSpeedVel = Math.Max(-MoveSpeed * (1 + (weight * 0.15f)), -PlayerSettings.GRAVITY_MAX.Y);
                            BodyComponent.Displacement.MaxSpeed = (Vector3.UnitY * fSpeedVel);
                        }
                        else
                        {
                            // Once the platform is past the zone limit, it is held still while
                            // still loaded.
                            BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                        }
                        
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        public void StateMoveBack(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // For Fall this sets upward speed back toward the start, and Elevate flips
                        // it to downward. Acceleration is not touched here, so it keeps the value
                        // StateFall set.
                        BodyComponent.Displacement.MaxSpeed = Vector3.UnitY * -MoveSpeed;
                        if (FallPattern == FallPatterns.Elevate)
                            BodyComponent.Displacement.MaxSpeed *= -1;
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        // Reaching or passing the initial Y in the return direction ends the trip
                        // in Idle.
                        if ((FallPattern == FallPatterns.Fall && Position.Y <= InitialPosition.Y) ||
                            (FallPattern == FallPatterns.Elevate && Position.Y >= InitialPosition.Y))
                        {
                            m_fsm.ChangeState((byte)PlatformStates.Idle);
                        }
                        else if( BodyComponent.LinkedBodies.Count > 0 &&
                                 GetTotalWeightOnPlatform() > FallingWeight )
                        {
                            m_fsm.ChangeState((byte)PlatformStates.Fall);
                        }
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        #endregion
    }
}
