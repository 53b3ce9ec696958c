/*
 * A menu entry for a how-to-play category that also shows a greyed, right-aligned page number 146
 * pixels to the right.
 */
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.System.Localisation;
using Paris.Engine.Types;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;

namespace Paris.Game.Menu.Control
{
    public class HowToPlayCategoryItem : TextSelectionItem
    {
        #region Constructor

        IntString m_page = new IntString();
        public HowToPlayCategoryItem(LocID i_cat, int i_page) :
            base(i_cat, 0, Color.White, Color.White, Color.White)
        {
            m_page.Format = LocManager.Singleton.GetString((int)LocID.htpPageFilter);
            // Stored one-based for display, so page 0 appears as 1 through the localised format.
            m_page.Value = i_page + 1;
        }

        #endregion

        public override void Refresh()
        {
            // Re-reads the format, so a language change reaches the page label.
            m_page.Format = LocManager.Singleton.GetString((int)LocID.htpPageFilter);
        }
        public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {
            base.Render(i_vPos, i_bSelected, i_bCentered);
            Renderer.Singleton.DrawTextAligned(0, i_vPos + Position2D + new Vector2(146.0f, 0),
                m_page.StringValue, HUDSubMenu.TEXT_COLOR_GREYED, Renderer.Alignement.Right);
        }
    }
}
