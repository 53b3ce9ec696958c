/*
 * Hosts the game loop as a Microsoft.Xna.Framework.Game subclass and wires the engine singletons
 * together. The constructor sets up culture, content, contexts, renderer and the settings save;
 * Initialize creates the input manager and starts the context manager and renderer. The larger
 * Init runs lazily on the first Tick, which then returns; every later Tick updates the subsystems
 * in a fixed order and exits when the context manager asks. Draw wraps context rendering in
 * renderer Begin/End. Static helpers find a per-platform config folder and read or write JSON
 * ".cfg" files there.
 */
#region Using Statements

using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Paris;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Save;
using Paris.Engine.System;
using Paris.Engine.System.Helper;
using Paris.Engine.System.Localisation;
using Paris.Engine.System.Networking;
using Paris.Engine.System.Serializer;
using Paris.Engine.Graphics;
using Paris.Engine.Context;
using Paris.Engine.System.Achievements;
using Paris.Game;
using Paris.Game.Actor;
using Paris.Game.Controller;
using Paris.Game.Data;
using Paris.Game.Menu;
using Paris.Engine.System.Leaderboards;
using Paris.System;
using Paris.System.Helper;
using Paris.System.Input;
using Microsoft.Xna.Framework.Graphics.PackedVector;

using System.Globalization;
using NLog;
using SDL2;

#endregion

namespace Paris
{
    public class ParisGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Pending fullscreen request; it can be set from outside or by Alt+Enter, and
        /// UpdateFullScreenToggle clears it once the switch is tried.
        /// </summary>
        public static bool ShouldToggle {
            get { return ms_shouldToggle; }
            set { ms_shouldToggle = value; }
        }

        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Makes InitControllers add a player only once, even though it is called every frame.
        /// </summary>
        private bool m_bControllersInit = false;
        /// <summary>
        /// False until Init has run on the first Tick.
        /// </summary>
        private bool m_bInitialized = false;
        private ParisContentManager m_content = null;
        private ContextManager m_contextManager = null;
		private GameRecorder m_gameRecorder;
		
		private Renderer m_renderer = null;
		private InputManager m_inputManager = null;

        /// <summary>
        /// GetConfigBasePath runs during type initialization here, so its NotSupportedException on
        /// an unhandled platform would surface as a TypeInitializationException. "{0}" is left for
        /// string.Format.
        /// </summary>
        private static readonly string PAD_CONFIG_PATH = Path.Combine(GetConfigBasePath(), "Config", "{0}Ctrl.cfg");

        #region Dispose
        /// <summary>
        /// Keeps the Dispose(bool) teardown from running twice.
        /// </summary>
        private bool m_disposed=false;
		#endregion

        private Paris.Engine.Messaging.MessageSystem m_dispatch = new Paris.Engine.Messaging.MessageSystem();

        private static bool ms_shouldToggle = false;

        /// <summary>
        /// French when the installed UI culture name starts with "fr" (for example "fr-CA");
        /// English otherwise.
        /// </summary>
        private Languages DefaultLanguage
        {
            get {
                if (CultureInfo.InstalledUICulture.Name.StartsWith("fr")) return Languages.French;
                return Languages.English;
            }
        }


        #region init/uninit
		//called after Graphics.Initialize()
		private void InitPlatform()
		{
			// Steam is started through Threading.BlockOnUIThread before the first attempt to add a
			// player.
			Threading.BlockOnUIThread(() => {Engine.Steam.SteamWorks.Singleton.Init ();});

            InitControllers(); //try to create them first chance we get
		}

        private void InitLeaderboards()
        {
			// Registers one Leaderboard per LeaderboardType below Count, taking LEADERBOARDINFO
			// entries by index, so the table needs at least Count entries. Every sub-mission then
			// sets up its own leaderboard; null mission groups are skipped.
			var lbs = new LeaderboardManager();
			lbs.Init ("YOUR_LEADERBOARD_APP_ID", "YOUR_LEADERBOARD_SECRET");
			for(int i = 0; i < (int)LeaderboardData.LeaderboardType.Count; i ++)
				lbs.Add(new Leaderboard(	LeaderboardData.LEADERBOARDINFO[i].m_iName,
										LeaderboardData.LEADERBOARDINFO[i].m_sKey,
										LeaderboardData.LEADERBOARDINFO[i].m_sortMode,
										LeaderboardData.LEADERBOARDINFO[i].m_displayType));
			
			
			foreach(var m in MissionData.MISSION_INFO)
			{
				if (m == null) continue;
				foreach (var sm in m)
					sm.InitLeaderboard();
			}
		}
		
		private void UninitPlatform()
		{
			// The null check lets this run from both Tick and Dispose without requiring Steam to
			// exist.
			if (Engine.Steam.SteamWorks.Singleton != null)
				Engine.Steam.SteamWorks.Singleton.Uninit ();
		}
        #endregion
		
