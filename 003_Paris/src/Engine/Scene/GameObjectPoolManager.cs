/*
 * Keeps per-template pools of game objects built ahead of time and hands them out on spawn instead
 * of creating objects during play. AddPool fills a template's pool with inactive, non-saveable
 * objects. SpawnObject reuses the first pooled object whose game object is Disposed and adds it to
 * the active scene's game object layer. It then runs the object's start-up calls and can announce
 * the spawn over the network. When no object is free, the pool grows by one and the spawn is
 * retried. Each scene owns one manager, reached through Singleton.
 */
using System;
using System.Collections.Generic;
using Paris.Engine.Graphics.Playfield;
using Paris.System.Utilities;
using Microsoft.Xna.Framework;
using Paris.Engine.Context;
using Paris.Engine.System.Networking;
using NLog;

namespace Paris.Engine.Scene
{
    public class GameObjectPoolManager
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        public const string ACTOR_ROOT_DIR = @"2d\Actor2d\";

        /// <summary>
        /// The pools of the active scene; null while no scene is open.
        /// </summary>
        public static GameObjectPoolManager Singleton
        {
            get { return Scene2d.Active != null ? Scene2d.Active.PoolManager : null; }
        }

        /// <summary>
        /// Keyed by the actor template name as passed to AddPool, without ACTOR_ROOT_DIR.
        /// </summary>
        Dictionary<string, List<GameObjectLayer.GameObjectData>> m_pools = new Dictionary<string, List<GameObjectLayer.GameObjectData>>();

        public void Init()
        {
            m_pools.Clear();
        }

        public void Uninit()
        {
            m_pools.Clear();
        }

        public void AddPool(string i_sActorTemplate, int i_iPoolSize)
        {
            // In editor mode no pooled objects are created at all.
            if (ContextManager.Singleton.EditorMode == false)
            {
                if (m_pools.ContainsKey(i_sActorTemplate) == false)
                {
                    // A repeated AddPool for the same template adds to the existing pool rather
                    // than replacing it. AddPool("x", 3) followed by AddPool("x", 2) leaves five
                    // objects.
                    m_pools.Add(i_sActorTemplate, new List<GameObjectLayer.GameObjectData>());
                }

                List<GameObjectLayer.GameObjectData> gameObjectPool = m_pools[i_sActorTemplate];

                for (int i = 0; i < i_iPoolSize; ++i)
                {
                    GameObjectLayer.GameObjectData newObject = new GameObjectLayer.GameObjectData(ACTOR_ROOT_DIR + i_sActorTemplate, false);

                    if (newObject != null)
                    {
                        // Pool objects start inactive, are flagged as pooled and are left out of
                        // saving.
                        newObject.m_gameObject.Active = false;
                        newObject.m_bPoolObject = true;
                        newObject.m_bSaveable = false;
                        gameObjectPool.Add(newObject);
                    }
                }
            }
        }

        public bool ObjectAvailable(string i_sActorTemplate)
        {
            if (m_pools.ContainsKey(i_sActorTemplate))
            {
                List<GameObjectLayer.GameObjectData> pool = m_pools[i_sActorTemplate];

                foreach (GameObjectLayer.GameObjectData obj in pool)
                {
                    // A Disposed game object marks a free slot. The pool is searched in insertion
                    // order.
                    if (obj.m_gameObject.Disposed)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public GameObject2d SpawnObject(string i_sActorTemplate, Vector3 i_vPosition, Guid i_forceGuid)
        {
            // This overload keeps the given Guid and never sends to the network.
            return SpawnObject(i_sActorTemplate, i_vPosition, i_forceGuid, false, false);
        }

        public GameObject2d SpawnObject(string i_sActorTemplate, Vector3 i_vPosition, bool i_bSendToNetwork, bool i_bReliable)
        {
            // Each spawn through this overload gets a fresh Guid.
            return SpawnObject(i_sActorTemplate, i_vPosition, Guid.NewGuid(), i_bSendToNetwork, i_bReliable);
        }

        public GameObject2d SpawnObject(string i_sActorTemplate, Vector3 i_vPosition, Guid i_forceGuid, bool i_bSendToNetwork, bool i_bReliable)
        {
            if (m_pools.ContainsKey(i_sActorTemplate))
            {
                List<GameObjectLayer.GameObjectData> pool = m_pools[i_sActorTemplate];

                foreach (GameObjectLayer.GameObjectData obj in pool)
                {
                    if (obj.m_gameObject.Disposed)
                    {
                        // The object joins the active scene's layer before its start-up calls. The
                        // position is set first, then Init, Reset, Load and JustSpawned run in
                        // that order.
                        Scene2d.Active.Playfield.GOLayer.GameObject2dList.Add(obj);
                        obj.m_gameObject.Position = i_vPosition;
                        obj.m_gameObject.Init();
                        obj.m_gameObject.Reset();
                        obj.m_gameObject.Load();
                        obj.m_gameObject.JustSpawned();

                        // The object is re-registered only when its Id differs from the forced
                        // Guid. Afterwards its Id is that Guid, and that Id is what the spawn
                        // packet carries.
                        if (obj.m_gameObject.Id != i_forceGuid)
                        {
                            obj.m_gameObject.Unregister();
                            obj.m_gameObject.Register(i_forceGuid);
                        }

                        if (i_bSendToNetwork && NetworkManager.Singleton.IsConnected)
                        {
                            // Only networked spawns are flagged for a forced sync and given a
                            // generated name. The packet carries the template name and the
                            // object's Id.
                            obj.m_gameObject.ForceNetworkSync = true;
                            obj.m_gameObject.SendReliable = i_bReliable;
                            obj.m_gameObject.Name = Scene2d.Active.Playfield.GOLayer.GenerateObjectName(obj.m_gameObject);

                            NetworkManager.Singleton.PacketMan.Write(
                                (byte)PacketType.ObjectSpawned,
                                new Paris.Engine.System.Networking.HandlePackets.Packets.PooledGameObjectInfo(i_sActorTemplate, obj.m_gameObject.Id),
                                i_bReliable);
                        }

                        return obj.m_gameObject;
                    }
                }

                // No free object: the pool grows by one and the spawn is retried. AddPool adds
                // nothing in editor mode: then no object is spawned.
                log.Warn("Actor '{0}' does not have a big enough allocation, adjusting pool to accommodate.", i_sActorTemplate);
                AddPool(i_sActorTemplate, 1);
                return ObjectAvailable(i_sActorTemplate) ? SpawnObject(i_sActorTemplate, i_vPosition, i_forceGuid, i_bSendToNetwork, i_bReliable) : null;
            }

            // No pool for this template: one is created with a single object and the spawn is
            // retried. AddPool adds nothing in editor mode: then no object is spawned.
            log.Error("Actor '{0}' is missing a pool, adjusting pool to accommodate, please add a pool for this type of actor.", i_sActorTemplate);
            AddPool(i_sActorTemplate, 1);
            return ObjectAvailable(i_sActorTemplate) ? SpawnObject(i_sActorTemplate, i_vPosition, i_forceGuid, i_bSendToNetwork, i_bReliable) : null;
        }
    }
}
