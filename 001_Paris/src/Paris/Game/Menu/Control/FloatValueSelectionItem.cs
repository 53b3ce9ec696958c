/*
 * A menu text item that also shows a number to its right and changes it with left and right input.
 * The number steps by 5 within 0 to 100 and wraps at either end. It is held in a FloatString built
 * with the given format and drawn in the item's colours.
 */
using System;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.System.Localisation;
using Paris.Engine.Types;
using Paris.Game.Data;

namespace Paris.Game.Menu.Control
{
    public class FloatValueSelectionItem : Paris.Game.Menu.Control.TextSelectionItem
    {
        #region members

        Vector2 m_vValueOffset = Vector2.Zero;

        FloatString m_floatValue = new FloatString();

        float m_fIncrement = 5.0f;
        float m_fMax = 100.0f;
        float m_fMin = 0.0f;

        #endregion

        #region constructor

        public FloatValueSelectionItem(LocID i_locID, int i_fontID, Vector2 i_vValueOffset, String i_format, Color i_selected, Color i_unselected, Color i_disabled)
            : base(i_locID, i_fontID, i_selected, i_unselected, i_disabled)
        {
            this.m_vValueOffset = i_vValueOffset;
            this.m_floatValue.Format = i_format;
        }
        #endregion

        public float Value { get { return m_floatValue.Value; } set { m_floatValue.Value = value; } }

        #region methods
        public override void PressedLeft()
        {
            base.PressedLeft();

            // Going below the minimum wraps to the maximum; for example, 0 - 5 gives -5, so the
            // value becomes 100.
            float value = m_floatValue.Value - m_fIncrement;

            if (value < m_fMin)
            {
                value = m_fMax;
            }
            m_floatValue.Value = value;
        }

        public override void PressedRight()
        {
            base.PressedRight();

            float value = m_floatValue.Value + m_fIncrement;

            // Going above the maximum wraps to the minimum rather than clamping; for example, 97 +
            // 5 gives 102, so the value becomes 0, not 100.
            if (value > m_fMax)
            {
                value = m_fMin;
            }

            m_floatValue.Value = value;
        }

        public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {
            base.Render(i_vPos, i_bSelected, i_bCentered);

            // Disabled overrides the selected and unselected colours, and the value is drawn
            // right-aligned at the item position plus m_vValueOffset.
            Color renderColor = (i_bSelected) ? m_selectedColor : m_unselectedColor;
            if (Disabled)
                renderColor = m_disabledColor;

            Renderer.Singleton.DrawTextAligned(m_iFontID, i_vPos + Position2D + m_vValueOffset, m_floatValue.StringValue, renderColor, Renderer.Alignement.Right);

        }
        #endregion
    }
}
