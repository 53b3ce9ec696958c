/*
 * Draws a menu entry as a sprite animation and switches the animation to match the entry's state.
 * Each frame, Tick advances the base item and the animator. Render then picks one of three
 * animation IDs given to the constructor: the disabled one wins over the selected one, which wins
 * over the unselected one. It places the sprite at the caller's position plus the item's own
 * offset. The selection zone comes from the current animation frame.
 */
using Paris.Engine.Graphics.Animations;
using Microsoft.Xna.Framework;

namespace Paris.Game.Menu.Control
{
	public class AnimatedSelectionItem : SelectionItem
	{
		AnimatedObject2d m_anim = new AnimatedObject2d();

		int m_iSelectedAnimID = 0;
		int m_iUnselectedAnimID = 0;
		int m_iDisabledAnimID = 0;

		/// <summary>
		/// When true, Render keeps whatever animation the caller set through Animator and does not
		/// choose one from the selection state.
		/// </summary>
		bool m_bStayOnAnim = false;
		public AnimatedSelectionItem( string i_sPath, int i_iSelectedAnimID, int i_iUnselectedAnimID, int i_iDisabledAnimID )
		{
			m_anim.AnimationSetPath = i_sPath;
			m_iSelectedAnimID = i_iSelectedAnimID;
			m_iUnselectedAnimID = i_iUnselectedAnimID;
			m_iDisabledAnimID = i_iDisabledAnimID;
		}
		public AnimatedObject2d Animator
		{
			get { return m_anim; }
		}

		public bool StayOnAnim
		{
			get { return m_bStayOnAnim; }
			set { m_bStayOnAnim = value; }
		}

		public override void Tick(bool i_bSelected, float i_fDeltaTime )
		{
			base.Tick(i_bSelected, i_fDeltaTime);

			// The animation keeps advancing even while the item is Hidden, because only Render
			// checks Hidden.
			Animator.Tick( i_fDeltaTime );
		}
		public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
		{
			base.Render(i_vPos, i_bSelected, i_bCentered);

			if( !Hidden )
			{
				if( !StayOnAnim )
				{
					int AnimToPlay = m_iUnselectedAnimID ;
					if( Disabled )	
						AnimToPlay =  m_iDisabledAnimID;
					else if( i_bSelected  )	
						AnimToPlay = m_iSelectedAnimID;

					// The animation is reassigned only when it differs, so a running animation is
					// not set again on every frame.
					if( Animator.CurrentAnimation != AnimToPlay ) 
					{
						Animator.CurrentAnimation = AnimToPlay;
					}
				}

				// The final position is the caller's base position plus this item's own offset,
				// e.g. (100,50) + (10,4) draws at (110,54).
				Animator.SetPosition(i_vPos + Position2D);		
				Animator.Render();
			}
		}
		public override Rectangle GetSelectionZone( Vector2 i_vPos, bool i_bCentered)
		{
			// The zone is the current frame's rectangle as the animator reports it; the position
			// and centering arguments are not used.
			Rectangle zone = Animator.GetCurrentFrameRect();
			return zone;
		}
	}
}
