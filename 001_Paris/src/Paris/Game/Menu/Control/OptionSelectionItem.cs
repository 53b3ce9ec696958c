/*
 * A menu entry that cycles through a list of values with left and right presses, drawing the
 * current value at a horizontal offset, optionally between two arrows. Values come either as plain
 * strings or as localization ids. Changed is set by a press and cleared by the next Tick, so
 * callers must read it after input handling and before ticking again.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Paris;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;
using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.Engine.Context;
using Paris.Engine.System.Localisation;


namespace Paris.Game.Menu.Control
{
	/// <summary>
	/// An option selection item 
	/// </summary>
	public class OptionSelectionItem : TextSelectionItem
	{
        const string ARROW_TEXTURE = "Menu\\Generic\\ListArrow";
        const int ARROW_OFFSET_X = 4;

        List<string> m_options = new List<string>();
        List<LocID> m_optionsLocID = new List<LocID>();
		/// <summary>
		/// Index of the current option. The Value setter does no range check; Render simply draws
		/// nothing when the index is out of range.
		/// </summary>
		int				m_selectedOption	= 0;
		Texture2D		m_arrow				= null;
        /// <summary>
        /// Horizontal distance from the item position at which the value text and arrows are
        /// centred.
        /// </summary>
        int m_optionOffset = 0;
        bool m_bDisplayArrows = true;
        Renderer.Alignement m_optionAlignement = Renderer.Alignement.Centered;
        bool m_bChanged = false;

        Vector2 m_arrowOffset = new Vector2(0, 8);

        public OptionSelectionItem(string i_sName, int i_optionOffset)
            : base(i_sName, 0, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR)
		{
            m_arrow = ContextManager.Singleton.LoadContent<Texture2D>(ARROW_TEXTURE);
            m_optionOffset = i_optionOffset;
		}

        public OptionSelectionItem(LocID i_sName, int i_gameFont, int i_optionOffset, Color i_selected, Color i_unselected, Color i_disabled)
            : base(i_sName, i_gameFont, i_selected, i_unselected, i_disabled)
        {
            m_arrow = ContextManager.Singleton.LoadContent<Texture2D>(ARROW_TEXTURE);
            m_optionOffset = i_optionOffset;
        }

        public int Value
        {
            set { m_selectedOption = value; }
            get { return m_selectedOption; }
        }

        public Vector2 ArrowOffset
        {
            set { m_arrowOffset = value; }
            get { return m_arrowOffset; }
        }

        public bool ShowArrows
        {
            set { m_bDisplayArrows = value; }
            get { return m_bDisplayArrows; }
        }

        public Renderer.Alignement AlignOptions
        {
            set { m_optionAlignement = value; }
            get { return m_optionAlignement; }
        }

        /// <summary>
        /// If both lists have entries, the localization-id count wins: 2 strings and 3 ids give a
        /// Count of 3.
        /// </summary>
        public int Count
        {
            get
            {
                if (m_optionsLocID.Count > 0)
                    return m_optionsLocID.Count;
                else
                    return m_options.Count;
            }
        }

        public bool Changed
        {
            get { return m_bChanged; }
        }

        #region Methods

        public void AddOption(string i_option)
        {
            m_options.Add(i_option);
        }

        public void AddOption(LocID i_option)
        {
            m_optionsLocID.Add(i_option);
        }

        public override void Tick(bool i_bSelected, float i_fDeltaTime)
        {
            base.Tick(i_bSelected, i_fDeltaTime);
            m_bChanged = false;
        }

        /// <summary>
        /// Wraps below zero: with Count 3, Value goes 0, then -1, then 2. With Count 0, Value ends
        /// at -1.
        /// </summary>
        public override void PressedLeft()
        {
            base.PressedLeft();
            Value--;
            if (Value < 0)
                Value = Count - 1;
            m_bChanged = true;
        }

        /// <summary>
        /// Wraps past the end: with Count 3, Value goes 2, then 3, then 0.
        /// </summary>
        public override void PressedRight()
        {
            base.PressedRight();
            Value++;
            if (Value >= Count)
                Value = 0;
            m_bChanged = true;
        }

        /// <summary>
        /// Strings are checked first, so with 2 strings and 3 ids, indices 0–1 return strings and
        /// index 2 returns localized id 2. Any index beyond both lists returns an empty string.
        /// </summary>
        string OptionValue(int i_value)
        {
            if (i_value < m_options.Count)
                return m_options[i_value];
            else if (i_value < m_optionsLocID.Count)
                return LocManager.Singleton.GetString((int)m_optionsLocID[i_value]);
            return "";
        }

        public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {
            base.Render(i_vPos , i_bSelected, i_bCentered);

            if (Value < Count && Value >= 0)
            {
                Vector2 vPos = i_vPos + Position2D;
                Renderer renderer = Renderer.Singleton;

                // A disabled state overrides the selected and unselected colours for both the
                // arrows and the text.
                Color color = i_bSelected ? m_selectedColor : m_unselectedColor;
                if (Disabled) color = m_disabledColor;
                Vector2 vOptionPos = new Vector2(m_optionOffset, 0);

                if (ShowArrows)
                {
                    Vector2 vLeftArrowSize = new Vector2(m_arrow.Width, m_arrow.Height);

                    // Measuring the widest option, not the current one, keeps the arrows fixed
                    // while the value changes.
                    int maxSize = 0;
                    for (int i = 0; i < Count; ++i)
                    {
                        int iSize = (int)Renderer.Singleton.MeasureString(m_iFontID, OptionValue(i)).X;
                        if (iSize > maxSize)
                            maxSize = iSize;
                    }

                    // Each arrow sits half the widest width plus 4 px from the value centre; a
                    // widest width of 60 puts them 34 px either side.
                    Vector2 vArrowPosOffset = new Vector2(maxSize / 2 + ARROW_OFFSET_X, 0);

                    // The same texture is drawn twice, turned a quarter turn in opposite
                    // directions about its centre, to make the left and right arrows.
                    renderer.DrawTexture(m_arrow, Vector2.Zero, Vector2.Zero, vPos + vOptionPos - vArrowPosOffset + ArrowOffset,
                        Vector2.Zero, -MathHelper.PiOver2, vLeftArrowSize / 2f, SpriteEffects.None, color, 0f);

                    renderer.DrawTexture(m_arrow, Vector2.Zero, Vector2.Zero, vPos + vOptionPos + vArrowPosOffset + ArrowOffset,
                        Vector2.Zero, MathHelper.PiOver2, vLeftArrowSize / 2f, SpriteEffects.None, color, 0f);
                }

                renderer.DrawTextAligned(m_iFontID, vPos + vOptionPos, OptionValue(Value), color, AlignOptions);
            }
        }

        #endregion
    }
}
