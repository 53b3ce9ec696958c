/*
 * Holds the loaded fonts in a list and routes drawing, measuring and character queries to one of
 * them by font ID. LoadFonts picks the font class from each file's extension and then loads it. A
 * font's ID is therefore its position in load order, counted across every LoadFonts call. Every
 * other call forwards to the chosen FontInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Paris.Engine.Context;
using Microsoft.Xna.Framework;
using Paris.System.Helper;
using Paris.System.Utilities;
using Microsoft.Xna.Framework.Graphics;

namespace Paris.Engine.Graphics.Font
{
    public class FontManager
    {
        /// <summary>
        /// Indexed by font ID. Fonts are only ever appended, so IDs already handed out stay valid.
        /// </summary>
        List<FontInfo> m_fonts = new List<FontInfo>();

        public int Count { get { return m_fonts.Count; } }

        public void LoadFonts(string[] i_fontList)
        {
            for (int i = 0; i < i_fontList.Length; ++i)
            {
                // The extension is lowercased, so "Font.SpriteFont" also selects SpriteFontInfo.
                // Any other extension, or none, gives a GameFontInfo.
                string sExt = global::System.IO.Path.GetExtension(i_fontList[i]).ToLower();

                if (sExt == ".spritefont")
                {
                    m_fonts.Add(new SpriteFontInfo());
                }
                else
                {
                    m_fonts.Add(new GameFontInfo());
                }

                // The font just added is loaded by its path with the extension stripped.
                m_fonts[m_fonts.Count - 1].Load(PathManager.RemoveFileExtension(i_fontList[i]));
            }
        }

        public void DrawText(int i_fontID, Vector2 pos, string text, Color color, float i_fScale, float i_fPriority)
        {
            // Only the upper bound of the ID is asserted.
            Paris.System.Utilities.Assert.Throw(i_fontID < m_fonts.Count, "Invalid font");
            m_fonts[i_fontID].DrawText(pos, text, color, i_fScale, i_fPriority);
        }

        public void DrawText(int i_fontID, Vector2 pos, StringBuilder text, Color color, float i_fScale, float i_fPriority)
        {
            Paris.System.Utilities.Assert.Throw(i_fontID < m_fonts.Count, "Invalid font");
            m_fonts[i_fontID].DrawText(pos, text, color, i_fScale, i_fPriority);
        }

        public Vector2 MeasureString(int i_fontID, string i_sString)
        {
            Paris.System.Utilities.Assert.Throw(i_fontID < m_fonts.Count, "Invalid font");
            return m_fonts[i_fontID].MeasureString(i_sString);
        }

        public Vector2 MeasureString(int i_fontID, StringBuilder i_sString)
        {
            Paris.System.Utilities.Assert.Throw(i_fontID < m_fonts.Count, "Invalid font");
            return m_fonts[i_fontID].MeasureString(i_sString);
        }

        public FontInfo GetFontInfo(int i_fontID)
        {
            Paris.System.Utilities.Assert.Throw(i_fontID < m_fonts.Count, "Invalid font");
            return m_fonts[i_fontID];
        }

        public bool FontContainsChar(int i_fontID, char i_char)
        {
            // Unlike the other lookups, an out-of-range ID, negative ones included, gives false
            // here instead of going through the assert.
            if (i_fontID >= 0 && i_fontID < Count)
            {
                return m_fonts[i_fontID].ContainsChar(i_char);
            }

            return false;
        }
    }
}
