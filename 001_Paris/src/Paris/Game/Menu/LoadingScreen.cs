/*
 * Shows a black screen with a loading animation while a background thread initializes audio and
 * sets the loading background and confirm id. Once that thread has stopped, Tick switches to the
 * TitleScreen context. The thread and the loaded flag are static and shared by every instance, so
 * a second Init does not start a new load while one is running or finished. Uninit aborts a
 * still-running thread and uninitializes active scenes.
 */
using System.Threading;

using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Scene;

using Microsoft.Xna.Framework;

namespace Paris.Game.Menu
{
	public class LoadingScreen : MenuBase 
	{
		private static readonly Vector2 LOADINGSCREEN_LOADING_TEXT_POS = new Vector2(300, 190);
		private static readonly Vector2 LOADINGSCREEN_ANIM_START_POS = new Vector2(60, 190);
		private static readonly Vector2 LOADINGSCREEN_ANIM_END_POS = new Vector2(290, 150);
		private const string LOADINGSCREEN_ANIM = "Global\\Loading\\Loading";
		
		/// <summary>
		/// Cleared in Tick once the thread stops, so the context switch happens only once.
		/// </summary>
		private static Thread ms_loadingThread = null;
		private static bool ms_bLoaded = false;

        private AnimatedObject2d m_loadingAnim = new AnimatedObject2d();

		public LoadingScreen() : base(Control.MenuButtons.Back, "")
		{
		}

        public static bool Loaded
        {
            get { return ms_bLoaded; }
        }

		public override void Init()
		{
			base.Init();

            m_loadingAnim.AnimationSetPath = LOADINGSCREEN_ANIM;
            m_loadingAnim.AlignScreen = true;
            m_loadingAnim.SetPosition(LOADINGSCREEN_ANIM_END_POS);
			
			// A load starts only when nothing is loaded and no thread exists.
			if( ms_bLoaded == false && ms_loadingThread == null )
			{
				StartLoad();
			}
		}

		public override void Uninit()
		{
			// Only a thread in the Running state is aborted; a thread in any other state is left
			// alone.
			if( ms_loadingThread != null && ms_loadingThread.ThreadState == ThreadState.Running ) 
			{
				ms_loadingThread.Abort();
			}
						
			base.Uninit();
			// Loops until Scene2d.Active is null, so each Uninit call must change the active scene
			// for the loop to end.
			while( Scene2d.Active != null )
			{
				Scene2d.Active.Uninit();
			}
		}

		public override void Tick(float i_fDeltaTime)
		{
			base.Tick(i_fDeltaTime);

			m_loadingAnim.Tick( i_fDeltaTime );

			// Stopped means LoadFiles has returned; nulling the thread first keeps later ticks
			// from switching again.
			if( ms_loadingThread != null && ms_loadingThread.ThreadState == ThreadState.Stopped )
			{
				ms_loadingThread = null;
				ContextManager.Singleton.SwitchToContext(typeof(TitleScreen).AssemblyQualifiedName, 1.0f, Color.Black);
			}
		}

		public override void Render()
		{
			base.Render();

			Renderer.Singleton.DrawBox( new Rectangle(0, 0, (int)(Constants.GAME_SCREENSIZE.X), (int)(Constants.GAME_SCREENSIZE.Y)), Color.Black );

            m_loadingAnim.Render();
		}

		private static void StartLoad()
		{
			// Start the thread
			ms_bLoaded = false;
			ms_loadingThread = new Thread( LoadFiles );
            ms_loadingThread.Name = "LoadingScreen";
			ms_loadingThread.Start();
		}

		public static void LoadFiles()
		{
			AudioManager.Singleton.Init();

            ContextManager.Singleton.SetLoadingBackground("Menu\\HowToPlay\\Controls");
            ContextManager.Singleton.SetLoadingConfirmLocID(739);
            // Set last, so Loaded reports true only after the audio and loading-screen setup above
            // has run.
            ms_bLoaded = true;
		}
	};
}
