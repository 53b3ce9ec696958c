/*
 * Wraps an XNA SpriteFont as a FontInfo. Load fetches the font through the content manager and
 * derives the line height and widest glyph from it. Drawing goes to the renderer's shared
 * SpriteBatch. Drawing before Load draws nothing, and measuring before Load returns zero.
 */
using System;
using System.Linq;
using System.Text;
using Paris.Engine.Context;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Paris.Engine.Graphics.Font
{
    public class SpriteFontInfo : FontInfo
    {
        SpriteFont m_spriteFont;
        int m_widestChar, m_heightFromBaseLine;

        public override int BaseLine
        {
            get
            {
                // This font type reports no baseline offset. DrawText places text by its top-left
                // corner, because the origin passed to DrawString is zero.
                return 0;
            }
        }

        public override int WidestChar
        {
            get
            {
                return m_widestChar;
            }
        }

        public override int HeightFromBaseLine
        {
            get
            {
                return m_heightFromBaseLine;
            }
        }

        public override int Spacing
        {
            get
            {
                // The SpriteFont spacing is truncated to int, so a spacing of 1.5 reports 1.
                return (int)m_spriteFont.Spacing;
            }
        }

        public override void Load(string i_sFilename)
        {
            base.Load(i_sFilename);

            m_spriteFont = ContextManager.Singleton.LoadContent<SpriteFont>(i_sFilename);
            // The SpriteFont's line spacing, the distance from one line to the next, serves as the
            // height.
            m_heightFromBaseLine = m_spriteFont.LineSpacing;

            // Measures each glyph on its own and keeps the largest width, truncated to int. For
            // example, glyph widths 7.5 and 9.2 give 9.
            foreach (char c in m_spriteFont.Characters)
            {
                int width = (int)m_spriteFont.MeasureString(c.ToString()).X;

                if (width > m_widestChar)
                {
                    m_widestChar = width;
                }
            }
        }

        public override void DrawText(Vector2 pos, string text, Color color, float i_fScale, float i_fPriority)
        {
            if (m_spriteFont != null)
            {
                // Draws with no rotation, a zero origin and no flip. i_fPriority is passed as the
                // layer depth.
                Engine.Graphics.Renderer.Singleton.SpriteBatch.DrawString(m_spriteFont, text, pos, color, 0, Vector2.Zero, i_fScale, SpriteEffects.None, i_fPriority);
            }
        }

        public override void DrawText(Vector2 pos, global::System.Text.StringBuilder text, Color color, float i_fScale, float i_fPriority)
        {
            if (m_spriteFont != null)
            {
                Engine.Graphics.Renderer.Singleton.SpriteBatch.DrawString(m_spriteFont, text, pos, color, 0, Vector2.Zero, i_fScale, SpriteEffects.None, i_fPriority);
            }
        }

        public override Vector2 MeasureString(string i_sString)
        {
            if (m_spriteFont != null)
            {
                return m_spriteFont.MeasureString(i_sString);
            }

            return Vector2.Zero;
        }

        public override Vector2 MeasureString(StringBuilder i_sString)
        {
            if (m_spriteFont != null)
            {
                return m_spriteFont.MeasureString(i_sString);
            }

            return Vector2.Zero;
        }

        public override bool ContainsChar(char i_char)
        {
            // Reads the SpriteFont's character list, so Load must have run first.
            return m_spriteFont.Characters.Contains(i_char);
        }
    }
}
