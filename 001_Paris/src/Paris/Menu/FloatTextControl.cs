/*
 * Menu element that draws one number as text through a FloatString, which holds the value, the
 * format applied to it and the string that results. The format is either plain "{0}" or a
 * localized string chosen by FormatLocID, and Refresh reloads that localized string.
 * GetSelectionZone and Render apply the same case conversion to the same string, so the measured
 * rectangle matches the drawn text. Font, colour, alignment and drop shadow are editor-exposed
 * instance properties that are read each time the control renders.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using Paris.Game.Data;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Font;
using Paris.Engine.System.Localisation;
using Paris.Engine;
using Paris.Engine.Types;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Paris.Menu
{
    public class FloatTextControl : MenuObject
    {
        public enum TextCase
        {
            Normal,
            Lowercase,
            Uppercase
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Draw text with this font.")]
        public FontData.FontType TextFont
        {
            get { return m_font; }
            set { m_font = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Affects rendering of text")]
        public TextCase Case
        {
            get { return m_textCase; }
            set { m_textCase = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Text color.")]
        public Color TextColor
        {
            get { return m_color; }
            set { m_color = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Alignement of text.")]
        public Renderer.Alignement TextAlignement
        {
            get { return m_alignement; }
            set { m_alignement = value; }
        }

        /// <summary>
        /// LocID.Count acts as the no-format marker. With it, the value is shown through plain
        /// "{0}". Otherwise the setter fetches the localized format when it is assigned, so a later
        /// change in the localization table is not seen until the setter runs again.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Formating text.")]
        public LocID FormatLocID 
        {
            get { return m_formatLocId; }
            set { m_formatLocId = value;

                if (m_formatLocId == LocID.Count)
                    m_floatString.Format = "{0}";
                else m_floatString.Format = LocManager.Singleton.GetString((int)FormatLocID); 
            }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Offset of drop shadow. (0,0 to have none")]
        public Vector2 DropShadowOffset
        {
            get { return m_vDropShadow; }
            set { m_vDropShadow = value; }
        }

        /// <summary>
        /// Value, Format and StringValue pass straight through to the FloatString. A Format set
        /// here bypasses FormatLocID, and the next Refresh overwrites it if a LocID is set.
        /// </summary>
        public float Value
        {
            get { return m_floatString.Value; } 
            set { m_floatString.Value = value; }
        }

        public string Format 
        {
            get { return m_floatString.Format; }
            set { m_floatString.Format = value; }
        }

        public string StringValue
        {
            get { return m_floatString.StringValue; }
            set { m_floatString.StringValue = value; }
        }

        /// <summary>
        /// Builds the hit rectangle with Position as the bottom edge of the text, spanning from
        /// Position.Y minus the measured height down to Position.Y. Alignment then moves the left
        /// edge: text 80 wide and 16 high at (100,50), centred, gives X 60, Y 34, width 80, height
        /// 16.
        /// </summary>
        public override Rectangle GetSelectionZone()
        {
            string strToUse = m_floatString.StringValue;
            Renderer rend = Renderer.Singleton;

            switch (Case)
            {
                case (TextCase.Lowercase):
                    strToUse = strToUse.ToLower();
                    break;
                case (TextCase.Uppercase):
                    strToUse = strToUse.ToUpper();
                    break;
            }

            // Get rect
            Vector2 v2Size = rend.MeasureString((int)TextFont, strToUse);
            FontInfo fInfo = rend.Fontmanager.GetFontInfo((int)TextFont);
            Rectangle rRetRect = new Rectangle((int)Position.X, (int)(Position.Y - v2Size.Y), (int)v2Size.X, (int)v2Size.Y);

            if (m_alignement == Renderer.Alignement.Centered)
            {
                rRetRect.X -= (int)(v2Size.X / 2.0f);
            }
            else if (m_alignement == Renderer.Alignement.Right)
            {
                rRetRect.X -= (int)v2Size.X;
            }

            return rRetRect;
        }

        /// <summary>
        /// Assigning FormatLocID to itself re-runs its setter, which fetches the localized format
        /// again. With no LocID set, the current Format, including one set directly, is left as it
        /// is.
        /// </summary>
        public void Refresh()
        {
            // Update format
            if (FormatLocID != LocID.Count)
            {
                FormatLocID = FormatLocID;
            }
        }

        public override void Render()
        {
            base.Render();

            Renderer rend = Renderer.Singleton;
            string strToUse = m_floatString.StringValue;

            switch (Case)
            {
                case(TextCase.Lowercase):
                    strToUse = strToUse.ToLower();
                    break;
                case(TextCase.Uppercase):
                	strToUse = strToUse.ToUpper();
                	break;
            }

            // The black shadow is drawn first so the coloured text lands on top of it. A zero
            // offset skips it.
            if (DropShadowOffset != Vector2.Zero)
                rend.DrawTextAligned((int)TextFont, this.Position2D + DropShadowOffset, strToUse, Color.Black, TextAlignement);
            rend.DrawTextAligned((int)TextFont, this.Position2D, strToUse, TextColor, TextAlignement);
        }

        private FontData.FontType m_font = FontData.FontType.Game;
        private Color m_color = Color.White;
        /// <summary>
        /// Starts at the LocID.Count marker, meaning no localized format is in use.
        /// </summary>
        private LocID m_formatLocId = LocID.Count;
        private Renderer.Alignement m_alignement = Renderer.Alignement.Left;
        private Vector2 m_vDropShadow = Vector2.Zero;
        private TextCase m_textCase = TextCase.Normal;
        private FloatString m_floatString = new FloatString();
    }
}
