/*
 * Serves as a base for game screens. Every lifecycle hook is virtual and empty except two: Render
 * paints the whole screen in ClearColor through the Renderer singleton, and Dispose follows the
 * standard dispose pattern. Subclasses override only the hooks they need.
 */
using System;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;

namespace Paris.Engine.Context
{
	public class Context : IDisposable
	{
		public Context()
		{
		}

		/// <summary>
		/// The finalizer passes false, the standard signal that cleanup runs from finalization
		/// rather than from an explicit Dispose() call.
		/// </summary>
		~Context()
		{
			Dispose(false);
		}

		//------------------------------------------------------------------------------------------------------------
		// Properties
		//------------------------------------------------------------------------------------------------------------



		public virtual Color ClearColor { get { return Color.Black; } }

		//------------------------------------------------------------------------------------------------------------
		// Methods
		//------------------------------------------------------------------------------------------------------------

		public virtual void Init()
		{
		}

		public virtual void Dispose()
		{
			Dispose(true);
			// Once cleanup has run explicitly, the finalizer has nothing left to do, so it is
			// suppressed.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool dispose) { }

		public virtual void Load() { }
		public virtual void Reset() { }

		public virtual void Tick(float i_fDeltaTime)
		{
		}

		public virtual void Uninit()
		{
		}

		public virtual void Render()
		{
			Renderer renderer = Renderer.Singleton;
			// Draws one box from (0,0) to the current screen size, so a subclass that only
			// overrides ClearColor changes the background.
			renderer.DrawBox(new Rectangle(0, 0, (int)renderer.ScreenSize.X, (int)renderer.ScreenSize.Y), ClearColor);
		}

		public virtual void RegainFocus()
		{
		}

		public virtual void LoseFocus()
		{
		}

		public  virtual  void RenderOverDrapes()
		{
		}
	}
}
