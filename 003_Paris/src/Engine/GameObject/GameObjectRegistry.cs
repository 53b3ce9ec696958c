using System;
using System.Collections.Generic;
using NLog;

namespace Paris.Engine.GameObject
{
    /// <summary>
    /// Finds live game objects by their Guid, so links saved as ids (GameObjectHandle, network
    /// packets) can be resolved. Objects register with GameObject2d.Register and leave on Uninit;
    /// the registry only holds them weakly, so an object never uninitialized can still be
    /// collected, and its finalizer then removes the entry. Locked, since contexts load on their
    /// own thread and finalizers run on theirs.
    /// </summary>
    public class GameObjectRegistry
    {
        private static Logger log = LogManager.GetCurrentClassLogger();
        private static GameObjectRegistry ms_singleton = new GameObjectRegistry();

        private Dictionary<Guid, WeakReference<GameObject2d>> m_objects = new Dictionary<Guid, WeakReference<GameObject2d>>();
        private object m_lock = new object();

        public static GameObjectRegistry Singleton
        {
            get { return ms_singleton; }
        }

        public int ObjectCount
        {
            get
            {
                lock (m_lock)
                {
                    return m_objects.Count;
                }
            }
        }

        /// <summary>
        /// Registers the object under its current Id; when another object already holds that id
        /// the object gets a new one, handed back in o_id.
        /// </summary>
        public void Register(GameObject2d i_object, out Guid o_id)
        {
            lock (m_lock)
            {
                o_id = i_object.Id;

                GameObject2d holder = Find(o_id);
                if (holder != null && holder != i_object)
                {
                    Guid newId = Guid.NewGuid();
                    log.Warn("Id {0} of '{1}' is already used by '{2}', using {3} instead.", o_id, i_object.Name, holder.Name, newId);
                    o_id = newId;
                }

                m_objects[o_id] = new WeakReference<GameObject2d>(i_object);
            }
        }

        public void Unregister(GameObject2d i_object)
        {
            lock (m_lock)
            {
                Guid id = i_object.Id;
                WeakReference<GameObject2d> entry;
                if (m_objects.TryGetValue(id, out entry))
                {
                    // An entry whose object is gone (being finalized) is removed as well.
                    GameObject2d holder;
                    if (!entry.TryGetTarget(out holder) || holder == i_object)
                    {
                        m_objects.Remove(id);
                    }
                }
            }
        }

        /// <summary>
        /// Null when no live object has the id.
        /// </summary>
        public GameObject2d Resolve(Guid i_id)
        {
            lock (m_lock)
            {
                return Find(i_id);
            }
        }

        /// <summary>
        /// The live object registered under the id; the caller holds the lock.
        /// </summary>
        private GameObject2d Find(Guid i_id)
        {
            WeakReference<GameObject2d> entry;
            GameObject2d result;
            if (m_objects.TryGetValue(i_id, out entry) && entry.TryGetTarget(out result))
            {
                return result;
            }
            return null;
        }
    }
}