		#region update
		/// <summary>
		/// Called every Tick after the context update; leaderboards are ticked here as well.
		/// </summary>
		private void UpdatePlatform(float i_fDeltaTime)
		{
			InitControllers();
			UpdateFullScreenToggle();
			
			
			//leaderboards
			LeaderboardManagerBase.Singleton.Tick();
		}
		#endregion
		
		#region render
		private void RenderPlatform()
		{
		}
        #endregion

        #region Fullscreen toggle
        /// <summary>
        /// Alt+Enter only sets the request. The switch waits until a graphics manager exists and a
        /// context is loaded; the flag is cleared before Fullscreen is set, so a throwing setter is
        /// swallowed and not retried.
        /// </summary>
        void UpdateFullScreenToggle()
        {
            if (m_inputManager.IsKeyJustPressed( Keys.Enter )
            && (m_inputManager.IsKeyPressed(Keys.LeftAlt) || m_inputManager.IsKeyPressed(Keys.RightAlt)) )
                ms_shouldToggle = true;
            
            if(ms_shouldToggle)
            {
                if(m_renderer.GraphicsMgr != null)
                {
                    if(ContextManager.Singleton.ContextLoaded)
                    {
                        try
						{
                            ms_shouldToggle = false;
	                        m_renderer.Fullscreen = !m_renderer.Fullscreen;
						}
						catch(Exception){}
                    }
                }
            }
        }
        #endregion

        #region Controllers init
		
        
        void InitControllers()
        { 
            if(!m_bControllersInit)
            {
                // A negative result means no controller is plugged in, and the keyboard is used
                // for the first player.
                var type = InputManager.Singleton.HasPluggedInController();
                if (type >= 0)
                {
                	PlayerManager.Singleton.AddPlayer((ParisInputType)type);
                }
                else
                	PlayerManager.Singleton.AddPlayer(ParisInputType.Keyboard);
                
                m_bControllersInit = true;
            }
            
        }
        #endregion

        #region Config file managment
        /// <summary>
        /// Picks the user data folder from the SDL platform name and appends
        /// MelraZo/MercenaryKings/Configs. For example, on Linux with XDG_DATA_HOME unset and
        /// HOME="/home/u", the result is "/home/u/.local/share/MelraZo/MercenaryKings/Configs".
        /// Without HOME the current directory "." is used; Windows uses the Personal folder, and
        /// any other platform throws.
        /// </summary>
        private static string GetConfigBasePath()
        {
            var platform = SDL.SDL_GetPlatform();
            string userFolder = string.Empty;
            if (platform.Equals("Linux"))
            {
                userFolder = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                if (string.IsNullOrEmpty(userFolder))
                {
                    userFolder = Environment.GetEnvironmentVariable("HOME");
                    if (string.IsNullOrEmpty(userFolder))
                    {
                        userFolder = ".";
                    }
                    else
                    {
                        userFolder = Path.Combine(userFolder, ".local/share");
                    }
                }
            }
            else if (platform.Equals("Mac OS X"))
            {
                userFolder = Environment.GetEnvironmentVariable("HOME");
                if (string.IsNullOrEmpty(userFolder))
                {
                    userFolder = ".";
                }
                else
                {
                    userFolder = Path.Combine(userFolder, "Library/Application Support");
                }
            }
            else if (platform.Equals("Windows"))
            {
                userFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                throw new NotSupportedException("SDL2 platform unhandled!");
            }
            return Path.Combine(userFolder, "MelraZo", "MercenaryKings", "Configs");
        }


