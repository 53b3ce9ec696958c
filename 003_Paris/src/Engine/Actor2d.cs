using System.ComponentModel;
using System.IO;
using Microsoft.Xna.Framework;
using Paris.Engine.GameObject;
using Paris.Engine.Physic;
using Paris.System.FSM;

namespace Paris.Engine
{
    /// <summary>
    /// An animated game object with a state machine and, when its CollisionBox is not empty, a
    /// rigid body. Subclasses add their states in AddStates and set up the body in CreateBody;
    /// both run in Init. The body moves the actor: PostTick copies its position back.
    /// </summary>
    public class Actor2d : AnimatedGameObject
    {
        /// <summary>
        /// ObjectPlayerID of an object that no player owns.
        /// </summary>
        public const byte NO_PLAYER = 255;

        protected FSM m_fsm = new FSM();
        protected RigidBody m_bodyComponent;
        private Rectangle m_collisionBox = Rectangle.Empty;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Collision box of the rigid body, relative to the position")]
        public Rectangle CollisionBox
        {
            get { return m_collisionBox; }
            set
            {
                m_collisionBox = value;
                if (m_bodyComponent != null)
                    m_bodyComponent.CollisionRect = value;
            }
        }

        public RigidBody BodyComponent
        {
            get { return m_bodyComponent; }
            set { m_bodyComponent = value; }
        }

        public override Vector3 Position
        {
            get { return base.Position; }
            set
            {
                base.Position = value;
                if (m_bodyComponent != null)
                {
                    m_bodyComponent.Position = value;
                }
            }
        }

        public override bool IsFacingRight
        {
            get { return !Animator.HorizontalFlipped; }
        }

        public override bool HorizontalFlipped
        {
            get { return Animator.HorizontalFlipped; }
            set { Animator.HorizontalFlipped = value; }
        }

        /// <summary>
        /// Attack and vulnerability boxes come from the animation frames and change every frame.
        /// </summary>
        public override bool HasDynamicBoxes
        {
            get { return true; }
        }

        /// <summary>
        /// The player that controls this object, NO_PLAYER when none does.
        /// </summary>
        public virtual byte ObjectPlayerID
        {
            get { return NO_PLAYER; }
        }

        /// <summary>
        /// True for objects driven by a remote peer.
        /// </summary>
        public virtual bool IsNetworkObject
        {
            get { return false; }
        }

        #region Life cycle

        public override void Init()
        {
            base.Init();

            m_fsm.Init();
            AddStates();
            CreateBody();
        }

        /// <summary>
        /// Adds the states in the order of the subclass's state enum.
        /// </summary>
        protected virtual void AddStates()
        {
        }

        /// <summary>
        /// Builds the rigid body from CollisionBox, once; an empty box gives no body.
        /// </summary>
        public virtual void CreateBody()
        {
            if (!m_collisionBox.IsEmpty && m_bodyComponent == null)
            {
                m_bodyComponent = new RigidBody(this, m_collisionBox);
                m_bodyComponent.Position = Position;
            }
        }

        public override void Reset()
        {
            base.Reset();

            if (m_bodyComponent != null)
            {
                m_bodyComponent.Position = Position;
                m_bodyComponent.Reset();
            }
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            m_fsm.Tick(i_fDeltaTime);
        }

        public override void PostTick(float i_fDeltaTime)
        {
            if (m_bodyComponent != null && m_bodyComponent.Enabled)
            {
                Position = m_bodyComponent.Position;
            }

            base.PostTick(i_fDeltaTime);
        }

        public override void PostCollision(RigidBody i_contact)
        {
            base.PostCollision(i_contact);

            if (m_bodyComponent != null)
            {
                Position = m_bodyComponent.Position;
            }
        }

        public override void Render()
        {
            base.Render();

            m_fsm.Render();
        }

        public override void Uninit()
        {
            m_fsm.Uninit();

            if (m_bodyComponent != null)
            {
                m_bodyComponent.Destroy();
                m_bodyComponent = null;
            }

            base.Uninit();
        }

        #endregion

        #region Boxes

        public override Rectangle GetAttackBox()
        {
            return Animator.GetAttackBox();
        }

        public override Rectangle GetVulnerabilityBox()
        {
            return Animator.GetVulnerabilityBox();
        }

        #endregion

        #region Network

        /// <summary>
        /// Whether a state received from the network may replace the current one.
        /// </summary>
        public virtual bool CanNetworkChangeToState(byte i_newState)
        {
            return true;
        }

        /// <summary>
        /// After the position and animation: the state, then the body's speed when there is a
        /// body. ReadPacket reads them in the same order.
        /// </summary>
        public override void WritePacket(BinaryWriter i_packetWriter)
        {
            base.WritePacket(i_packetWriter);

            i_packetWriter.Write(m_fsm.CurrentState);

            i_packetWriter.Write(m_bodyComponent != null);
            if (m_bodyComponent != null)
            {
                i_packetWriter.Write(m_bodyComponent.Displacement.Speed.X);
                i_packetWriter.Write(m_bodyComponent.Displacement.Speed.Y);
            }
        }

        public override bool ReadPacket(BinaryReader i_packetReader)
        {
            bool result = base.ReadPacket(i_packetReader);

            if (m_bodyComponent != null)
            {
                m_bodyComponent.Position = Position;
            }

            byte state = i_packetReader.ReadByte();
            if (state != m_fsm.CurrentState && CanNetworkChangeToState(state))
            {
                m_fsm.ChangeState(state);
            }

            if (i_packetReader.ReadBoolean())
            {
                Vector2 speed = new Vector2(i_packetReader.ReadSingle(), i_packetReader.ReadSingle());
                if (m_bodyComponent != null)
                {
                    m_bodyComponent.Displacement.Speed = new Vector3(speed, m_bodyComponent.Displacement.Speed.Z);
                }
            }

            return result;
        }

        #endregion
    }
}
