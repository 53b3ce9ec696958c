/*
 * Shows one compendium entry as a text item in the standard menu colors, followed by a greyed "#"
 * and its 1-based number. Render draws the base text first and then adds both marks at fixed
 * offsets from the item's position. A disabled entry reports "???" through ToString, keeping its
 * number visible.
 */
using Microsoft.Xna.Framework;

using Paris;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;
using Paris.Engine.Context;
using Paris.Engine.System.Localisation;

using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;

namespace Paris.Game.Menu.Control
{
	public class CompendiumSelectionItem : TextSelectionItem
	{
		string m_id="";
		int m_pos = 0;

		public CompendiumSelectionItem( LocID i_name, int i_pos ):
			base(i_name, 0, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR_GREYED)
		{
			m_pos = i_pos;
			// The displayed number is one-based: position 0 shows "1".
			m_id = (i_pos+1).ToString();
		}

		public override string ToString()
		{
			// Disabled entries report "???" instead of their localized name.
			if( Disabled ) return "???";
			return base.ToString ();
		}



		public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
		{
			base.Render (i_vPos, i_bSelected, i_bCentered);



			// Both marks are right-aligned, "#" ending at x+120 and the number ending at x+138, so
			// numbers of any length share one right edge.
			Renderer.Singleton.DrawTextAligned(0, i_vPos + this.Position2D + new Vector2(120, 0),
			                                   "#",HUDSubMenu.TEXT_COLOR_GREYED, Renderer.Alignement.Right);



			Renderer.Singleton.DrawTextAligned(0, i_vPos + this.Position2D + new Vector2(138, 0),
			                                   m_id,HUDSubMenu.TEXT_COLOR_GREYED, Renderer.Alignement.Right);
		}

	}
}
