using Microsoft.Xna.Framework;

using Paris.Engine.Graphics;
using Paris.Engine.System.Localisation;
using Paris.Game.Data;
using Paris.Menu;


namespace Paris.Game.Menu.Control
{
	/// <summary>
	/// Selection item showing one line of text, localised (LocID) or literal, in a colour for
	/// each state: selected, unselected and disabled.
	/// </summary>
	public class TextSelectionItem : SelectionItem
	{
        protected int m_iFontID = 0;
        protected Color m_selectedColor = Color.White;
        protected Color m_unselectedColor = Color.White;
        protected Color m_disabledColor = Color.Gray;

        /// <summary>
        /// LocID.Count means the literal m_sText is shown.
        /// </summary>
        LocID m_textLocId = LocID.Count;
        string m_sText = "";
        TextCase m_textCase = TextCase.Normal;
        /// <summary>
        /// Null until set: the text then follows the centering of its selection control.
        /// </summary>
        Renderer.Alignement? m_alignement = null;

        public TextSelectionItem(string i_sText, int i_fontID, Color i_selected, Color i_unselected, Color i_disabled)
        {
            m_sText = i_sText;
            m_iFontID = i_fontID;
            m_selectedColor = i_selected;
            m_unselectedColor = i_unselected;
            m_disabledColor = i_disabled;
        }

        public TextSelectionItem(LocID i_textLocId, int i_fontID, Color i_selected, Color i_unselected, Color i_disabled)
            : this("", i_fontID, i_selected, i_unselected, i_disabled)
        {
            m_textLocId = i_textLocId;
        }

        /// <summary>
        /// The localised text shown, LocID.Count to show Text as it is
        /// </summary>
        public LocID TextLocId
        {
            get { return m_textLocId; }
            set { m_textLocId = value; }
        }

        /// <summary>
        /// The text shown: the localised string of TextLocId, else the literal text
        /// </summary>
        public string Text
        {
            get
            {
                if (m_textLocId != LocID.Count)
                    return LocManager.Singleton.GetString((int)m_textLocId);
                return m_sText;
            }
            set { m_sText = value; }
        }

        public TextCase Case
        {
            get { return m_textCase; }
            set { m_textCase = value; }
        }

        public Renderer.Alignement Alignement
        {
            get { return m_alignement.HasValue ? m_alignement.Value : Renderer.Alignement.Left; }
            set { m_alignement = value; }
        }

        public Color SelectedColor
        {
            get { return m_selectedColor; }
            set { m_selectedColor = value; }
        }

        public Color UnselectedColor
        {
            get { return m_unselectedColor; }
            set { m_unselectedColor = value; }
        }

        public Color DisabledColor
        {
            get { return m_disabledColor; }
            set { m_disabledColor = value; }
        }

        /// <summary>
        /// The text as drawn, with Case applied
        /// </summary>
        public override string ToString()
        {
            string text = Text;
            switch (m_textCase)
            {
                case TextCase.Lowercase:
                    text = text.ToLower();
                    break;
                case TextCase.Uppercase:
                    text = text.ToUpper();
                    break;
            }
            return text;
        }

        Renderer.Alignement GetAlignement(bool i_bCentered)
        {
            if (m_alignement.HasValue)
                return m_alignement.Value;
            return i_bCentered ? Renderer.Alignement.Centered : Renderer.Alignement.Left;
        }

        public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {
            base.Render(i_vPos, i_bSelected, i_bCentered);

            Color color = i_bSelected ? m_selectedColor : m_unselectedColor;
            if (Disabled)
                color = m_disabledColor;

            Renderer.Singleton.DrawTextAligned(m_iFontID, i_vPos + Position2D, ToString(), color, GetAlignement(i_bCentered));
        }

        public override Rectangle GetSelectionZone(Vector2 i_vPos, bool i_bCentered)
        {
            Vector2 vPos = i_vPos + Position2D;
            Vector2 vSize = Renderer.Singleton.MeasureString(m_iFontID, ToString());

            // Position is the baseline, so the zone rises by the text height above it.
            Rectangle zone = new Rectangle((int)vPos.X, (int)(vPos.Y - vSize.Y), (int)vSize.X, (int)vSize.Y);
            Renderer.Alignement alignement = GetAlignement(i_bCentered);
            if (alignement == Renderer.Alignement.Centered)
                zone.X -= (int)(vSize.X / 2.0f);
            else if (alignement == Renderer.Alignement.Right)
                zone.X -= (int)vSize.X;

            return zone;
        }
	}
}
