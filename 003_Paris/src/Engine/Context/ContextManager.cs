/*
 * Runs the game's stack of contexts, loading, pushing, popping and replacing them either inline or
 * on a loader thread, and drives the fade and loading-screen states around each switch. A fading
 * switch only records its request and sets FadeOut. Tick waits for the fade to finish, then starts
 * the load. It follows the fade and the loader thread through ShowBackground or WaitOnInput back
 * to None. Content requests go either to a global content manager or to the top context's own
 * manager. A low-priority thread can preload listed global assets, and timed messages are shared
 * under a lock.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.System.Helper;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.GameObject;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Paris.Engine.System.Localisation;
using Paris.Engine;
using Paris.Engine.Controller;
#endregion

namespace Paris.Engine.Context
{
	public class ContextManager
	{
		/// <summary>
		/// Bottom-right anchor of the continue prompt, inset 20 pixels on each axis; the prompt
		/// text ends here and the button icon sits to its left.
		/// </summary>
		private static readonly Vector2 MENU_BUTTON_CONFIRM_POS = Constants.GAME_SCREENSIZE - new Vector2(20, 20);
		protected static readonly Vector2 MENU_BUTTON_TEXT_OFFSET = new Vector2(18, 0);
		
		/// <summary>
		/// One entry of the context stack. The last list entry is the active context, and
		/// ContentManager hands out its Content, so assets that context loads go to its own
		/// manager.
		/// </summary>
		private class ContextInfo
		{
			public Context Context;
			public ParisContentManager Content;
			public string Path = "";
		}

		private const string CONTEXTMANAGER_LOADING_ANIMATION = "2d\\Animations\\Cutscene\\Choppy\\Choppy";

		private const string LOADING_BG = "Global\\Loading\\Loading_SkyPatch";
		private const string LOADING_ANIM = "Global\\Loading\\Loading";
		/// <summary>
		/// Scrolling layers of the MovingOut loading screen, listed back to front. Arguments are
		/// texture, base Y, speed, spacing between copies, copy count and random Y range. The array
		/// is static, so every manager shares and re-inits the same positions.
		/// </summary>
		private static readonly LoadingLayerInfo[] LOADING_LAYERS =
			{ new LoadingLayerInfo( "Global\\Loading\\Loading_CloudSmall", 64, -10, 240, 3, 10 ),
			  new LoadingLayerInfo( "Global\\Loading\\Loading_CloudMedium", 55, -20, 240, 3, 20 ),
			  new LoadingLayerInfo( "Global\\Loading\\Loading_CloudBig", 72, -20, 240, 3, 20 ),
			  new LoadingLayerInfo( "Global\\Loading\\Loading_TreesPatch", 191, -30, 240, 3, 0 ),
			  new LoadingLayerInfo( "Global\\Loading\\Loading_CloudHuge", 116, -47, 1000, 1, 20 )};
		private static readonly Vector2 HELI_POS = new Vector2( 240, 180 );
		/// <summary>
		/// Index in LOADING_LAYERS before which the helicopter animation is drawn, so layers 0 to 2
		/// pass behind it and the later ones in front.
		/// </summary>
		private const int HELI_RENDER_LAYER = 3;
		private static readonly Vector2 TEXT_POS = new Vector2( 240, 220 );

		private static readonly Vector2 CONTEXTMANAGER_LOADING_POS = Constants.GAME_SCREENSIZE - new Vector2( 100, 20 );

		private const string CONTEXTMANAGER_BUTTON_A = "Global\\Controller\\Windows\\ButtonA";

		/// <summary>
		/// A strip of DrawnCount copies of one texture that scrolls horizontally and recycles each
		/// copy once it leaves the screen on the left.
		/// </summary>
		private class LoadingLayerInfo
		{
			public int Position, RandomOffset, DistanceBetween, DrawnCount;
			public float Speed;
			string Path;
			Vector2[] m_vPos;
			Texture2D m_texture;

			public LoadingLayerInfo( string i_path, int i_pos, float i_speed, int i_distanceBetween, int i_drawnCount, int i_randomOffset )
			{
				Position = i_pos;
				RandomOffset = i_randomOffset;
				Speed = i_speed;
				Path = i_path;
				DistanceBetween = i_distanceBetween;
				DrawnCount = i_drawnCount;
			}

			public void Init()
			{
				m_texture = ContextManager.Singleton.LoadContent<Texture2D>( Path, true );
				m_vPos = new Vector2[DrawnCount];
				// The first copy starts at a random X in the left quarter of the screen; each Y is
				// Position plus a random value between 0 and RandomOffset.
				m_vPos[0] = new Vector2( ParisMath.GetRandom( 0, (int)( Constants.GAME_SCREENSIZE.X / 4 ) ), Position + ParisMath.GetRandom( 0, RandomOffset ) );
				for ( int i = 1; i < m_vPos.Length; i++ )
				{
					// Each further copy sits DistanceBetween to the right of the one before; with
					// spacing 240 and 3 copies, a first X of 50 gives 50, 290 and 530.
					m_vPos[i] = m_vPos[i - 1];
					m_vPos[i].X += DistanceBetween;
					m_vPos[i].Y = Position + ParisMath.GetRandom( 0, RandomOffset );
				}
			}

			public void Tick( float i_fDeltaTime )
			{
				for ( int i = 0; i < m_vPos.Length; i++ )
				{
					m_vPos[i].X += Speed * i_fDeltaTime;
					// Once a copy's right edge is past X 0, it is moved DistanceBetween behind the
					// copy before it in ring order, where copy 0 follows the last copy. With the
					// last copy at 530, copy 0 goes to 530 + 240 = 770.
					if ( m_vPos[i].X + m_texture.Width < 0 )
					{
						int index = ( i == 0 ) ? m_vPos.Length - 1 : i - 1;

						m_vPos[i].X = m_vPos[index].X + DistanceBetween;
						m_vPos[i].Y = Position + ParisMath.GetRandom( 0, RandomOffset );
					}
				}
			}

			public void Render()
			{
				Renderer renderer = Renderer.Singleton;
				for ( int i = 0; i < m_vPos.Length; i++ )
				{
					renderer.DrawTexture( m_texture, Vector2.Zero, Vector2.Zero, m_vPos[i], Vector2.Zero, Color.White );
				}
			}
		}

		public enum LoadingState
		{
			FadeOut,
			ShowBackground,
			WaitOnInput,
			FadeIn,
			None
		}

		public enum LoadingAnimType
		{
			Normal,
			MovingOut
		}
		/// <summary>
		/// Chooses the loading visuals: Normal shows a corner animation, MovingOut the full-screen
		/// scrolling scene. LoadContext resets it to Normal after each load.
		/// </summary>
		protected LoadingAnimType m_loadingAnimType;

		/// <summary>
		/// When false, switches load on the calling thread instead of a Context Loader thread;
		/// EditorMode forces the same.
		/// </summary>
		private static bool ms_bThreadedLoad = true;

		/// <summary>
		/// Performs the actual switch, on the loader thread or inline. An empty m_sNextContext
		/// means pop; m_bAdd means push on top of the active context instead of replacing it.
		/// </summary>
		private void	LoadContext()
		{
			try
			{
				Stopwatch profiler = Stopwatch.StartNew();
				
				Type nextContextType = Paris.Engine.System.Helper.Helpers.GetType( m_sNextContext );
				// The corner animation is shown for contexts not found as a type, which are loaded
				// as assets, and for CharacterSelection.
				if( nextContextType == null || nextContextType.Name == "CharacterSelection" )
				{
					m_loadingAnimation.Visible = true;
				}

				if ( !m_bAdd )
				{
					// Replacing with a named context clears the whole stack; with an empty name
					// only the top entry is removed, so the context below becomes active again.
					KillCurrentContext(m_sNextContext != "");
					if ( GameObjectRegistry.Singleton.ObjectCount != 0 )
						log.Warn( "The are {0} objects left in the registry after removing previous context.", GameObjectRegistry.Singleton.ObjectCount );
				}
				else
				{
					m_contextInfo[m_contextInfo.Count - 1].Context.LoseFocus();
				}
				if ( m_sNextContext != "" )
				{
					// The entry and its content manager are pushed before the context is built, so
					// loads made during creation, Init and Load reach the new manager through
					// ContentManager.
					m_contextInfo.Add( new ContextInfo() );
					m_contextInfo[m_contextInfo.Count - 1].Content = StartNewContentManager();
					m_contextInfo[m_contextInfo.Count - 1].Path = m_sNextContext;

					if ( nextContextType != null )
					{
						//For backlocalization check please, I didn't use LoadContent because I dont want global asset manager to be used
						m_contextInfo[m_contextInfo.Count - 1].Context = (Context)Activator.CreateInstance( nextContextType );
					}
					else
					{
						// Names that are not a type are loaded as a Context asset through the new
						// content manager.
						m_contextInfo[m_contextInfo.Count - 1].Context = LoadContent<Context>( m_sNextContext );
					}
					m_contextInfo[m_contextInfo.Count - 1].Context.Init();
					m_contextInfo[m_contextInfo.Count - 1].Context.Load();
				}
				else
				{
					// With an empty name the context now on top gets RegainFocus; after a
					// replacing pop that is the one below the removed entry.
					m_contextInfo[m_contextInfo.Count - 1].Context.RegainFocus();
				}

				if ( !EditorMode )
				{
					// Outside the editor, a full collection and finalizer pass run after every
					// switch, while the screen is still in the loading phase.
					GC.Collect();
					GC.WaitForPendingFinalizers();
				}

				// If the screen is still fully faded out, the fade back in starts here.
				if ( Fadestate == FadeState.FadedOut )
					m_fadeFX.StopFade();

				// Clearing the name marks the switch as done for ContextLoaded.
				m_sNextContext = "";

				m_loadingAnimation.Visible = false;
				m_loadingAnimType = LoadingAnimType.Normal;
				log.Info( "ContextManager - Heap: {0} [{1}]", GC.GetTotalMemory( false ).ToString(), m_sNextContext );
				log.Info( "Loaded object in registry : {0}.", GameObjectRegistry.Singleton.ObjectCount );
				log.Info( "Loading time : {0}", profiler.Elapsed.ToString() );
			}
			catch ( ThreadAbortException )
			{
				log.Warn( "Context loading thread was aborted." );
			}
		}

		private static ContextManager ms_singleton = null;
		private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Context stack; the last entry is the one ticked and rendered.
		/// </summary>
		private List<ContextInfo> m_contextInfo = new List<ContextInfo>();
		/// <summary>
		/// Pending target of a switch; empty both when no switch is pending and when the pending
		/// switch is a pop.
		/// </summary>
		private string m_sNextContext = "";
		private LoadingState m_loadingState = LoadingState.None;

		/// <summary>
		/// Its Visible flag also gates ticking and drawing of the whole loading screen.
		/// </summary>
		protected AnimatedObject2d m_loadingAnimation = new AnimatedObject2d();
		private AnimatedObject2d m_loadingAnimationTruck = new AnimatedObject2d();

		private Popup m_popup = new Popup();
		/// <summary>
		/// Guards mMessages, which DisplayMessage can fill from any thread while Tick drains it.
		/// </summary>
		private object mMessageLock = new object(); 
		private List<LogMessage> mMessages = new List<LogMessage>();

		private class LogMessage
		{
			public string Id;
			public float Timer;
			public string Message;
		}

		private FadeFX m_fadeFX = new ColorFadeFX();

		public ContextManager( Microsoft.Xna.Framework.Game i_game )
		{
			// Registers this instance as Singleton, so the last constructed manager wins. This
			// constructor also creates the empty preload list and keeps the game for service
			// lookup.
			ms_singleton = this; 
			m_game = i_game;
			m_services = i_game.Services;

			UseGlobalContentManager = false;

			PreloadedGlobalAssetsNames = new Dictionary<string, Type>();
		}

		public ContextManager( IServiceProvider l_services )
		{
			// Service-only variant: PreloadedGlobalAssetsNames stays null here, which LoadContent
			// checks before using it.
			ms_singleton = this;
			m_services = l_services;
		}

		public static ContextManager Singleton
		{
			get
			{
				return ms_singleton;
			}
		}

		public LoadingAnimType LoadingType
		{
			get { return m_loadingAnimType; }
			set { m_loadingAnimType = value; }
		}

		private int m_loadingText = -1;
		public int LoadingText
		{
			get { return m_loadingText; }
			set { m_loadingText = value; }
		}

		public static bool ThreadedLoad
		{
			get { return ms_bThreadedLoad; }
			set { ms_bThreadedLoad = value; }
		}

		/// <summary>
		/// Set by a tool that builds objects only to write them out: they then load no content.
		/// </summary>
		public bool Serializing { get; set; }

		/// <summary>
		/// What a loading context waits for in WaitUntilPoolManagerIsInitialized.
		/// </summary>
		public enum PreloadingState
		{
			/// <summary>
			/// The global assets the game HUD and its pools use.
			/// </summary>
			GameHud,
		}

		/// <summary>
		/// Blocks the calling (loading) thread until the global asset preloading has finished, so
		/// the assets the given stage needs are in the global content manager. Returns at once
		/// when no preloading runs or when called from the preloading thread itself.
		/// </summary>
		public void WaitUntilPoolManagerIsInitialized( PreloadingState i_state )
		{
			// The field is read once because LoadGlobalContent sets it to null when it finishes;
			// joining from the preloading thread itself would never return.
			Thread preloading = m_globalLoadingThread;
			if ( preloading != null && preloading != Thread.CurrentThread )
			{
				log.Trace( "Waiting for global preloading ({0}).", i_state );
				preloading.Join();
			}
		}

		/// <summary>
		/// The assemblies holding the engine and game types; the game compiles the engine into
		/// its own assembly, so this is that one assembly.
		/// </summary>
		public static List<Assembly> GetAssemblyList()
		{
			return new List<Assembly>() { typeof( ContextManager ).Assembly };
		}

		public bool Loading
		{
			// Also true for the one frame after DoneLoading, whose Tick is skipped.
			get { return m_bJustDoneLoading || ( m_loadingState != LoadingState.None ); }
		}

		//Game needed to extract service manager for context manager. Service manager is needed for game objects to create services.
		private Microsoft.Xna.Framework.Game m_game;

		private IServiceProvider m_services;
		public IServiceProvider Services
		{
			get { return m_services; }
		}

		private bool m_bShowDebugInfo;
		public bool ShowDebugInfo
		{
			get { return m_bShowDebugInfo; }
			set { m_bShowDebugInfo = value; }
		}

		public LoadingState State
		{
			get { return m_loadingState; }
		}

		//Contentmanager from current context
		public ParisContentManager ContentManager
		{
			get
			{
				// With an empty stack, loads fall back to the global manager.
				if ( m_contextInfo.Count > 0 )
					return m_contextInfo[m_contextInfo.Count-1].Content;

				return GlobalContentManager;
			}
		}

		public string CurrentContextPath
		{
			// Requires at least one context on the stack.
			get { return m_contextInfo[m_contextInfo.Count - 1].Path; }
		}

		public bool ContextLoaded
		{
			// Becomes true once LoadContext finishes, before the fade in or the input wait ends;
			// also true while a pop is pending.
			get { return ( m_sNextContext == "" ); }
		}

		public Popup Popup
		{
			get { return m_popup; }
		}

		public bool EditorMode
		{
			get { return m_bEditorMode; }
			set { m_bEditorMode = value; }
		}


		private bool m_bEditorMode = false;
		private bool m_bExiting = false;


		/// <summary>
		/// Must run after GlobalContentManager and PreloadedGlobalAssetsNames are set. The thread
		/// field stays non-null until every listed asset has loaded, and waiters join on it.
		/// </summary>
		public void StartPreLoadingGlobalAssets()
		{
			//Start the asset loading
			m_globalLoadingThread = new Thread( LoadGlobalContent );
			m_globalLoadingThread.Name = "Global Assets Pre Loading";
			m_globalLoadingThread.Priority = ThreadPriority.Lowest;
			m_globalLoadingThread.Start();
		}

		private void LoadGlobalContent()
		{
			foreach( KeyValuePair<string, Type> pair in PreloadedGlobalAssetsNames )
			{
				try
				{
					// LoadContent<T> is generic, so reflection binds T to the type stored with
					// each path at run time; true forces the global manager.
					MethodInfo methodInfo = GetType().GetMethod( "LoadContent", new Type[] { typeof( string ), typeof( bool ) } );
					methodInfo = methodInfo.MakeGenericMethod( pair.Value );
					methodInfo.Invoke( this, new object[] { pair.Key, true } );
				}
				catch( Exception ex )
				{
					// Invoke wraps errors in TargetInvocationException; nested wrappers are
					// stepped through before logging. The exception is then rethrown, ending the
					// preloading at the first failing asset.
					while( ex != null && ex.InnerException is TargetInvocationException )
						ex = ex.InnerException;
					
					log.Error("An error occurred while loading asset '{0}' with loader of type '{1}'.\nMsg : {2}", pair.Key, pair.Value, ex.Message);
					throw ex;
				}
			}
			log.Trace( "Loading Information for context global manager." );
			GlobalContentManager.WriteProfilingData();

			// Only reached when every asset has loaded; waiters then see no thread and return at
			// once.
			m_globalLoadingThread = null;
		}

		public T LoadContent< T >( string i_sPath, bool i_bGlobal )
		{
			// A doubled backslash is collapsed to one before normalising, so both spellings map to
			// the same asset key.
			string path = PathManager.NormalizePath( i_sPath.Replace( "\\\\", "\\" ) );

			//Check if the asset is supposed to be a global asset
			bool isGlobalAsset = PreloadedGlobalAssetsNames != null
				&& ( PreloadedGlobalAssetsNames.ContainsKey( path ) || GlobalContentManager.IsAssetLoaded( path ) );

			// The global manager is used when asked for, when the asset is listed for preloading
			// or already loaded globally, or on the preloading thread. Everything else goes to the
			// top context's manager and is unloaded with that context.
			if ( i_bGlobal || isGlobalAsset || Thread.CurrentThread == m_globalLoadingThread )
			{
				return GlobalContentManager.Load<T>( path );
			}

			return ContentManager.Load<T>( path );
		}

		public T LoadContent< T >( string i_sPath )
		{
			return LoadContent<T>( i_sPath, UseGlobalContentManager );
		}

		private ParisContentManager StartNewContentManager()
		{
			// With ONECONTENTMANAGER every context shares the global manager, and
			// KillCurrentContext then never unloads it.
			if ( Constants.ONECONTENTMANAGER )
			{
				return GlobalContentManager;
			}
			else
			{
				if ( m_game != null )
					return new ParisContentManager( m_game.Services, "Content" );
				else
					return new ParisContentManager( m_services, "Content" );
			}
		}

		/// <summary>
		/// Loads its textures through the global manager, so GlobalContentManager must be set
		/// first; also re-seeds the shared scrolling layers.
		/// </summary>
		public virtual void Init()
		{
			m_popup.Init();

			//Loading animation
			m_loadingAnimationTruck.AnimationSetPath = LOADING_ANIM;
			m_loadingAnimationTruck.SetPosition( Constants.GAME_SCREENSIZE - new Vector2( 20, 20 ) );
			m_loadingAnimation.AnimationSetPath = CONTEXTMANAGER_LOADING_ANIMATION;
			m_loadingAnimation.SetPosition( CONTEXTMANAGER_LOADING_POS );
			m_loadingAnimation.Visible = false;

			m_loadingAnimType = LoadingAnimType.Normal;

			m_buttonATxt = LoadContent<Texture2D>( CONTEXTMANAGER_BUTTON_A, true );
			m_loadingBackground = LoadContent<Texture2D>( LOADING_BG, true );
			for ( int i = 0; i < LOADING_LAYERS.Length; i++ )
			{
				LOADING_LAYERS[i].Init();
			}
		}

		public virtual void Uninit()
		{
			// Running loader threads become background threads so they do not keep the process
			// alive after shutdown.
			if ( m_loadingThread != null && m_loadingThread.ThreadState == global::System.Threading.ThreadState.Running )
			{
				m_loadingThread.IsBackground = true;
			}
			if ( m_globalLoadingThread != null && m_globalLoadingThread.ThreadState == global::System.Threading.ThreadState.Running )
			{
				m_globalLoadingThread.IsBackground = true;
			}
			KillCurrentContext(true);
		}

		public bool ShouldExit
		{
			get { return m_bExiting && Fadestate == FadeState.FadedOut; }
		}

		public FadeState Fadestate
		{
			get { return m_fadeFX.Fadestate; }
		}

		public bool Ready 
		{
			get { return ( Fadestate == FadeState.FadedIn ); }
		}

		private int		m_iContinueLocID;

		private bool m_bJustDoneLoading = false;
		/// <summary>
		/// Called on the main thread once loading has finished. With a controller it waits for
		/// input; with a loading texture it fades out over it; otherwise it fades straight in.
		/// </summary>
		private void DoneLoading()
		{
			m_bJustDoneLoading = true;

			if ( m_loadingController != null )
			{
				m_loadingState = LoadingState.WaitOnInput;
				return;
			}

			if ( m_bShowLoadingTexture )
			{
				m_fadeFX.StartFade( 1.0f );
			}
			else
				m_fadeFX.StopFade();
		}

		public virtual void Tick(float i_fDeltaTime)
		{
			// The frame right after loading is skipped entirely, including fade and message
			// timers.
			if ( m_bJustDoneLoading )
			{
				m_bJustDoneLoading = false;
				return;
			}

			//Tick messages
			lock ( mMessageLock )
			{
				// Walks backwards so RemoveAt does not shift entries not yet visited.
				for ( int i = mMessages.Count - 1; i >= 0; --i )
				{
					mMessages[i].Timer -= i_fDeltaTime;
					if ( mMessages[i].Timer <= 0 )
					{
						mMessages.RemoveAt( i );
					}
				}
			}

			//Tick loading screen
			if( m_loadingAnimation.Visible )
			{	
				m_loadingAnimationTruck.Tick( i_fDeltaTime );
				m_loadingAnimation.Tick( i_fDeltaTime );

				TickLoadingScreen( i_fDeltaTime );
			}

			//Determin if slow loading is done
			if ( m_loadingThread != null
				&& m_loadingThread.ThreadState == global::System.Threading.ThreadState.Stopped )
			{
				m_loadingThread = null;
				DoneLoading();
				return;
			}

			//Do loading process
			if ( m_fadeFX.FadeStateChanged )
			{
				switch ( Fadestate )
				{
				case FadeState.FadedOut:
					// A plain RequestFadeOut also reaches FadedOut; m_bRequestFadeOut keeps it
					// from driving the switch.
					if ( !m_bRequestFadeOut )
					{
						// First fade-out of a switch: the load starts now that the screen is
						// covered.
						if ( m_loadingState == LoadingState.FadeOut )
							SwitchToContext( m_sNextContext, m_bAdd );

						if ( m_bShowLoadingTexture )
						{
							// With a loading texture there are two fade-outs. The first reveals
							// the texture (ShowBackground, then fade in). The second follows
							// DoneLoading or input, hides the texture and fades in to the new
							// context.
							if ( m_loadingState == LoadingState.FadeOut )
								m_loadingState = LoadingState.ShowBackground;
							else
							{
								m_bShowLoadingTexture	= false;
								m_loadingController		= null;
								m_loadingState			= LoadingState.FadeIn;
							}
							m_fadeFX.StopFade();
						}
						else
						{
							m_loadingState = LoadingState.FadeIn;
						}
					}
					break;
				case FadeState.FadedIn:
					m_bRequestFadeOut = false;
					// Last step of a switch: the fade in has ended, so the state returns to None
					// and this frame's fade tick is skipped.
					if( m_loadingState == LoadingState.FadeIn )
					{
						m_loadingState = LoadingState.None;
						return;
					}
					break;
				}
			}
			m_fadeFX.Tick( i_fDeltaTime );

			// Contexts and popups update when fully faded in, and during a requested fade-out
			// unless exiting, so the scene keeps moving while it fades. A visible popup takes the
			// context's place, and the context only ticks with no switch in progress.
			if ( Fadestate == FadeState.FadedIn || (m_bRequestFadeOut && !m_bExiting) )
			{
				//If there is a system popup thick that instead
				if ( m_popup.Visible )
					m_popup.Tick( i_fDeltaTime );
				else if ( m_contextInfo.Count > 0 && m_loadingState == LoadingState.None && m_contextInfo[m_contextInfo.Count - 1].Context != null )
					m_contextInfo[m_contextInfo.Count - 1].Context.Tick( i_fDeltaTime );

				// Confirming on the given controller starts the second fade-out that leaves the
				// loading texture.
				if ( m_loadingState == LoadingState.WaitOnInput && m_loadingController != null && m_loadingController.Accept() )
				{
					m_fadeFX.StartFade( 1.0f );
				}
			}
		}

		private void TickLoadingScreen( float i_fDeltaTime )
		{
			// Only the MovingOut scene scrolls; Normal uses the animations ticked in Tick.
			if ( m_loadingAnimType == LoadingAnimType.Normal )
				return;

			for ( int i = 0; i < LOADING_LAYERS.Length; i++ )
			{
				LOADING_LAYERS[i].Tick( i_fDeltaTime );
			}
		}

		protected virtual void RenderLoading()
		{
			Renderer renderer = Renderer.Singleton;

			if ( m_loadingAnimType == LoadingAnimType.Normal )
			{
				if ( m_bShowLoadingTexture )
				{
					m_loadingAnimationTruck.Render();
				}
				else
				{
					m_loadingAnimation.SetPosition( CONTEXTMANAGER_LOADING_POS );
					m_loadingAnimation.Render();
				}
			}
			else
			{
				m_loadingAnimation.SetPosition( HELI_POS );

				// The sky patch is stretched to full screen width and centred vertically: for a
				// screen 272 high and a texture 100 high it is drawn at Y = (272 - 100) / 2 = 86.
				renderer.DrawTexture( m_loadingBackground, Vector2.Zero, Vector2.Zero, new Vector2( 0, ( Constants.GAME_SCREENSIZE.Y - m_loadingBackground.Height ) / 2 ), new Vector2( Constants.GAME_SCREENSIZE.X, m_loadingBackground.Height ), Color.White );

				for ( int i = 0; i < LOADING_LAYERS.Length; i++ )
				{
					if ( i == HELI_RENDER_LAYER ) m_loadingAnimation.Render();
					LOADING_LAYERS[i].Render();
				}

				if ( m_loadingText != -1 )
				{
					// LoadingText holds a localisation ID; -1 means no caption.
					renderer.DrawTextAligned( 0, TEXT_POS, LocManager.Singleton.GetString( m_loadingText ), Color.White, Renderer.Alignement.Centered, 2 );
				}

			}
		}

		public virtual void Render()
		{
			Renderer renderer = Renderer.Singleton;

			// While a loader thread exists, the top context is not drawn because it may be under
			// construction on that thread.
			bool newThread = m_loadingThread != null;
			if ( !newThread && m_contextInfo.Count > 0 )
			{
				m_contextInfo[m_contextInfo.Count-1].Context.Render();
			}

			//Shake screen!
			if ( Scene2d.Active != null && Scene2d.Active.CurrentCamera != null )
			{
				renderer.Offset = Scene2d.Active.CurrentCamera.ShakeOffset;
			}

			renderer.Offset = Vector2.Zero;

			if ( !newThread && m_contextInfo.Count > 0 )
			{
				m_contextInfo[m_contextInfo.Count - 1].Context.RenderOverDrapes();
			}

			// Draw order from here is loading texture, continue prompt, fade overlay, popup,
			// cursor, then the loading animation, which thus stays visible over a full fade.
			if( m_bShowLoadingTexture )
			{
				if ( m_loadingState == LoadingState.ShowBackground || m_loadingState == LoadingState.WaitOnInput )
				{
					renderer.DrawTexture( m_loadingTxt, Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero, Color.White );
				}
			}

			//Display press ok to continue prompt
			if ( m_loadingState == LoadingState.WaitOnInput )
			{
				string sContinue = LocManager.Singleton.GetString( m_iContinueLocID );
				Vector2 textSize = renderer.Fontmanager.MeasureString( 0, sContinue );

				// The text is right-aligned to the anchor and raised by its height. The button
				// icon is raised by the same height and placed left of the text by the text width
				// plus 18 pixels.
				renderer.DrawTextAligned( 0, MENU_BUTTON_CONFIRM_POS - textSize * Vector2.UnitY, sContinue, Color.White, Renderer.Alignement.Right );
				renderer.DrawTexture( m_buttonATxt, Vector2.Zero, Vector2.Zero, MENU_BUTTON_CONFIRM_POS - MENU_BUTTON_TEXT_OFFSET - textSize, Vector2.Zero, Color.White );
			}

			m_fadeFX.Render( Vector2.Zero, Renderer.Singleton.ScreenSize );
			m_popup.Render();

			renderer.RenderCursor();

			if ( m_loadingAnimation.Visible )
			{
				RenderLoading();
			}

			if ( newThread )
			{
				// Sleeping 20 ms per frame while loading leaves CPU time to the loader thread.
				Thread.Sleep( 20 );
			}
		}

		public void DisplayMessage( string message )
		{
			// Default lifetimes are short, 0.05 or 1/60 for the ID form, so a message stays only
			// while it is sent again each frame.
			DisplayMessage( null, message, 0.05f );
		}

		public void DisplayMessage( string message, float time )
		{
			DisplayMessage( null, message, time );
		}

		public void DisplayMessage( string id, string message )
		{
			DisplayMessage( id, message, 1f / 60f );
		}

		public void DisplayMessage( string id, string message, float time )
		{
			lock(mMessageLock)
			{
				// A non-empty ID updates the existing message with that ID in place; with no ID
				// each call adds a new message.
				int found = string.IsNullOrEmpty( id ) ? -1 : mMessages.FindIndex( x => x.Id == id );
				if ( found == -1 )
				{
					LogMessage msg = new LogMessage();
					msg.Id = id;
					msg.Message = message;
					msg.Timer = time;

					mMessages.Add( msg );
				}
				else
				{
					mMessages[found].Message = message;
					mMessages[found].Timer = time;
				}
			}
		}

		public void SetLoadingBackground( string i_sFile ) 
		{
			// Always loaded globally, so it survives context switches.
			m_loadingTxt = LoadContent<Texture2D>( i_sFile, true );
		}
		
		public void SetLoadingConfirmLocID( int i_iLocID ) 
		{
			m_iContinueLocID = i_iLocID;
		}

		//--------------------------------------
		// FadeFX
		//--------------------------------------

		public void Exit( float i_dFadeDuration, Color i_cFadeColor )
		{
			// ShouldExit becomes true once this fade has fully reached FadedOut.
			RequestFadeOut( i_dFadeDuration, i_cFadeColor );
			m_bExiting = true;
		}

		public void RequestFadeOut( float i_fFadeDuration, Color i_cFadeColor )
		{	
			m_fadeFX.StartFade( i_fFadeDuration, i_cFadeColor );
			m_bRequestFadeOut = true;
		}

		public void RequestFadeIn( float i_fFadeDuration )
		{
			m_fadeFX.StopFade( i_fFadeDuration );
		}

		//--------------------------------------
		// Context Switching
		//--------------------------------------
		public void PopContext()
		{
			// An empty name pops: only the top context is removed and the one below regains focus.
			// Without a fade the load starts at once.
			SwitchToContext( "" );
		}

		public void PopContext( float i_fFadeDuration, Color i_cFadeColor )
		{
			SwitchToContext( "", i_fFadeDuration, i_cFadeColor );
		}

		public void SwitchToContext( string i_sNewContext )
		{
			SwitchToContext( i_sNewContext, false );
		}

		public void SwitchToContext( string i_sNewContext, bool i_bAdd )
		{
			m_sNextContext = i_sNewContext;
			m_bAdd = i_bAdd;
			// Inline path: load and finish in one call, then go straight to FadeIn unless waiting
			// on a controller.
			if ( EditorMode || !ThreadedLoad )
			{
				LoadContext();
				DoneLoading();
				if ( m_loadingController == null )
				{
					m_loadingState = LoadingState.FadeIn;
				}
				
			}
			else
			{
				// Threaded path: Tick polls the thread and calls DoneLoading once it has stopped.
				m_loadingThread = new Thread( LoadContext );
				m_loadingThread.Name = "Context Loader";
				m_loadingThread.Priority = ThreadPriority.AboveNormal;
				m_loadingThread.Start();
			}
		}

		public void SwitchToContext( string i_sNewContext, float i_fFadeDuration, Color i_cFadeColor )
		{
			SwitchToContext( i_sNewContext, i_fFadeDuration, i_cFadeColor, false );
		}

		public void SwitchToContext( string i_sNewContext, float i_fFadeDuration, Color i_cFadeColor, bool i_bAdd )
		{
			SwitchToContext( i_sNewContext, i_fFadeDuration, i_cFadeColor, i_bAdd, false, null );
		}

		public void SwitchToContext( string i_sNewContext, float i_fFadeDuration, Color i_cFadeColor, bool i_bAdd, bool i_bShowBackground, BaseController i_loadingController )
		{
			// Only records the request; the load starts in Tick once the fade-out reaches
			// FadedOut.
			m_fadeFX.StartFade( i_fFadeDuration, i_cFadeColor );
			m_bAdd = i_bAdd;
			m_sNextContext = i_sNewContext;
			m_loadingController = i_loadingController;
			m_bShowLoadingTexture = i_bShowBackground;
			m_loadingState = LoadingState.FadeOut;
		}

		private void KillCurrentContext(bool i_bKillAllActive)
		{
			// Entries are removed from the end, top first. True removes all of them; false removes
			// exactly one, so the stack must not be empty.
			for (int i = ( i_bKillAllActive ? m_contextInfo.Count : 1); i > 0; --i)
			{
				int last = m_contextInfo.Count - 1;

				ContextInfo info = m_contextInfo[last];
				if ( info.Context != null )
				{
					info.Context.Uninit();
					info.Context.Dispose();
					info.Context = null;
				}
				// A shared global manager is never unloaded here.
				if ( info.Content != null && !Constants.ONECONTENTMANAGER )
				{
					info.Content.Unload();
					info.Content.Dispose();
					info.Content = null;
				}

				m_contextInfo.RemoveAt(last);
			}
		}

		private Texture2D m_loadingTxt, m_buttonATxt, m_loadingBackground;
		private bool m_bShowLoadingTexture;
		/// <summary>
		/// When set, the switch waits on this controller's Accept before leaving the loading
		/// texture.
		/// </summary>
		private BaseController m_loadingController = null;
		private bool m_bAdd;
		public bool UseGlobalContentManager { get; set; }
		public Dictionary<string, Type> PreloadedGlobalAssetsNames { get; set; }
		private Thread m_loadingThread, m_globalLoadingThread;
		private ParisContentManager m_globalContentManager;
		public ParisContentManager GlobalContentManager
		{
			get { return m_globalContentManager; }
			set { m_globalContentManager = value; }
		}
		/// <summary>
		/// Set by RequestFadeOut and cleared on FadedIn; while set, reaching FadedOut does not
		/// advance a switch.
		/// </summary>
		private bool m_bRequestFadeOut = false;
	}
}
