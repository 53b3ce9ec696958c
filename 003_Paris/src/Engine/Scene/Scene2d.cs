/*
 * Runs one 2D game scene: it owns a playfield, its game cameras, an optional HUD, a collision
 * manager, an object pool and a damage display, and drives them through Init, Reset, Tick, Render
 * and Uninit. A static list holds the open scenes, and the last one in it is Active. A scene can
 * name a base scene. Loading the base scene sets a static flag, so the nested Scene2d is never
 * added to that list, and its GameObjectPropertyList setter adds its objects to Active, which is
 * the derived scene. Each object records the scene that owns it, so that saving writes only
 * objects owned by or modified in this scene. Render draws every camera into its own render target
 * and then composes those targets on screen.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Paris.System.Helper;
using NLog;
using System.Collections.Generic;
using System.Linq;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Scene.HUD;
using Paris.Engine.Physic;
using Paris.Engine.System;
using Paris.Engine.System.Helper;
using Paris.Engine.System.Networking;
using Paris.Engine.Damage;
using GameObjectData = Paris.Engine.Graphics.Playfield.GameObjectLayer.GameObjectData;

namespace Paris.Engine.Scene
{
	using System = global::System;

	/// <summary>
	/// A complete scene to load and display
	/// </summary>
	[XmlInclude(typeof(Microsoft.Xna.Framework.Vector3))]
	[XmlInclude(typeof(List<Microsoft.Xna.Framework.Vector2>))]
    [XmlInclude(typeof(List<Paris.Engine.Types.PropertyVector2>))]
	[XmlInclude(typeof(List<Microsoft.Xna.Framework.Vector3>))]
	[XmlInclude(typeof(List<Microsoft.Xna.Framework.Rectangle>))]
	[XmlInclude(typeof(Microsoft.Xna.Framework.Rectangle))]
    public class Scene2d : Paris.Engine.Context.Context
    {
        #region attributes
        static NLog.Logger log = LogManager.GetCurrentClassLogger();
        public const string SCENE2D_DEFAULT_CAMERA = "GameCamera\\GameCamera";

        /// <summary>
        /// Fully transparent black. Reset puts FlashColor back to this value.
        /// </summary>
        public static readonly Microsoft.Xna.Framework.Color SCENE2D_FLASH_OFF = new Microsoft.Xna.Framework.Color(0, 0, 0, 0);

        // pool of scenes for managing all the properties
        static List<Scene2d> ms_opennedScenes = new List<Scene2d>();

        //////// METHODS AND PROPERTIES FOR BASE SCENE ////////
        string m_sPlayfieldPath = "";

        /// <summary>
        /// Get, Set path to the playfield to use
        /// </summary>
        [FilePath("2d\\Level\\Playfield\\", "JSON (.json)|*.json")]
        [System.ComponentModel.DefaultValue("")]
        public string PlayfieldPath
        {
            get { return m_sPlayfieldPath; }
            set
            {
                // Assigning the path the scene already has does nothing, so only a real change
                // swaps the playfield. SetPlayfieldPath stores a path without any reload.
                if (m_sPlayfieldPath != value)
                {
                    m_sPlayfieldPath = value;
                    LoadPlayfield();
                }
            }
        }

        /// <summary>
        /// Each camera render target is drawn with this as the renderer's clear color. The
        /// ClearColor override below stays black.
        /// </summary>
        Microsoft.Xna.Framework.Color m_backgroundColor = Microsoft.Xna.Framework.Color.Black;
        /// <summary>
        /// Get, Set scene's background color
        /// </summary>
        public Microsoft.Xna.Framework.Color BackgroundColor
        {
            get { return m_backgroundColor; }
            set { m_backgroundColor = value; }
        }

        GameObjectPoolManager m_poolManager = new GameObjectPoolManager();
        List<GameCamera2d> m_gameCameras = new List<GameCamera2d>();
        /// <summary>
        /// -1 renders every playfield layer. Any value of 0 or more makes Render draw only that
        /// layer.
        /// </summary>
        int m_transparencyLayer = -1;
        CollisionManager m_collisionManager = new CollisionManager();

        /// <summary>
        /// Outside editor mode, Render adds this to the current camera's shake offset to get the
        /// renderer offset.
        /// </summary>
        Microsoft.Xna.Framework.Vector2 m_vOffset = new Microsoft.Xna.Framework.Vector2(0.0f, 0.0f);
        Microsoft.Xna.Framework.Color m_flashColor = SCENE2D_FLASH_OFF;

        /// <summary>
        /// Type of the current level
        /// </summary>
        public enum LevelType
        {
            /// <summary>
            /// TestEveryoneReady waits for players only in Level. Every other type counts as ready
            /// at once.
            /// </summary>
            Level = 0,
            HQ,
            None,
            HuntingGrounds
        };

        /// <summary>
        /// None makes TestEveryoneReady succeed at once, because it is not Level.
        /// </summary>
        LevelType m_levelType = LevelType.None;

        string m_sBaseScene = "";

        Playfield m_playfield;

        /// <summary>
        /// Get, Set the Playfield object
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public Playfield Playfield
        {
            get { return m_playfield; }
            set { m_playfield = value; }
        }

        /// <summary>
        /// Get, Set the Path to the base scene filename
        /// </summary>
        [FilePath("2d\\Level\\Scene2d\\", "JSON (.json)|*.json")]
        public string BaseScene
        {
            get { return m_sBaseScene; }
            set
            {
                // Unlike PlayfieldPath, this always reloads, even when the value is the same.
                // LoadBaseScene first drops every object owned by a base scene, so a reload does
                // not duplicate them.
                m_sBaseScene = value;
                LoadBaseScene();
            }
        }

        /// <summary>
        /// Get, Set the type of level currently loaded
        /// </summary>
        [System.ComponentModel.Description("Type of level for intro and outro")]
        [System.ComponentModel.TypeConverterAttribute(typeof(EnumTypeConverter))]
        [EnumType(typeof(LevelType))]
        [System.ComponentModel.Category("Info")]
        public LevelType TypeOfLevel
        {
            set { m_levelType = value; }
            get { return m_levelType; }
        }

        /// <summary>
        /// Get, Set overall scene offset
        /// </summary>
        public Microsoft.Xna.Framework.Vector2 Offset
		{
			get { return m_vOffset; }
			set { m_vOffset = value; }
		}

        #region Editor

        /// <summary>
        /// Reset clears it, Tick updates it once per frame, and Render draws it once per camera
        /// using the camera index.
        /// </summary>
        DamageDisplay m_dmgDisplay = new DamageDisplay();

        // used to save and load game object properties
        [Serializable]
        [XmlRoot("GOPropertyList")]
        public class GOPropertyList
        {
            /// <summary>
            /// The list is created here so that a deserialized instance never has a null Items
            /// list.
            /// </summary>
            public GOPropertyList()
            {
                Items = new List<GameObjectInfo>();
            }

            /// <summary>
            /// With XmlElement on the list, each entry is written as a repeated GameObjectInfo
            /// element directly under GOPropertyList, with no wrapper element.
            /// </summary>
            [XmlElement("GameObjectInfo")]
            public List<GameObjectInfo> Items { get; set; }
        }

        /// <summary>
        /// One saved object: its Id, class name, template reference (ObjectXML) and its
        /// instance-scope property values.
        /// </summary>
        [Serializable]
        public class GameObjectInfo
        {
            public System.Guid Id;
            public string ClassName;
            /// <summary>
            /// Filled from m_sGameObjectTemplate. On load it is first resolved as a type name, and
            /// if that fails it is passed to GameObjectData as a template.
            /// </summary>
            public string ObjectXML;
            public List<PropertyData> InstanceOptions = new List<PropertyData>();
            public GameObjectInfo()
            {
                InstanceOptions = new List<PropertyData>();
            }
        }

        // List of Template GameObject(the Template of THE RENDERER if you want)
		List<GameObjectData> m_gameobjects = new List<GameObjectData>();

        /// <summary>
        /// Persistent save list. The getter updates its entries in place, and RemoveGameObject
        /// deletes the entry of a removed object.
        /// </summary>
        GOPropertyList m_gameObjectsToSave = new GOPropertyList();

        /// <summary>
        ///  List of Every Objects and their Instance in the Scene2d
        /// </summary>
        // used to save and load game object properties
        // List of instance the scene implements
        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public List<GameObjectData> GameObject2dList
        {
            get { return m_gameobjects; }
            set { m_gameobjects = value; }
        }

        /// <summary>
        /// Gets the game object definitions, used by the editor
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public GOPropertyList GameObjectPropertyList
        {
            // Builds the save data from GameObject2dList, reusing entries by Id so that repeated
            // reads do not add duplicates.
            get
            {
                // Use the game objects list in the scene2d as a reference:
                foreach(GameObjectData god in GameObject2dList)
                {
                    // Objects that are not saveable are skipped, and an entry they already have is
                    // left as it was.
                    if(god.m_bSaveable)
                    {
                        // An object that a base scene owns and that was not changed here is left
                        // out. Base scene content therefore is not copied into the derived scene's
                        // file.
                        if (god.m_sSceneOwner == "" || god.m_bHasModifiedInstanceInThisScene)
                        {
                            var objectsList = m_gameObjectsToSave.Items;
                            var objects = objectsList.Where(x => x.Id == god.m_gameObject.Id).FirstOrDefault();
                            if (objects == null)
                            {
                                objects = new GameObjectInfo();
                                objects.Id = god.m_gameObject.Id;
                                m_gameObjectsToSave.Items.Add(objects);
                            }

                            // save the class name as well, that means a non-templatized gameobject can be added to the scene2d
                            objects.ClassName = god.m_gameObject.ClassName;
                            objects.ObjectXML = god.m_sGameObjectTemplate;
                            objects.InstanceOptions = god.m_gameObject.GetProperties(GameObjectAttributes.PropertyScope.Instance, true);
                        }
                    }
                }

                // Always the same list instance, holding entries from every earlier read, minus
                // those removed by RemoveGameObject.
                return m_gameObjectsToSave;
            }
            // accesses the list of game object infos to be saved
            set
            {
                // Applies saved entries to Active, not necessarily to this instance. While a base
                // scene loads, Active is the derived scene, so the base scene's objects land
                // there.
                var goos = value;
                foreach (GameObjectInfo goo in goos.Items)
                {
                    bool bFound = false;
                    GameObjectData god = null;

                    // A class name containing "Camera" or "PlayerSpawner" is matched through its
                    // saved "Name" property value. Every other object is matched by its Id.
                    if (!goo.ClassName.Contains("Camera") && !goo.ClassName.Contains("PlayerSpawner"))
                    {
                        god = Active.GetGameObjectDataByID(goo.Id);
                    }
                    else
                    {
                        // Scans the saved instance options for the one named "Name" and looks that
                        // name up in Active.
                        for (int i = 0; i < goo.InstanceOptions.Count && !bFound; ++i)
                        {
                            if (goo.InstanceOptions[i].Name == "Name")
                            {
                                god = Active.GetGameObjectDataByName((string)(goo.InstanceOptions[i].PropertyValue));
                            }
                        }
                    }
                    // With no existing match, a new GameObjectData is built from ObjectXML, as a
                    // type if Helpers.GetType resolves it and as a template otherwise.
                    if (god == null)
                    {
                        // create GameObject
                        Type t = Helpers.GetType(goo.ObjectXML);

                        if (t != null)
                        {
                            god = new GameObjectData(t);
                        }
                        else
                        {
                            god = new GameObjectData(goo.ObjectXML);
                        }
                    }
                    else
                        bFound = true;
                    

                    // A null m_gameObject is only logged, and that entry is then skipped.
                    if (god.m_gameObject != null)
                    {
                        // Only newly built objects are added to Active's list. They are registered
                        // with the saved Id, so the same Id is written on the next save.
                        if (!bFound)
                        {
                            // register gameobject to scene2d
                            Active.GameObject2dList.Add(god);
                            god.m_gameObject.Register(goo.Id);
                        }

                        // set properties on the instance
                        god.m_gameObject.InitProperties(goo.InstanceOptions);

						// if we are saving the whole file to update it after an editor change
						// we need to know which gameobjects have been modified so that they
						// are the only ones to be saved
                        // this prevents modifications in the base scene2d to be saved to derivate scenes,
                        // and the other way around
                        if (ms_sceneBeingLoaded == "" || (bFound && god.m_sSceneOwner == ""))
						{
							// An empty ms_sceneBeingLoaded means a top-level load or an editor
							// change, and then every touched object is flagged. During a base
							// scene load, only an object that already existed with no owner is
							// flagged.
							god.m_bHasModifiedInstanceInThisScene = true;
						}

                        // save the current file path
                        if (god.m_sSceneOwner == "" || ms_sceneBeingLoaded != "")
                        {
                            // While a base scene loads, the owner becomes that base scene's path.
                            // At top level an object keeps its existing owner: an object from base
                            // "A" that is edited here stays owned by "A" but is flagged, so the
                            // getter still saves it.
                            god.m_sSceneOwner = ms_sceneBeingLoaded;
                        }
                    }
                    else
                    {
                        log.Error("Scene2d's internal game object is null.");
                    }
                }
            }
        }
        #endregion //Editor

        // Static helper values for loading the base scene
        static string ms_sceneBeingLoaded = "";
        /// <summary>
        /// True while LoadBaseScene runs. The constructor then does not add the scene to the open
        /// list, and LoadPlayfield does nothing.
        /// </summary>
        public static bool ms_loadingBaseScenes = false;
        public static bool LoadingBaseScenes { get { return ms_loadingBaseScenes; } }

        #endregion

        #region methods and properties
        /// <summary>
        /// Latched: once TestEveryoneReady sets it to true, nothing in this class sets it back to
        /// false.
        /// </summary>
        bool m_bEveryoneReady = false;
        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public bool Ready { get { return m_bEveryoneReady; } }

        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public static Scene2d Active
        {
            get
            {
                if (ms_opennedScenes.Count > 0)
                {
                    // The most recently added open scene, or null when none is open.
                    return ms_opennedScenes[ms_opennedScenes.Count - 1];
                }
                return null;
            }
        }

        /// <summary>
        /// Shared by all scenes, and emptied on each scene Init.
        /// </summary>
        static List<MinimapOverride> ms_minimapOverride = new List<MinimapOverride>();

        [XmlIgnore]
		[System.ComponentModel.Browsable(false)]
        public static List<MinimapOverride> MinimapOverride { get { return ms_minimapOverride; } }
        
        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public bool IsActive { get { return Active == this; } }

        [XmlIgnore]
		[System.ComponentModel.Browsable(false)]
        public static int OpennedScenes { get { return ms_opennedScenes.Count; } }

        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public GameObjectPoolManager PoolManager { get { return m_poolManager; } }

        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public DamageDisplay DmgDisplay { get { return m_dmgDisplay; } }

        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public CollisionManager CollisionManager { get { return m_collisionManager; } }

        /// <summary>
        /// Null when HUDType is empty. Every HUD call in this class checks for null first.
        /// </summary>
        GameHUD m_hud = null;

        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public bool Paused
        {
            // Without a HUD the scene is never paused, and setting Paused is ignored.
            get { return m_hud != null && m_hud.Paused; }
            set { if(m_hud != null) m_hud.Paused = value; }
        }

        #region Editor
        /// <summary>
        /// access the HUD
        /// </summary>
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public GameHUD HUD { get { return m_hud; } }

        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public int TransparencyLayer { get { return m_transparencyLayer; } set { m_transparencyLayer = value; } }

        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public Microsoft.Xna.Framework.Color FlashColor { get { return m_flashColor; } set { m_flashColor = value; } }
        
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public override Microsoft.Xna.Framework.Color ClearColor
        {
            // Render still clears the camera targets with BackgroundColor. Only this context-level
            // value is forced to black.
            get
            {
                // always use black as the background (for render targets)
                return Microsoft.Xna.Framework.Color.Black;
            }
        }
        
        [System.ComponentModel.TypeConverterAttribute(typeof(HUDTypeConverter))]
        public string HUDType
        {
            // The returned value ends in ", Paris" so that the setter can resolve the type again
            // through Helpers.GetType.
            get
            {
                if (m_hud != null)
                {
                    Type t = m_hud.GetType();
                    return t.FullName + ", Paris";
                }
                return "";
            }
            set
            {
                // The old HUD is uninitialized before it is replaced or cleared.
                if (m_hud != null)
                {
                    m_hud.Uninit();
                    m_hud = null;
                }
                if (value != "")
                {
                    Type t = Helpers.GetType(value);
                    // The HUD is created through its default constructor. Outside the editor it
                    // stays uninitialized until Init, which initializes it only if it is not yet
                    // initialized.
                    m_hud = (GameHUD)Activator.CreateInstance(t);
                    
                    if (ContextManager.Singleton.EditorMode)
                    {
                        m_hud.Init();
                    }
                }
            }
        }
        #endregion //Editor
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public List<GameCamera2d> GameCameras { get { return m_gameCameras; } }

        [XmlIgnore]
        public GameCamera2d CurrentCamera
        {
            get
            {
                // Indexed by m_iCurrentCamera. Render moves that index through every camera and
                // leaves it at 0, so outside Render this returns the first camera.
                if (GameCameras.Count > 0)
                {
                    return GameCameras[m_iCurrentCamera];
                }
                return null;
            }
        }

        /// <summary>
        /// Reset holds this at false while it runs and sets it to true at the end. Init also clears
        /// it, before its own Reset call.
        /// </summary>
        bool m_bStarted = false;
        [XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public bool Started { get { return m_bStarted; } }
        bool m_bInitialized = false;
        bool m_Disposed = false;
        #endregion

        /// <summary>
        /// A scene built while a base scene loads is kept out of the open list, so it never becomes
        /// Active.
        /// </summary>
        public Scene2d()
		{
            if (!ms_loadingBaseScenes)
            {
                ms_opennedScenes.Add(this);
            }
		}

		protected override void Dispose(bool dispose)
		{
			base.Dispose(dispose);
			
			if (m_Disposed && m_bInitialized)
			{
				Uninit();
			}
		}
		
		/// <summary>
		/// Order matters here. The playfield must be loaded and initialized before the camera
		/// check, because its game objects create the cameras. A default camera is created only if
		/// none was added. Reset runs last, after the HUD is ready.
		/// </summary>
		public override void Init()
        {
            m_bStarted = false;
            // The constructor has already added the scene unless it was built as a base scene.
            // This check avoids adding it twice.
            if (!ms_opennedScenes.Contains(this))
            {
                ms_opennedScenes.Add(this);
            }
            base.Init();

            // init other parts of the scene2d

            CollisionManager.Init();

            m_poolManager.Init();

            // load information
            if (Playfield == null)
            {
                LoadPlayfield();
            }
            // we must Init because playfield contains game objects that initialize the camera
            Playfield.Init();

            

            // if no camera was initialized, create a new one
            if (GameCameras.Count == 0)
            {
                // create default camera
                Playfield.GOLayer.CreateObject("2d\\Actor2d\\GameCamera\\GameCamera", Microsoft.Xna.Framework.Vector2.Zero);
            }

            // The HUDType setter already initializes the HUD in editor mode, so this only
            // initializes a HUD that is not yet initialized.
            if (m_hud != null && !m_hud.Initialized)
            {
                m_hud.Init();
            }


            MinimapOverride.Clear();
            // Uninit removes this handler. Each Init without a matching Uninit would add it again.
            Renderer.Singleton.GraphicsDevice.DeviceReset += GraphicsDeviceReset;

            Reset();

            m_bInitialized = true;
        }

        public void InitGameObjects()
        {
           
        }

        /// <summary>
        /// UpdateCameras reads Renderer.ScreenSize, so the split-screen views are laid out again
        /// after a device reset.
        /// </summary>
        void GraphicsDeviceReset(object sender, EventArgs e)
        {
            UpdateCameras();
        }

		/// <summary>
		/// A range of 0 or less shakes every camera. Otherwise only cameras whose centre is closer
		/// than the range shake: with range 100, a camera 60 away shakes and one 150 away does not.
		/// </summary>
		public void ApplyGeneralCameraShakeInRange(Microsoft.Xna.Framework.Vector2 i_vPos, float i_fRange, Microsoft.Xna.Framework.Vector2 i_vInitialShake, float i_fDuration)
        {
			foreach (GameCamera2d camera in GameCameras)
			{
				Microsoft.Xna.Framework.Vector2 cameraPos = camera.CenterPos;
				Microsoft.Xna.Framework.Vector2 vDistance = cameraPos - i_vPos;
				// only shake if the distance is within the range of the source, or if 
				// range is -1
				if(i_fRange <= 0 || i_fRange > vDistance.Length())
					camera.ApplyCameraShake(i_vInitialShake, i_fDuration);
			}
        }

		/// <summary>
		/// Applies the camera shake.
		/// </summary>
		/// <param name="i_vInitialShake">I v initial shake.</param>
		/// <param name="i_fDuration">I f duration.</param>
		public void ApplyGeneralCameraShake(Microsoft.Xna.Framework.Vector2 i_vInitialShake, float i_fDuration)
        {
			foreach (GameCamera2d camera in GameCameras)
			{
                camera.ApplyCameraShake(i_vInitialShake, i_fDuration);
			}
        }

        #region Editor
        /// <summary>
        /// Load playfield data
        /// </summary>
        public override void Load()
        {
            // The HUD loads after the playfield, because it depends on the game cameras that the
            // playfield's objects create.
            base.Load();
            
            Playfield.Load();

            // the hud relies on game camera2d... has to be loaded at the end, cannot just be init'ed
            if(m_hud != null)
            {
                m_hud.Load();
            }
        }

        public override void Reset()
        {
            // Started is false while the playfield, HUD, flash, damage display and collisions
            // reset, and becomes true only when all of them are done.
            m_bStarted = false;
            base.Reset();

            m_playfield.Reset();
            if (m_hud != null) m_hud.Reset();

            FlashColor = SCENE2D_FLASH_OFF;

            m_dmgDisplay.Reset();

            CollisionManager.Reset();
            m_bStarted = true;
        }

        bool TestEveryoneReady()
        {
            // Once true, the result is returned without checking again.
            if (m_bEveryoneReady)
                return m_bEveryoneReady;

            // True when the level type is not Level, when every player is ready, or when there is
            // no network connection. Example: an online Level waits for players, while an offline
            // Level or an HQ level goes ahead at once.
            m_bEveryoneReady = (TypeOfLevel != LevelType.Level) || PlayerManager.Singleton.IsEveryoneReady() || !NetworkManager.Singleton.IsConnected;
            return m_bEveryoneReady;
        }

        /// <summary>
        /// When paused, only the HUDs of the game cameras tick. When not paused, the playfield
        /// ticks, and collisions and PostTick wait for readiness. The main HUD, camera positions
        /// and damage display update every frame in either case.
        /// </summary>
        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            bool bEveryoneIsReady = TestEveryoneReady();

            if (!Paused)
            {
                m_playfield.Tick(i_fDeltaTime);

                if (bEveryoneIsReady)
                {
                    CollisionManager.Tick(i_fDeltaTime);
                    CollisionManager.DoAttackBoxCollision(GameObject2dList);
                }
            }
            else
            {
                foreach (GameCamera2d gamecam in GameCameras)
                {
                    if (gamecam.HUD != null)
                        gamecam.HUD.Tick(i_fDeltaTime);
                }
            }

            if (m_hud != null)
            {
                m_hud.Tick(i_fDeltaTime);
            }

            if (bEveryoneIsReady && !Paused)
            {
                m_playfield.PostTick(i_fDeltaTime);
            }

			foreach (GameCamera2d gamecam in GameCameras)
			{
				gamecam.UpdatePos(i_fDeltaTime);
			}

            m_dmgDisplay.Tick(i_fDeltaTime);
        }

        public void AddCamera(GameCamera2d i_camera)
        {
            // A camera already in the list is not added twice, but the layout is still computed
            // again.
            if (!m_gameCameras.Contains(i_camera))
            {
                m_gameCameras.Add(i_camera);
            }
            UpdateCameras();
        }

        public void RemoveCamera(GameCamera2d i_camera)
        {
            // Removing a camera that is not in the list changes nothing except running the layout
            // again.
            m_gameCameras.Remove(i_camera);
            UpdateCameras();
        }

        public static void FlushOpenScenes()
        {
            // Empties the list without calling Uninit on the scenes, so afterwards Active is null.
            ms_opennedScenes.Clear();
        }

        public override void RegainFocus()
        {
            base.RegainFocus();

            foreach(GameObjectData gor in GameObject2dList)
            {
				gor.m_gameObject.RegainFocus();
            }

            if(m_hud != null)
            {
                m_hud.RegainFocus();
            }
            // A PostTick with a zero delta runs once as the scene regains focus.
            m_playfield.PostTick(0.0f);
        }

        public override void LoseFocus()
        {
            base.LoseFocus();

            foreach (GameObjectData gor in GameObject2dList)
            {
                gor.m_gameObject.LoseFocus();
            }

            if (m_hud != null)
            {
                m_hud.LoseFocus();
            }
        }

        /// <summary>
        /// end
        /// </summary>
        public override void Uninit()
        {
            base.Uninit();

            if (m_hud != null) m_hud.Uninit();

            Playfield.Uninit();

            m_poolManager.Uninit();
            
            // The music stops when exactly one scene is open. This is checked before this scene
            // removes itself from the list.
            if(ms_opennedScenes.Count == 1)
            {
                AudioManager.Singleton.PlayMusic("", false, false);
            }

            CollisionManager.Uninit();
            ms_opennedScenes.Remove(this);

            foreach (GameObjectData gor in GameObject2dList)
            {
                gor.m_gameObject.Uninit();
            }
            
            Renderer.Singleton.GraphicsDevice.DeviceReset -= GraphicsDeviceReset;
        }

        public void SetPlayfieldPath(string i_sNewPath)
        {
            // Sets the path without loading a playfield, unlike the PlayfieldPath setter.
            m_sPlayfieldPath = i_sNewPath;
        }

        public Microsoft.Xna.Framework.Vector2 GetMousePosition()
        {
            Microsoft.Xna.Framework.Vector2 mousePosition = Paris.System.Input.InputManager.Singleton.GetMousePosition();

            if (GameCameras.Count > 0)
            {
                // Adding the current camera's position turns the screen mouse position into scene
                // coordinates. Without cameras it stays in screen coordinates.
                mousePosition += CurrentCamera.Position2D;
            }
            return mousePosition;
        }

        /// <summary>
        /// finds an object with the corresponding name
        /// </summary>
        /// <param name="i_sName"></param>
        /// <returns></returns>
        public GameObject2d FindObject(string i_sName)
        {
            // Returns the first object whose name matches, or null.
            foreach (GameObjectData gameobject in GameObject2dList)
            {
                if (i_sName == gameobject.m_gameObject.Name)
                {
                    return gameobject.m_gameObject;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Loades a playfield from a given path, or create a new one if anonymous
        /// </summary>
        void LoadPlayfield()
        {
            // we don't want the sub levels loading a playfield
            if (!ms_loadingBaseScenes)
            {
                // The current object layer is kept, so that the scene's objects survive a
                // playfield swap.
                GameObjectLayer goLayer = null;

                if (Playfield != null)
                {
                    goLayer = Playfield.GOLayer;
                }

                // An empty path makes an anonymous playfield with its own layers.
                if (m_sPlayfieldPath == "")
                {
                    // instantiate an anonymous playfield

                    Playfield = new Playfield(true);
                    Playfield.InitLayers();
                }
                else
                {
                    // always add the zjson extension
                    string path = PathManager.AddContentManagerPath(m_sPlayfieldPath) + ".zjson";
                    
                    // load the Playfield again
                    var ctx = ContextManager.Singleton;
                    // ContextManager loads the content from the path as stored, without an
                    // extension.
                    Playfield = ctx.LoadContent<Playfield>(m_sPlayfieldPath);
                        
                }

                // put back the goLayer
                if (goLayer != null)
                {
                    // The first GameObjectLayer in the new playfield is replaced by the old one.
                    // Setting goLayer to null ends the loop after one swap. If the new playfield
                    // has no such layer, the old layer is not put back.
                    for (int i = 0; i < Playfield.LayerList.Count && goLayer != null; ++i)
                    {
                        if ((Playfield.LayerList[i]) is GameObjectLayer)
                        {
                            Playfield.LayerList[i] = goLayer;
                            goLayer = null;
                        }
                    }
                }

                if (Playfield != null)
                {
                    // Layers are initialized again after the swap, so the layer that was put back
                    // is set up inside the new playfield.
                    Playfield.InitLayers();
                }
            }
        }

        private void LoadBaseScene()
        {
            // we don't want to load yet another base scene in the case of an Editor Save for instance
            bool bPrevState = ms_loadingBaseScenes;
            // The previous value is saved and restored at 854, so nested base scenes keep the
            // outer scene's flag correct.
            ms_loadingBaseScenes = true;
            string path = PathManager.AddContentManagerPath(m_sBaseScene) + ".zjson";

            bool bFileExists = true;

            Scene2d scene = null;

            // remove references to the scene from all objects
            for(int i = GameObject2dList.Count - 1; i >= 0; --i)
            {
                // Removes every object that some base scene owns. The loop runs from the end, so
                // entries not yet visited keep their indices if removal shrinks the list.
                if( GameObject2dList[i].m_sSceneOwner != "" )
                {
                    RemoveGameObject( GameObject2dList[i].m_gameObject );
                }
            }

            if (m_sBaseScene != "" && bFileExists)
            {
                var sceneBeingLoadedSave = ms_sceneBeingLoaded;
				// While the base scene deserializes, its GameObjectPropertyList setter marks new
				// objects as owned by this path. The outer value is restored at 847.
				ms_sceneBeingLoaded = m_sBaseScene;

                // The loaded scene is not in the open list, so its objects are applied to Active,
                // which is this scene.
                scene = ContextManager.Singleton.LoadContent<Scene2d>(m_sBaseScene);

                // init it if it was already initialized
                if ( m_bInitialized )
                {
					// Objects added after this scene was initialized still need Init and Load.
					// Objects already initialized are skipped.
					foreach(GameObjectData god in GameObject2dList)
					{
						if(!god.m_gameObject.Initialized)
						{
							god.m_gameObject.Init();
							god.m_gameObject.Load();
						}
					}
				}

				ms_sceneBeingLoaded = sceneBeingLoadedSave;
            }
            else
            {
                // Also clears the stored path when it was already empty.
                m_sBaseScene = "";
            }

            ms_loadingBaseScenes = bPrevState;

            // assign the playfield path here right after we have loaded
            if (scene != null)
            {
                // The base playfield path is inherited only when this scene has none. This runs
                // after the flag is restored, so the setter's LoadPlayfield really loads it.
                if (PlayfieldPath == "")
                {
                    PlayfieldPath = scene.PlayfieldPath;
                }
            }
        }

        public GameObject2d GetGameObject2d(int index)
        {
            // No bounds check. An index outside the list throws from the List indexer.
            return GameObject2dList[index].m_gameObject;
        }

        /// <summary>
        /// Find an object in scene2d with this name in it
        /// </summary>
        /// <returns></returns>
        public GameObject2d GetGameObject2dByName(string i_sName)
        {
            foreach (GameObjectData gameobject in GameObject2dList)
            {
                // Returns the first name match, or null.
                if (gameobject.m_gameObject.Name == i_sName)
                {
                    return gameobject.m_gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Find an object in scene2d with this name in it
        /// </summary>
        /// <returns></returns>
        public GameObjectData GetGameObjectDataByName(string i_sName)
        {
            foreach (GameObjectData gameobject in GameObject2dList)
            {
                // Same match rule as GetGameObject2dByName, but returns the data wrapper.
                if (gameobject.m_gameObject.Name == i_sName)
                {
                    return gameobject;
                }
            }
            return null;
        }

        /// <summary>
        /// Find an object using its ID in the scene2d
        /// </summary>
        /// <param name="i_sGuid"></param>
        /// <returns></returns>
        public GameObjectData GetGameObjectDataByID(Guid i_sGuid)
        {
            foreach (GameObjectData gameobject in GameObject2dList)
            {
                // Matches on the game object's Id. Returns the first hit, or null.
                if (gameobject.m_gameObject.Id == i_sGuid)
                {
                    return gameobject;
                }
            }
            return null;
        }
        #endregion //Editor

        /// <summary>
        /// Used as the loop index by Render and read by CurrentCamera.
        /// </summary>
        int m_iCurrentCamera = 0;

        /// <summary>
        /// Two passes. The first draws each camera's world, HUD and debug output into that camera's
        /// render target at game scale 1. The second restores the renderer state and draws each
        /// target at its view rectangle, then the split lines and the main HUD.
        /// </summary>
        public override void Render()
        {
            Renderer renderer = Renderer.Singleton;
            
            // Ends any open batch before render targets are switched.
            renderer.End();

            // The game scale is saved and restored at 997. Render targets are drawn at scale 1.
            float fScale = renderer.GameScale;
            
            renderer.GameScale = 1.0f;

            var currentClear = renderer.ClearColor;

            renderer.ClearColor = BackgroundColor;

            for(m_iCurrentCamera = 0; m_iCurrentCamera < GameCameras.Count; m_iCurrentCamera++)
            {
                CurrentCamera.StartRender();

                // Transparency Rendering (The Rendermask)
                renderer.SetRenderTarget(CurrentCamera.RenderTarget, CurrentCamera.RenderProjection);
                // Translating by the negative camera position puts the camera's view of the world
                // into the target.
                renderer.Begin(true, -CurrentCamera.Position2D, Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred, CurrentCamera.RenderViewport, 1.0f);

                // We don't wan't to apply global offset when in the levelEditor
                if (!ContextManager.Singleton.EditorMode)
                {
                    renderer.Offset = Offset + CurrentCamera.ShakeOffset;
                }

                // When a transparency layer is set, only that layer is drawn, which makes the
                // render mask.
                if (m_transparencyLayer >= 0)
                {
                    m_playfield.Render(m_transparencyLayer);
                }
                else
                {
                    m_playfield.Render();
                }

                // renders damage display after playfield
                m_dmgDisplay.Render(m_iCurrentCamera);

                if(ContextManager.Singleton.EditorMode)
                {
                    Playfield.RenderEditor();
                }
                
                renderer.End();



                // render HUD into the render target as well (but unscaled)
                renderer.Begin(false, Microsoft.Xna.Framework.Vector2.Zero, CurrentCamera.RenderViewport, 1.0f);
                // The HUD is drawn with no camera translation, so it stays fixed on the camera's
                // view.
                if (m_hud != null)
                {
                    m_hud.RenderMainHUDForCamera();
                }
                CurrentCamera.RenderHUD();

                // Debug output starts a new batch with the camera translation and shake offset, so
                // collision and playfield debug shapes line up with the world.
                if (ContextManager.Singleton.ShowDebugInfo)
                {
                    renderer.End(false);
                    
                    if (!ContextManager.Singleton.EditorMode)
                    {
                        renderer.Offset = Offset + CurrentCamera.ShakeOffset;
                    }

                    renderer.Begin(false, -CurrentCamera.Position2D, CurrentCamera.RenderViewport, 1.0f);
                    RenderDebugInfo();
                }
                renderer.End(true);
            }

            // RENDER FROM RENDER TARGETS
            renderer.ClearColor = currentClear;
            renderer.GameScale = fScale;
            
            // The composition pass starts with no translation, and the offset is cleared at 1001,
            // so the targets land at screen positions.
            renderer.Begin(true, Microsoft.Xna.Framework.Vector2.Zero);

            renderer.Offset = Microsoft.Xna.Framework.Vector2.Zero;

            base.Render();

            // The render-target loop above left the index at GameCameras.Count.
            m_iCurrentCamera = 0;
            // Drawn before the camera targets, so it appears behind them. The index is reset just
            // before, so CurrentCamera is valid inside it.
            RenderUnderGame();
            // Each view rectangle is divided by Renderer.TotalScale. With TotalScale 2, a view at
            // X 960 with width 960 is passed as 480 and 480.
            for (m_iCurrentCamera = 0; m_iCurrentCamera < GameCameras.Count; m_iCurrentCamera++)
            {
                // First draw the Game scene
                // render target is scaled down to take the whole game frame
                renderer.DrawTexture(CurrentCamera.RenderTarget,
                                    Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Vector2.Zero,
                                    new Microsoft.Xna.Framework.Vector2(CurrentCamera.RenderView.X, CurrentCamera.RenderView.Y) / Renderer.Singleton.TotalScale,
                                    new Microsoft.Xna.Framework.Vector2(CurrentCamera.RenderView.Width, CurrentCamera.RenderView.Height) / Renderer.Singleton.TotalScale,
                                    Microsoft.Xna.Framework.Color.White);
            }

            // Render Game HUD through game cameras
            RenderCameraGrid();
            // Puts the index back on the first camera for code that reads CurrentCamera after
            // Render.
            m_iCurrentCamera = 0;
            if (m_hud != null)
            {
                // The main HUD is drawn over the composed game only outside the editor.
                if (!ContextManager.Singleton.EditorMode)
                {
                    m_hud.Render();
                }
            }
            
		}

        void RenderUnderGame()
        {
            
            if (m_hud != null)
            {
                m_hud.RenderUnderGame();
            }
        }

		public override void RenderOverDrapes()
		{
			base.RenderOverDrapes();
			
			if (m_hud != null)
            {
                m_hud.RenderOverDrapes();
            }
		}

		/// <summary>
		/// Draws the collision debug output first, then the playfield debug output when a playfield
		/// exists.
		/// </summary>
		public void RenderDebugInfo()
		{
			CollisionManager.RenderDebug();
			
			if (m_playfield != null)
            {
                m_playfield.RenderDebug();
			}
		}

		/// <summary>
        /// creates a game object in the game object layer and returns its data
        /// </summary>
        public GameObjectData CreateObject(string i_sFilename, Microsoft.Xna.Framework.Vector2 i_vPos) 
        {
            // Returns null when the playfield has no object layer.
            GameObjectLayer goLayer = Playfield.GOLayer;
            if (goLayer != null)
            {
                return goLayer.CreateObject(i_sFilename,  i_vPos);
            }
            return null;
        }
        
        /// <summary>
        /// Adds an already built object to the scene's object list, as it is (no Init).
        /// </summary>
        public void AddGameObject(GameObjectData i_gameObjectData)
        {
            // No Init and no duplicate check. The caller handles both.
            GameObject2dList.Add(i_gameObjectData);
        }

        /// <summary>
        /// The scene's objects of type T (or deriving from it), in list order.
        /// </summary>
        public IEnumerable<T> GetGameObjectsOfType<T>() where T : class
        {
            // OfType drops objects of other types and null entries.
            return GameObject2dList.Select(data => data.m_gameObject).OfType<T>();
        }

        /// <summary>
        /// True when one of the scene's cameras sees part of the zone.
        /// </summary>
        public bool IsVisibleOnScreen(Microsoft.Xna.Framework.Rectangle i_zone)
        {
            // True as soon as one camera's screen zone overlaps the zone. With no cameras the
            // result is false.
            foreach (GameCamera2d camera in GameCameras)
            {
                Microsoft.Xna.Framework.Rectangle screenZone = camera.GetScreenZone();
                if (screenZone.Intersects(i_zone) || screenZone.Contains(i_zone))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes a game object from the game object layer
        /// </summary>
        /// <param name="i_pGameObject">The game object to remove</param>
        public void RemoveGameObject(GameObject2d i_pGameObject)
        {
            // Its saved entry goes too, so saving again does not write the removed object back.
            m_gameObjectsToSave.Items.RemoveAll(x => x.Id == i_pGameObject.Id);
            // The object is removed from the playfield's object layer when there is one.
            GameObjectLayer goLayer = Playfield.GOLayer;
            if(goLayer != null)
            {
                goLayer.RemoveGameObject(i_pGameObject);
            }
        }

        /// <summary>
        /// One camera fills the screen at zoom 1. With more than one, each view is half the screen
        /// width and half its height at zoom 0.5, and outside the editor the zoom is applied.
        /// </summary>
        public void UpdateCameras()
        {
            Microsoft.Xna.Framework.Vector2 vOffset = Microsoft.Xna.Framework.Vector2.Zero;

            float fZoom = GameCameras.Count > 1 ? 0.5f : 1.0f;
            Microsoft.Xna.Framework.Vector2 vScreenSize = Renderer.Singleton.ScreenSize;
            float fWidth = vScreenSize.X;
            float fHeight = vScreenSize.Y;

            if(GameCameras.Count > 1)
            {
                fHeight /= 2;
                fWidth /= 2;
            }

            for (int i = 0; i < GameCameras.Count; i++)
            {
                // Screen 1920x1080 with 3 cameras: views start at (0,0), (960,0) and (0,540). With
                // 2 cameras, the Y step at 1150 places them at (0,0) and (960,540).
                GameCameras[i].SetRenderView((int)vOffset.X, (int)vOffset.Y, (int)fWidth, (int)fHeight);
                
                if (!ContextManager.Singleton.EditorMode)
                {
                    GameCameras[i].Zoom = fZoom;
                }

                // Assigning Position to itself runs the Position setter again, now with the new
                // view in place.
                GameCameras[i].Position = GameCameras[i].Position;
                vOffset.X += fWidth;
                if(i == 0 && GameCameras.Count == 2)
                {
                    vOffset.Y += fHeight;
                }

                // split screen in 4
                if (vOffset.X >= vScreenSize.X)
                {
                    vOffset.X = 0; // back to start
                    vOffset.Y += fHeight;
                }

                GameCameras[i].ForceReset = true;
            }
        }
        
        /// <summary>
        /// Draws the split screen separators when more than one camera is used
        /// </summary>
        void RenderCameraGrid()
        {
            // Draws one horizontal and one vertical line through the screen centre in a dark grey,
            // only when there is more than one camera.
            if(GameCameras.Count>1)
            {
                Renderer runGameWindow = Renderer.Singleton;
                
                Microsoft.Xna.Framework.Vector2 vSize = runGameWindow.ScreenSize;

                Microsoft.Xna.Framework.Color color = new Microsoft.Xna.Framework.Color(14, 14, 14);
                runGameWindow.DrawLine(new Microsoft.Xna.Framework.Vector2(0, vSize.Y / 2), new Microsoft.Xna.Framework.Vector2(vSize.X, vSize.Y / 2), color);
                runGameWindow.DrawLine(new Microsoft.Xna.Framework.Vector2(vSize.X / 2, 0), new Microsoft.Xna.Framework.Vector2(vSize.X / 2, vSize.Y), color);
            }
        }

        public void RenderMinimap(Microsoft.Xna.Framework.Rectangle i_vZone, float i_fRatio)
        {
            // Forwards the zone and ratio unchanged to the playfield's minimap rendering.
            Playfield.RenderMinimap(i_vZone, i_fRatio);
        }
    }
}
