/*
 * Draws a label through TextSelectionItem and then a second string, Value, right-aligned at a
 * fixed offset from the item's position and in the same state colour as the label.
 */
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Game.Data;

namespace Paris.Game.Menu.Control
{
    /// <summary>
    /// Menu item that shows a label and, at an offset from it, a text value (e.g. the key bound
    /// to a game action).
    /// </summary>
    public class StringValueSelectionItem : TextSelectionItem
    {
        #region members

        /// <summary>
        /// Added to the item's position plus Position2D; because the value is right-aligned, its X
        /// is where the value text ends.
        /// </summary>
        Vector2 m_vValueOffset = Vector2.Zero;

        string m_sValue = "";

        #endregion

        #region constructor

        /// <summary>
        /// The value stays empty until Value is set.
        /// </summary>
        public StringValueSelectionItem(LocID i_locID, int i_fontID, Vector2 i_vValueOffset, Color i_selected, Color i_unselected, Color i_disabled)
            : base(i_locID, i_fontID, i_selected, i_unselected, i_disabled)
        {
            m_vValueOffset = i_vValueOffset;
        }
        #endregion

        public string Value { get { return m_sValue; } set { m_sValue = value; } }

        #region methods
        public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {
            base.Render(i_vPos, i_bSelected, i_bCentered);

            // Disabled wins over selection, as in the base item.
            Color renderColor = (i_bSelected) ? m_selectedColor : m_unselectedColor;
            if (Disabled)
                renderColor = m_disabledColor;

            Renderer.Singleton.DrawTextAligned(m_iFontID, i_vPos + Position2D + m_vValueOffset, m_sValue, renderColor, Renderer.Alignement.Right);
        }
        #endregion
    }
}
