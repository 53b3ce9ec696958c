/*
 * Playfield layer that runs the lifecycle of the scene's game objects. The object list lives in
 * the active scene and is reached through GameObject2dList, so every method needs Scene2d.Active.
 * Each frame Tick initialises and loads new objects, then ticks the active ones. PostTick removes
 * flagged objects, post-ticks the rest, settles parent/child links and, during a networked game
 * with other peers, writes object packets. Render draws objects grouped by priority inside its own
 * sorted sprite batch. The layer also builds objects from templates, keeps names unique and sorts
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Paris.Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Paris.Engine.Context;
using Paris.Engine.Scene;
using Paris.Engine.System.Networking;
using Paris.Engine.System.Networking.Packets;
using static Paris.PrioritySettings;

namespace Paris.Engine.Graphics.Playfield
{
    public class GameObjectLayer : Layer
    {
        //---------------------------------------------
        public class GameObjectData
        {
            public GameObject2d             m_gameObject;
            /// <summary>
            /// Pool objects are removed as soon as they become inactive, by the next PostTick.
            /// </summary>
            public bool                     m_bPoolObject;
            public string                   m_sGameObjectTemplate = "";
            public bool                     m_bHasModifiedInstanceInThisScene = false;
            /// <summary>
            /// Unsaveable entries are removed by Reset and by Uninit; wrapped runtime objects start
            /// unsaveable.
            /// </summary>
            public bool                     m_bSaveable = true;
            public string                   m_sSceneOwner = "";

            // For serialization only
            public GameObjectData()
            { }
            //
            public GameObjectData(string i_sTemplateName, bool i_bSaveable) :
                this(i_sTemplateName)
            {
                m_bSaveable = i_bSaveable;
            }
            public GameObjectData(string i_sTemplateName)
            {
                m_sGameObjectTemplate = i_sTemplateName;
                if (ContextManager.Singleton != null)
                {
                    GameObject2d obj2d = ContextManager.Singleton.LoadContent<GameObject2d>(i_sTemplateName);
                    if (obj2d != null)
                    {
                        // The loaded object serves only as a template: the entry gets a new
                        // instance of its runtime type, which receives the template's class-scope
                        // properties.
                        m_gameObject = (GameObject2d)Activator.CreateInstance(obj2d.GetType());
                        m_gameObject.Filename = i_sTemplateName;
                        if (Scene2d.Active != null && Scene2d.Active.Playfield != null)
                        {
                            // A name is generated only when a scene with a playfield is active;
                            // otherwise Name is left as the new instance set it.
                            m_gameObject.Name = Scene2d.Active.Playfield.GOLayer.GenerateObjectName(m_gameObject);
                        }
                        // Copy over instance properties set by the scene editor
                        m_gameObject.InitProperties(obj2d.GetProperties(GameObjectAttributes.PropertyScope.Class, false));
                    }
                }
                else
                {
                    // m_gameObject stays null here, and CreateObject adds no entry for it.
                    log.Error("Failed to create GameObjectData since ContextManager is not initialized.");
                }
            }

            public GameObjectData(Type i_type)
            {
                m_sGameObjectTemplate = i_type.FullName;
                m_gameObject = (GameObject2d)Activator.CreateInstance(i_type);
                // Unlike the template constructor, this one requires an active scene with a
                // playfield.
                m_gameObject.Name = Scene2d.Active.Playfield.GOLayer.GenerateObjectName(m_gameObject);
                m_gameObject.Filename = "";
                m_gameObject.ObjectType = "";
            }

            public GameObjectData(GameObject2d i_gameObject)
            {
                m_gameObject = i_gameObject;
                // Wrapped objects are marked unsaveable, so Reset and Uninit drop them.
                m_bSaveable = false;
            }

            public GameObjectData Clone()
            {
                // Shallow copy: the clone points to the same game object as the original.
                return (GameObjectData)MemberwiseClone();
            }
        }
        //---------------------------------------------

        public GameObjectLayer()
            : base()
        {
        }

        private GameObjectComparer m_objectComparer = new GameObjectComparer();

        public class GameObjectLayerReader : ContentTypeReader<GameObjectLayer>
        {
            protected override GameObjectLayer Read(ContentReader input, GameObjectLayer existingInstance)
            {
                GameObjectLayer pRet = existingInstance;
                if (pRet == null)
                    pRet = new GameObjectLayer();

                // Only the base Layer data is read; the objects come from the scene's list.
                input.ReadRawObject<Layer>(pRet);

                return pRet;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public List<GameObjectData> GameObject2dList
        {
            get
            {
                // Reads and writes the active scene's list, so after a scene change this property
                // shows the new scene's objects.
                return Scene2d.Active.GameObject2dList;
            }
            set
            {
                Scene2d.Active.GameObject2dList = value;
            }
        }

        public override void Init()
        {
            base.Init();

            for (int i = 0; i < GameObject2dList.Count; ++i)
            {
                // Only objects not yet initialised are initialised, so a repeat Init leaves
                // running objects alone.
                if (GameObject2dList[i].m_gameObject.Initialized == false)
                {
                    GameObject2dList[i].m_gameObject.Init();
                }
            }
        }

        // Load game folder and configurations
        public override void Load()
        {
            base.Load();

            for (int i = 0; i < GameObject2dList.Count; ++i)
            {
                GameObject2dList[i].m_gameObject.Load();
            }
        }

        public override void Uninit()
        {
            base.Uninit();

            // Remove objects that aren't needed anymore
            ProcessRemoval(true);

            for (int i = 0; i < GameObject2dList.Count; ++i)
            {
                GameObject2dList[i].m_gameObject.Uninit();
            }
        }

        // Game workflow
        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            // The count is taken once, so objects added while ticking are only handled from the
            // next frame on.
            int nbObjectInList = GameObject2dList.Count;

            // Kickstart all objects!
            for (int j = 0; j < nbObjectInList; ++j)
            {
                GameObject2d pGameObject = GameObject2dList[j].m_gameObject;
                if (!pGameObject.Initialized)
                {
                    pGameObject.Init();
                    // Objects added since the last frame are initialised and loaded before any
                    // object ticks.
                    pGameObject.Load();
                }
            }

            bool bSceneReady = Scene2d.Active.Ready;
            Scene2d pScene = Scene2d.Active;

            // Stops early if the scene becomes inactive part way through.
            for (int i = 0; i < nbObjectInList && pScene.IsActive; ++i)
            {
                GameObject2d pGameObject = GameObject2dList[i].m_gameObject;
                if (pGameObject.Active)
                {
                    // Until the scene is ready only objects that ask to tick while not ready are
                    // ticked, and ShouldTick can still skip them.
                    if (bSceneReady == true || pGameObject.IsTickedWhenNotReady)
                    {
                        if (pGameObject.ShouldTick)
                            pGameObject.Tick(i_fDeltaTime);
                    }
                }
            }
        }

        public override void PostTick(float i_fDeltaTime)
        {
            base.PostTick(i_fDeltaTime);

            // Removal runs first, so removed objects get no PostTick.
            ProcessRemoval(false);

            int nbObjectInList = GameObject2dList.Count;

            Scene2d pScene = Scene2d.Active;
            for (int i = 0; i < nbObjectInList && pScene.IsActive; ++i)
            {
                GameObject2d pGameObject = GameObject2dList[i].m_gameObject;
                if (pGameObject.Active && pGameObject.Initialized)
                {
                    pGameObject.PostTick(i_fDeltaTime);
                }
            }

            // Update Parent/child
            bool bParentHasChanged = true;
            // Passes repeat until no UpdateChildLink reports a change, so a chain of links settles
            // within one frame whatever the list order.
            while (bParentHasChanged)
            {
                bParentHasChanged = false;
                foreach (GameObjectData pData in GameObject2dList)
                {
                    GameObject2d pGameObject = pData.m_gameObject;
                    if (pGameObject.Active && pGameObject.Initialized)
                        if (pGameObject.UpdateChildLink() == true)
                            bParentHasChanged = true;
                }
            }

            // Sync Network
            if (NetworkManager.Singleton.CurrentNetState == NetworkSessionState.Playing && NetworkManager.Singleton.ImNotAlone)
            {
                // Runs only while playing with other peers. ForceNetworkSync sends an object even
                // when inactive and is cleared once sent.
                foreach (GameObjectData pData in GameObject2dList)
                {
                    GameObject2d pGameObject = pData.m_gameObject;
                    if (pGameObject.Initialized)
                    {
                        if ((pGameObject.Active && pGameObject.ShouldUpdateNetwork) || pGameObject.ForceNetworkSync)
                        {
                            NetworkManager.Singleton.PacketMan.Write((byte)PacketType.GameObject, pGameObject, pGameObject.SendReliable);
                            pGameObject.ForceNetworkSync = false;
                        }
                    }
                }
            }
        }

        private void ProcessRemoval(bool i_bRemoveSpawnedObjects)
        {
            // Remove objects that aren't needed anymore
            for (int i = GameObject2dList.Count - 1; i >= 0; --i)
            {
                // Walks backwards so RemoveAt does not shift entries still to be checked. An entry
                // goes when flagged, when it is an inactive pool object, or, if asked, when it is
                // unsaveable.
                if (GameObject2dList[i].m_gameObject.MarkForRemove ||
                    ((GameObject2dList[i].m_gameObject.Active == false && GameObject2dList[i].m_bPoolObject == true)
                    || (i_bRemoveSpawnedObjects == true && GameObject2dList[i].m_bSaveable == false)))
                {
                    GameObject2dList[i].m_gameObject.Uninit();
                    GameObject2dList.RemoveAt(i);
                }
            }
        }

        public override void Render(Vector2 i_vLayerPosRatio)
        {
            base.Render(i_vLayerPosRatio);
            // Priority.Unset draws the standard priorities; other priority passes are called
            // separately.
            Render(i_vLayerPosRatio, Priority.Unset);
        }

        public override void RenderMinimap(Rectangle i_vZone, float i_fRatio)
        {
            base.RenderMinimap(i_vZone, i_fRatio);

            foreach (GameObjectData pData in GameObject2dList)
            {
                if (pData.m_gameObject.Active)
                    pData.m_gameObject.RenderMinimap(i_vZone, i_fRatio);
            }
        }

        public void Render(Vector2 i_vLayerPosRatio, Priority i_priorityToRender)
        {
            if (!Hidden)
            {
                Renderer pRenderer = Renderer.Singleton;
                Vector2 vDrawOffset = -Scene2d.Active.CurrentCamera.Position2D;
                // Restarts the sprite batch in back-to-front mode so each object's depth orders
                // its sprites, then returns to deferred mode once the pass is done.
                pRenderer.End();
                pRenderer.Begin(false, vDrawOffset, 
                                 Microsoft.Xna.Framework.Graphics.SpriteSortMode.BackToFront,
                                 Scene2d.Active.CurrentCamera.RenderViewport,
                                 1.0f);

                if (i_priorityToRender == Priority.OverPlayfield)
                {
                    // Draw flash effect!
                    if (Scene2d.Active.FlashColor.A > 0)
                    {
                        GameCamera2d pCam = Scene2d.Active.CurrentCamera;
                        Vector2 vTopLeft = -vDrawOffset;

                        // The flash covers the visible area in world units, e.g. a 1280 x 720
                        // camera at zoom 2 gives 640 x 360.
                        Vector2 vSize = pCam.Size / pCam.Zoom;

                        pRenderer.DrawBox(new Rectangle((int)vTopLeft.X,
                                                     (int)vTopLeft.Y,
                                                     (int)vSize.X,
                                                     (int)vSize.Y), Scene2d.Active.FlashColor, 0.02f);
                    }
                }

                foreach (GameObjectData data in GameObject2dList)
                {
                    GameObject2d pGameObject = data.m_gameObject;
                    if (pGameObject.Active)
                    {
                        Priority priority = pGameObject.ObjectPriority;
                        bool bCanBeRendered = i_priorityToRender == priority;

                        // If playfield has no set this objects, check if its of default priority and playfield is default
                        if (!bCanBeRendered && i_priorityToRender == Priority.Unset)
                        {
                            // The Unset pass also draws the five standard priorities; any other
                            // priority appears only in its own pass.
                            if (priority == Priority.BottomMost ||
                                priority == Priority.Bottom ||
                                priority == Priority.Default ||
                                priority == Priority.Top ||
                                priority == Priority.TopMost)
                            {
                                bCanBeRendered = true;
                            }
                        }

                        if (pGameObject.Initialized)
                        {
                            if (bCanBeRendered)
                            {
                                pGameObject.Render();
                            }
                        }
                    }
                }

                pRenderer.End();
                pRenderer.Begin(false, vDrawOffset, 
                                 Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred,
                                 Scene2d.Active.CurrentCamera.RenderViewport,
                                 1.0f);
            }
        }

        public override void RenderDebug()
        {
            base.RenderDebug();

            foreach (GameObjectData data in GameObject2dList)
            {
                GameObject2d pGameObject = data.m_gameObject;

                // Draws every object, including inactive and uninitialised ones.
                pGameObject.RenderDebug();
            }
        }

        public override void RenderEditor()
        {
            base.RenderEditor();

            if (!Hidden)
            {
                foreach (GameObjectData data in GameObject2dList)
                {
                    GameObject2d pGameObject = data.m_gameObject;
                    pGameObject.RenderEditor();
                }
            }
        }

        // Set up your game data, called when your game is starting or restarting
        public override void Reset()
        {
            base.Reset();

            // Remove any unsaveable objects from previous run
            for (int i = GameObject2dList.Count - 1; i >= 0; --i)
            {
                // Unsaveable entries are dropped first so only the remaining objects are reset.
                if (GameObject2dList[i].m_bSaveable == false)
                {
                    GameObject2dList[i].m_gameObject.Uninit();
                    GameObject2dList.RemoveAt(i);
                }
            }

            // Reset all object to their default value
            for (int i = GameObject2dList.Count - 1; i >= 0; --i)
            {
                if (GameObject2dList[i].m_bSaveable == true)
                {
                    GameObject2dList[i].m_gameObject.Reset();
                }
            }
        }

        public GameObjectData CreateObject(string i_sFilename, Vector2 i_vPos)
        {
            GameObjectData data = new GameObjectData(i_sFilename);
            // A template that failed to load gives a null object: no entry is added for it.
            if (data.m_gameObject != null)
            {
                GameObject2dList.Add(data);
                // Re-reads the entry just added, which holds the same object.
                data = GameObject2dList[GameObject2dList.Count - 1];

                data.m_gameObject.Position2D = i_vPos;
                // Position is set before Init and Reset.
                data.m_gameObject.Init();
                data.m_gameObject.Reset();
            }
            return data;
        }

        public void AddGameObject(GameObject2d i_gameObject)
        {
            // No Init here; the next Tick initialises and loads the object if needed.
            GameObject2dList.Add(new GameObjectData(i_gameObject));
        }

        public void RemoveGameObject(GameObject2d i_pGameObject)
        {
            for (int i = 0; i < GameObject2dList.Count; ++i)
            {
                if (GameObject2dList[i].m_gameObject == i_pGameObject)
                {
                    GameObject2dList[i].m_gameObject.Uninit();

                    GameObject2dList.RemoveAt(i);
                    // Stops after the first entry holding the object.
                    break;
                }
            }
        }

        public bool IsNameInUse(GameObject2d i_gameObject, string i_sName)
        {
            // Case-insensitive, and the object itself is skipped so keeping its own name is not a
            // clash.
            for (int i = 0; i < GameObject2dList.Count; ++i)
                if (i_gameObject != GameObject2dList[i].m_gameObject)
                    if (i_sName.ToLower() == GameObject2dList[i].m_gameObject.Name.ToLower())
                        return true;
            return false;
        }

        public string ValidateObjectName(GameObject2d i_gameObject, string i_sName)
        {
            if (i_sName == "")
                return GenerateObjectName(i_gameObject);

            string sName = i_sName;
            if (IsNameInUse(i_gameObject, sName))
            {
                // Adds a three-digit suffix to the original name until it is free, e.g. "Crate"
                // taken gives "Crate_001", then "Crate_002".
                int nCount = 1;
                string sTemp = string.Format("{0}_{1:000}", i_sName, nCount);

                while (IsNameInUse(i_gameObject, sTemp))
                {
                    nCount++;
                    sTemp = string.Format("{0}_{1:000}", i_sName, nCount);
                }

                sName = sTemp;
            }
            return sName;
        }

        public string GenerateObjectName(GameObject2d i_gameObject)
        {
            // Names come from the template file name; objects with an empty file name use their
            // class name.
            string sName = Paris.System.Helper.PathManager.GetFilename(i_gameObject.Filename, true);
            if (sName == "")
                sName = i_gameObject.GetType().Name;

            return ValidateObjectName(i_gameObject, sName);
        }

        public void SortGameObjects()
        {
            // The resulting order is the order used by Tick, PostTick and Render.
            GameObject2dList.Sort(m_objectComparer);
        }

        private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        class GameObjectComparer : IComparer<GameObjectData>
        {
            /// <summary>
            /// Orders by priority, then by Y position with the smaller first, then by name.
            /// </summary>
            public int Compare(GameObjectData first, GameObjectData second)
            {
                // compare the priority first.
                if (first.m_gameObject.ObjectPriority != second.m_gameObject.ObjectPriority)
                {
                    if (first.m_gameObject.ObjectPriority > second.m_gameObject.ObjectPriority)
                        return 1;
                    return -1;
                }

                // do a comarison on the position.
                if (first.m_gameObject.Position.Y != second.m_gameObject.Position.Y)
                {
                    float y = first.m_gameObject.Position.Y;
                    return y.CompareTo(second.m_gameObject.Position.Y);
                }

                // as a last resort, compare on names!
                return first.m_gameObject.Name.CompareTo(second.m_gameObject.Name);
            }
        }
    }
}
