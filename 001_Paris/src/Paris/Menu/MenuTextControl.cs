/*
 * Menu element that draws a single line of localized text, or a literal override string when one
 * is set. It supports case conversion, scale, alignment and a black drop shadow. GetSelectionZone
 * and Render pick and convert the string the same way, and the selection box uses the scaled
 * measured size, so it matches what Render draws at the same Scale. The renderer's forced text
 * colour is held aside only while the shadow is drawn.
 */
using System;
using System.Text;
using System.ComponentModel;
using Paris.Game.Data;
using Paris.Engine.Graphics;
using Paris.Engine.System.Localisation;
using Paris.Engine;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Paris.Menu
{
    public class MenuTextControl : MenuObject
    {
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

        /// <summary>
        /// Multiplies both the measured size used for the selection box and the size passed to
        /// DrawTextAligned. A value of 1 leaves the font size unchanged.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Text scale.")]
        public float Scale
        {
            get { return m_fScale; }
            set { m_fScale = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Text to draw.")]
        public LocID Text
        {
            get { return m_locId; }
            set { m_locId = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Alignement of text.")]
        public Renderer.Alignement TextAlignement
        {
            get { return m_alignement; }
            set { m_alignement = value; }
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
        /// An empty string means the localized Text is used. Any other value is drawn as given,
        /// with no LocID lookup.
        /// </summary>
        public string OverrideString
        {
            get { return m_sOverrideString; }
            set { m_sOverrideString = value; }
        }

        /// <summary>
        /// Returns the rectangle from the scaled measurement with Position as its bottom edge,
        /// shifted left by the full width for right alignment or by half the width when centred.
        /// For example, a 40 by 10 measurement at Scale 2, Position (200,100) and right alignment
        /// gives X 120, Y 80, width 80, height 20.
        /// </summary>
        public override Rectangle GetSelectionZone()
        {
            string strToUse = m_sOverrideString;
            if (strToUse == "")
                strToUse = LocManager.Singleton.GetString((int)Text);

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
            Vector2 v2Size = Renderer.Singleton.MeasureString((int)TextFont, strToUse) * Scale;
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

        public override void Render()
        {
            base.Render();

            Renderer rend = Renderer.Singleton;
            string strToUse = m_sOverrideString;
            if (strToUse == "")
                strToUse = LocManager.Singleton.GetString((int)Text);

            switch (Case)
            {
                case(TextCase.Lowercase):
                    strToUse = strToUse.ToLower();
                    break;
                case(TextCase.Uppercase):
                	strToUse = strToUse.ToUpper();
                	break;
            }

            // ForcedTextColor is cleared around the shadow draw and restored afterwards. Only the
            // main text call sees a forced colour, and a colour set by the caller is still in
            // place for this and later draws.
            if (DropShadowOffset != Vector2.Zero)
            {
                // Save color
                Color? color = rend.ForcedTextColor;
                rend.ForcedTextColor = null;

                rend.DrawTextAligned((int)TextFont, this.Position2D + DropShadowOffset, strToUse, Color.Black, TextAlignement, Scale);

                // Restore color
                rend.ForcedTextColor = color;
            }
            
            // Drawn after the shadow so the text sits on top of it.
            rend.DrawTextAligned((int)TextFont, this.Position2D, strToUse, TextColor, TextAlignement, Scale);
        }

        private FontData.FontType m_font = FontData.FontType.Game;
        private Color m_color = Color.White;
        /// <summary>
        /// A new control shows the mnuConfirm string until Text or OverrideString is set.
        /// </summary>
        private LocID m_locId = LocID.mnuConfirm;
        private Renderer.Alignement m_alignement = Renderer.Alignement.Left;
        private Vector2 m_vDropShadow = Vector2.Zero;
        private TextCase m_textCase = TextCase.Normal;
        private string m_sOverrideString = "";

        private float m_fScale = 1.0f;
    }
}
