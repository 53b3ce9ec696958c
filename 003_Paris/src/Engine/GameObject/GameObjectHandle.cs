using System;

namespace Paris.Engine.GameObject
{
    /// <summary>
    /// A link to a game object kept as its Guid and resolved through the GameObjectRegistry when
    /// used, so it survives loading order and network ids. Invalid (the empty Guid) links to
    /// nothing.
    /// </summary>
    public struct GameObjectHandle
    {
        public static readonly GameObjectHandle Invalid = new GameObjectHandle(Guid.Empty);

        private Guid m_id;

        public GameObjectHandle(Guid i_id)
        {
            m_id = i_id;
        }

        public GameObjectHandle(GameObject2d i_object)
        {
            m_id = (i_object != null) ? i_object.Id : Guid.Empty;
        }

        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// The linked object, null when the handle is invalid or the object is not registered.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public GameObject2d Object
        {
            get { return (m_id == Guid.Empty) ? null : GameObjectRegistry.Singleton.Resolve(m_id); }
        }

        /// <summary>
        /// The linked object as T, null when it is missing or of another type.
        /// </summary>
        public T To<T>() where T : GameObject2d
        {
            return Object as T;
        }

        public static bool operator ==(GameObjectHandle i_a, GameObjectHandle i_b)
        {
            return i_a.m_id == i_b.m_id;
        }

        public static bool operator !=(GameObjectHandle i_a, GameObjectHandle i_b)
        {
            return i_a.m_id != i_b.m_id;
        }

        public override bool Equals(object i_obj)
        {
            return (i_obj is GameObjectHandle) && ((GameObjectHandle)i_obj).m_id == m_id;
        }

        public override int GetHashCode()
        {
            return m_id.GetHashCode();
        }

        public override string ToString()
        {
            return m_id.ToString();
        }
    }
}
