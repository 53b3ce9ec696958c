using System;

using Microsoft.Xna.Framework;
using Paris.System.Input;


namespace Paris.Game.Menu.Control
{
	/// <summary>
	/// Base selection item
	/// </summary>
	public class SelectionItem
	{
        bool m_bHidden = false;
        bool m_bDisabled = false;
		Vector2 m_vPosition = Vector2.Zero;
        SelectionCallback m_selectionCallback = null;
        object m_tag = null;

		/// <summary>
		/// Select callback delegate
		/// </summary>
		public delegate void SelectionCallback (SelectionItem i_selection);

        /// <summary>
        /// Virtual so subclasses can tie the disabled state to their own data.
        /// </summary>
        public virtual bool Disabled
        {
			set { m_bDisabled = value; }
			get { return m_bDisabled; }
        }

		public bool Hidden
		{
			set { m_bHidden = value; }
			get { return m_bHidden; }
		}

        /// <summary>
        /// Get/Set the 2D position of the selection item
        /// </summary>
        public Vector2 Position2D
        {
            set { m_vPosition = value; }
            get { return m_vPosition; }
        }


        /// <summary>
        /// Select callback delegate
        /// </summary>
        public SelectionCallback SelectCallback
        {
            // Write-only; it is invoked with this item by Select.
            set { m_selectionCallback = value; }
        }

        /// <summary>
        /// User defined tag OBJECT
        /// </summary>
        public object Tag 
        {
            get { return m_tag; }
            set { m_tag = value; } 
        }

        #region Methods
		/// <summary>
		/// Select the item
		/// </summary>
        public virtual void Select()
        {
            if (m_selectionCallback != null)
                m_selectionCallback(this);
        }

        public virtual void PressedLeft()
        {

        }

        public virtual void PressedRight()
        {

        }

		/// <summary>
		/// Tick the selection item
		/// </summary>
		/// <param name="i_bSelected">Is the item selected?</param>
		/// <param name="i_fDeltaTime">The time since last update</param>
        public virtual void Tick(bool i_bSelected, float i_fDeltaTime)
        {

        }


		/// <summary>
		/// Render the item
		/// </summary>
		/// <param name="i_vPos">The position of the item on the screen</param>
		/// <param name="i_bSelected">Is the item selected?</param>
		/// <param name="i_bCentered">Should the renderer center the item around its position</param>
        public virtual void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {

        }

		/// <summary>
		/// Refresh the item - has to be called after a modification to the values being displayed
		/// </summary>
        public virtual void Refresh()
		{
		}

        /// <summary>
        /// Get the 2D zone the item was rendered too, in screen space
        /// </summary>
        public virtual Rectangle GetSelectionZone(Vector2 i_vPos, bool i_bCentered)
        {
            // The base item has no area, so IsMouseOver is always false unless a subclass supplies
            // a zone.
            return Rectangle.Empty;
        }

        /// <summary>
        /// Is the mouse over the item
        /// </summary>
        public bool IsMouseOver(Vector2 i_vPos, bool i_bCentered)
        {
            // Hidden and disabled items never report hovering, so they cannot be picked with the
            // mouse.
            if (!Hidden && !Disabled)
            {
                Vector2 vMousePos = InputManager.Singleton.GetMousePosition();
                // The mouse position is truncated to whole pixels before the zone test.
                if (GetSelectionZone(i_vPos, i_bCentered).Contains((int)vMousePos.X, (int)vMousePos.Y))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