        /// <summary>
        /// Returns true only when "&lt;name&gt;.cfg" exists and deserializes to a non-null object.
        /// A missing file leaves settings at default and returns false. Any exception, including a
        /// failed cast to T, is logged and also gives false.
        /// </summary>
        private static bool LoadConfig<T>(string name, out T settings) where T : class
        {
            settings = default(T);

            try
            {
                // Invalid characters are removed before the name becomes part of the file path.
                name = PathManager.RemoveInvalidCharacters(name);

                var controllerfile = Path.Combine(GetConfigBasePath(),
                    name + ".cfg");
                if (File.Exists(controllerfile))
                {
                    using (var fs = File.OpenRead(controllerfile))
                    {
                        JsonSerializerHelper.Deserialize(out object obj, fs);
                        settings = (T)obj;
                        fs.Close();
                        return obj != null;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Could not read config file '{0}' : {1}", name, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Writes config as JSON to "&lt;name&gt;.cfg", creating the config directory first if it
        /// is missing; errors are logged, not thrown.
        /// </summary>
        private static void SaveConfig<T>(string name, T config)
        {
            try
            {
                name = PathManager.RemoveInvalidCharacters(name);
                var controllerfile = Path.Combine(GetConfigBasePath(), name + ".cfg");

                var file = new FileInfo(controllerfile);
                if (file.Directory == null) return;
                if (!Directory.Exists(file.Directory.FullName))
                    Directory.CreateDirectory(file.Directory.FullName);

                var fs = File.OpenWrite(controllerfile);
                JsonSerializerHelper.Serialize(config, fs);
                fs.Close();
            }
            catch (Exception ex)
            {
                log.Error("Could not save configuration file '{0}' : {1}", name, ex.Message);
            }
        }
        #endregion

        public static void ShowMessage(Exception ex)
        {
        }

        #region Constructors
        public ParisGame()
        {
			// en-US is set as the current thread's culture, so number and date formatting on this
			// thread does not follow the user's locale.
			DateHelper.GetNistTime();
			CultureInfo cultureInfo = new CultureInfo("en-US", true);
			global::System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
			
			Exiting += Paris_Exiting;
			
            m_content		    =	new ParisContentManager(Services, "Content");
            m_contextManager    =	new GameContextManager(this);
            // StartWindowed has already been set by ParamManager.ParseParams in Program.Main
            // before this constructor runs.
            m_renderer		    =	Renderer.CreateSingleton(this, SettingsSaveGame.StartWindowed);
			
			InputManager.KeyboardCfg = new PlayerController.MKKeyboardConfig();

            SaveSystemBase.Singleton.Init("MelraZo", "MercenaryKings");
            SaveSystemBase.Singleton.AddSave(new SettingsSaveGame());
            // The settings save was just added as the last entry, so Count - 1 addresses it.
            SaveSystemBase.Singleton.Saves[SaveSystemBase.Singleton.Saves.Count - 1].RequestLoad = true;
            SaveSystemBase.Singleton.Saves[SaveSystemBase.Singleton.Saves.Count - 1].Used = true;
			
			m_gameRecorder = new GameRecorder();
			
            m_renderer.IsMouseVisible = false;
            // PlayerManager creates saves and controllers from these registered types.
            PlayerManager.SaveGameType = typeof(SaveGame);
            PlayerManager.LocalControllerType = typeof(PlayerController);
            PlayerManager.NetworkControllerType = typeof(NetworkController);
        }
        #endregion


        #region Dispose
        /// <summary>
        /// Paris_Exiting calls base.Dispose(), which runs this override through Dispose(true); the
        /// m_disposed flag limits the teardown to one pass.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
            if(!m_disposed)
            {
                m_disposed = true;

				if (AudioManager.Singleton != null)
					AudioManager.Singleton.Dispose();
				if (ContextManager.Singleton != null)
					ContextManager.Singleton.Uninit();
				if(NetworkManagerBase.Singleton != null)
					NetworkManagerBase.Singleton.Dispose ();
				GameAnalytics.Singleton.Uninit();
				UninitPlatform();
            }
		}

		void Paris_Exiting (object sender, EventArgs e)
		{
			AchievementManager.Singleton.Uninit ();
			base.Dispose ();
		}
		#endregion 

        #region Initialize
		/// <summary>
		/// base.Initialize runs first. The random seed is the tick count truncated to int. The
		/// InputManager is created here because UpdateFullScreenToggle and Tick use it.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize ();
			ParisMath.Randomize((int)DateTime.Now.Ticks);
			m_inputManager = new InputManager();

            m_contextManager.GlobalContentManager = m_content;
            m_contextManager.Init();
			
			m_renderer.Init(GameKeysData.MENU_KEYBOARD_BUTTONS);
		}
		
        /// <summary>
        /// Runs once on the first Tick. Achievement requirements are patched before the loop that
        /// registers ACHIEVEMENTINFO with AchievementManager, so that registration sees the new
        /// values.
        /// </summary>
        void Init()
        {
            Engine.System.Helper.Helpers.PROJECT_NAME = "MercenaryKings";
            
            m_contextManager.PreloadedGlobalAssetsNames = ParisPreloadedGlobalAssets.Assets;

            m_contextManager.Popup.FontType = 0;

            LocManager.Singleton.Init(LocData.LANGUAGES,
                                                  LocData.LANGUAGES_NAMES,
                                                  LocData.LANGAGES_FONT_LIST,
                                                  FontData.FONT_LIST,
                                                  (int)DefaultLanguage);

            ItemData.InitItemInfos();
            DebugStats.Init();

			InitPlatform();
			
            m_renderer.LoadFonts(FontData.RENDERER_FONT_LIST);  //Load const fonts
            // Starts with the logo screen, fading from black.
            m_contextManager.SwitchToContext("Paris.Game.Menu.LogoScreen", 0, Color.Black);   //We begin with logos

			#region LEADERBOARDS / ACHIEVEMENTS / STATS
			InitLeaderboards();
			
			#region GameStats
			StatsManagerBase.Singleton.AddStats(GameStats.GAMESTAT_INFO);
            StatsManagerBase.Singleton.Init();
			#endregion

			//-------------------------------------------------------------------
			#region Missions Done
            AchievementsData.ACHIEVEMENTINFO[16].m_iRequirement = MissionData.GetMissionCount();
			#endregion
			
			#region Solo Missions
			AchievementsData.ACHIEVEMENTINFO[19].m_iRequirement = MissionData.MISSION_INFO[(int)MissionManager.MissionGameModeType.Normal].Length;
			#endregion
			
			#region Campaign Completed (All with no extra)
			AchievementsData.ACHIEVEMENTINFO[20].m_iRequirement = 10;
			#endregion
			
			#region Campaign Challenger (All with all extra)
			AchievementsData.ACHIEVEMENTINFO[21].m_iRequirement = MissionData.GetMissionCount();
            #endregion

            #region Bionic
            AchievementsData.ACHIEVEMENTINFO[22].m_iRequirement = AchievementsData.GetBionicMercCount();
            #endregion

            // Registers every achievement entry, then starts the manager sized by
            // AchievementID.Count.
            foreach (var info in AchievementsData.ACHIEVEMENTINFO)
                AchievementManager.Singleton.Add((int)info.m_name, (int)info.m_description, info.m_iPoints, info.m_sIcon, info.m_sID);
            AchievementManager.Singleton.Init((int)AchievementID.Count);
            #endregion
			
			NetworkManagerBase.Singleton.PacketMan.AddGamePackets (GamePacketData.GAMEPACKETS);
			// Sets the scene path stored as NetworkManagerBase.EntryOnConnect.
			NetworkManagerBase.EntryOnConnect = "2d\\Level\\Scene2d\\Levels\\Camp";

            LoadAllSaves();
            InitInAppPurchases();
            InitPriorityList();
			GameAnalytics.Singleton.Init();
			
			m_bInitialized = true;
        }

        private void InitInAppPurchases()
        {
            var iap = InAppPurchaseManager.Singleton;
            foreach (var info in IAPData.IAP_INFO)
            {
                iap.AddIAP(info.m_sName, info.m_iapType, info.m_sID);
            }
            iap.Init();
        }

        /// <summary>
        /// Queues 4 × 3 = 12 SaveGame entries: constructor argument 0 to 3, each with save slots 0
        /// to 2. All are marked to load and are flagged WontSave.
        /// </summary>
        private void LoadAllSaves()
        {
            for (int i = 0; i < 4; i++ )
            {
                for (int j = 0; j < 3; j++)
                {
                    var save = new SaveGame(i);
                    save.SaveSlot = j;
                    save.WontSave = true;
                    save.RequestLoad = true;
                    SaveSystemBase.Singleton.AddSave(save);
                }
            }
        }

        private void InitPriorityList()
        {
        }
        #endregion

        #region Update/Render

        protected override void Update(GameTime i_gameTime)
		{
            Tick((float)i_gameTime.ElapsedGameTime.TotalSeconds);
            base.Update(i_gameTime);
		}
        
		/// <summary>
		/// The first call only runs Init and returns, so nothing else updates on that frame.
		/// Afterwards the order is renderer, debug stats, input, recorder, context, platform,
		/// saves, purchases, audio, network and players. Input is ticked before the context, and
		/// the context before the platform checks.
		/// </summary>
		protected void Tick(float i_fDeltaTime)
		{
			
            if (!m_bInitialized)
            {
                Init();
                return;
            }
			
			
			float fDt = i_fDeltaTime;
            
			m_renderer.Tick( fDt );
			
			//debugstats
			DebugStats.Tick( fDt );

            //input
            m_inputManager.GameActive = IsActive;
			m_inputManager.Tick( fDt );
			
			m_gameRecorder.Tick(fDt);
			//context
			m_contextManager.Tick( fDt );

            //platform updates
            UpdatePlatform(fDt);

			SaveSystemBase.Singleton.Tick(i_fDeltaTime);
            InAppPurchaseManager.Singleton.Tick();

			AudioManager.Singleton.Tick( i_fDeltaTime, IsActive );

			NetworkManagerBase.Singleton.Tick( fDt );
			
			PlayerManager.Singleton.Tick(fDt);
			
			// Steam is shut down before Exit; UninitPlatform runs again from Dispose.
			if(m_contextManager.ShouldExit)
			{
				UninitPlatform();
				Exit ();
			}
		}
		
        protected override void Draw(GameTime i_gameTime)
		{
			Render ();
		}

		protected void Render()
		{
            // Every Render frame is bracketed by Begin and End; context drawing happens in
            // between.
            m_renderer.Begin(true, Vector2.Zero);

            m_contextManager.Render();

            RenderPlatform();

            m_renderer.End();
		}
		#endregion
    }
}
