namespace Paris.Engine.Graphics.Font
{
    using NLog;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using global::System.Diagnostics;
    using global::System.Text;
    using global::System.Xml.Serialization;    
    using Paris.Engine.Context;    
    #region Enums
    /// <summary>
    /// Used to indicate how a string should be drawn
    /// when there are multiple needs, for example, rendering
    /// 
    /// alpha - 32
    /// beta - 30
    /// gamma - 32
    /// 
    /// In this case, an AlignRight flag would provide perfect output, but
    /// AlignLeft would provide jagged output. 
    /// </summary>
    public enum StringBorder
    {
        Default,
        AlignRight,
        AlignLeft
    }
    #endregion
    /// <summary>
    /// An XML / Xna friendly font. Specify one source, name each of your character ranges, then
    /// say where the characters start on the texture sheet.
    /// </summary>
    [XmlInclude(typeof(List<Microsoft.Xna.Framework.Vector3>))]
    [XmlInclude(typeof(List<Microsoft.Xna.Framework.Rectangle>))]
    [XmlInclude(typeof(Microsoft.Xna.Framework.Vector3))]
    [XmlInclude(typeof(Microsoft.Xna.Framework.Rectangle))]
    [XmlInclude(typeof(List<Microsoft.Xna.Framework.Vector2>))]
    public class GameFont
    {
        /// <summary>
        /// PNG with all characters
        /// </summary>
        private string m_sTextureFilename = "";

        /// <summary>
        /// The width of character within texture
        /// </summary>
        private int m_iWidth = 8;
        /// <summary>
        /// The height of character within texture
        /// </summary>
        private int m_iHeight = 8;
        /// <summary>
        /// Base is the point where all characters are lined upto
        /// </summary>
        private int m_iBaseline = 8;

        /// <summary>
        /// Character id at the top right corner of the font, the first character to draw.
        /// </summary>
        private int m_iBaseCharacterID = 32;

        /// <summary>
        /// How many pixels will the space character cover.
        /// </summary>
        private int m_iSpaceWidth = 4;

        /// <summary>
        /// How many pixels between each character on the fly.
        /// </summary>
        private int m_iSpacing;

        /// <summary>
        /// The individual characters within the array.
        /// </summary>
        private List<Microsoft.Xna.Framework.Rectangle> m_characters = new List<Microsoft.Xna.Framework.Rectangle>();
        private Microsoft.Xna.Framework.Graphics.Texture2D m_texture;

        #region Accessors
        /// <summary>
        /// The filename of the texture source - prefix should be Content\
        /// </summary>
        public string TextureFilename
        {
            get { return m_sTextureFilename; }
            set
            {
                if (m_sTextureFilename != value && !string.IsNullOrEmpty(value))
                {
                    if (ContextManager.Singleton != null)
                        m_texture = ContextManager.Singleton.LoadContent<Microsoft.Xna.Framework.Graphics.Texture2D>(value);
                    else
                        log.Error("Trying to load a texture while ContextManager is not initialized.");
                }
                m_sTextureFilename = value;
            }
        }
        
        /// <summary>
        /// The distance between the base of a character and the top left corner of the source texture.
        /// The source point for drawing is the top-left corner, so a perfect alignment with a calculated baseline will cause the characters
        /// to appear too close to the baseline. Makes sense? Its hard to describe, but all your starting characters should start away from the
        /// required baseline if you're wanting to use it.
        /// </summary>
        public int Baseline
        {
            get { return m_iBaseline; }
            set { m_iBaseline = value; }
        }

        /// <summary>
        /// The distance between each character when rendering.
        /// </summary>
        public int CharacterSpacing
        {
            get { return m_iSpacing; }
            set { m_iSpacing = value; }
        }

        /// <summary>
        /// How many pixels wide each character is. This is used to calculate where in the texture to look for a character.
        /// </summary>
        public int TiledCharacterWidth
        {
            get { return m_iWidth; }
            set { m_iWidth = value; }
        }
        /// <summary>
        /// How tall each tiled character is. This is used to calculate when in the texture to look for a character.
        /// </summary>
        public int TiledCharacterHeight
        {
            get { return m_iHeight; }
            set { m_iHeight = value; }
        }
        /// <summary>
        /// The first character in the texture. The ASCII value of the character at the top left corner of the texture.
        /// </summary>
        public int BaseCharacter
        {
            get { return m_iBaseCharacterID; }
            set { m_iBaseCharacterID = value; }
        }
        /// <summary>
        /// How many pixels the space character should take.
        /// </summary>
        public int SpaceSize
        {
            get { return m_iSpaceWidth; }
            set { m_iSpaceWidth = value; }
        }
        /// <summary>
        /// Returns the rectangle crop areas for each character we know about.
        /// </summary>
        public List<Microsoft.Xna.Framework.Rectangle> Characters
        {
            get { return m_characters; }
            set { m_characters = value; }
        }
        #endregion
        public void Render(Microsoft.Xna.Framework.Vector2 i_vpos, string i_text, Microsoft.Xna.Framework.Color i_color, float i_fScale)
        {
            if (m_texture != null)
                Render(Renderer.Singleton, i_text, i_vpos, m_texture, i_color,
                    Characters, CharacterSpacing, BaseCharacter, Baseline, SpaceSize, i_fScale);
        }
        public void Render(Microsoft.Xna.Framework.Vector2 i_vpos, StringBuilder i_text, Microsoft.Xna.Framework.Color i_color, float i_fScale)
        {
            if (m_texture != null)
                Render(Renderer.Singleton, i_text.ToString(), i_vpos, m_texture, i_color,
                    Characters, CharacterSpacing, BaseCharacter, Baseline, SpaceSize, i_fScale);
        }
        /// <summary>
        /// Reads a colour code of the form |[AARRGGBB], which is eleven characters long, with alpha
        /// first. Returns 10, the number of characters after i_start that belong to the code, or -1
        /// if there is no code at that position.
        /// </summary>
        public static int FindColorCode(int i_start, string i_sText, out Microsoft.Xna.Framework.Color i_color)
        {
            i_color = Microsoft.Xna.Framework.Color.White;
            // Check for color codes.
            int currentIndex = i_start;
            if (i_sText[currentIndex] == '|')
            {
                if (i_sText.Length > currentIndex + 1 && i_sText[currentIndex + 1] == '[')
                {
                    // Requires the closing ']' at offset 10 before reading the hex digits, so a
                    // truncated code is drawn as plain text.
                    if (i_sText.Length > currentIndex + 10 && i_sText[currentIndex + 10] == ']')
                    {
                        // Every code is |[1110FF] for example. [RR] for Red, [BB] for Blue, [GG] for Green and [AA] for Alpha.
                        currentIndex += 2;
                        byte one = ParisMath.HexToByte('0');
                        byte two = ParisMath.HexToByte('0');

                        i_color.A = (byte)((ParisMath.HexToByte(i_sText[currentIndex]) << 4) + ParisMath.HexToByte(i_sText[currentIndex + 1]));
                        currentIndex += 2;
                        i_color.R = (byte)((ParisMath.HexToByte(i_sText[currentIndex]) << 4) + ParisMath.HexToByte(i_sText[currentIndex + 1]));
                        currentIndex += 2;
                        i_color.G = (byte)((ParisMath.HexToByte(i_sText[currentIndex]) << 4) + ParisMath.HexToByte(i_sText[currentIndex + 1]));
                        currentIndex += 2;
                        i_color.B = (byte)((ParisMath.HexToByte(i_sText[currentIndex]) << 4) + ParisMath.HexToByte(i_sText[currentIndex + 1]));
                        currentIndex += 2;
                        // Position ten, the ']', is not added to currentIndex, so the result is
                        // 10. The caller's own ++i then steps past the bracket.
                        return (currentIndex - i_start);
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Renders a string using a font info object.
        /// </summary>
        /// <param name="i_renderer">The renderer.</param>
        /// <param name="i_sText">The text to render.</param>
        /// <param name="i_vPos">The Top-Right corner pixel position of the text.</param>
        /// <param name="i_texture">The texture to get characters from.</param>
        /// <param name="i_color">The color overlay to draw with.</param>
        /// <param name="i_characters">The characters string list.</param>
        /// <param name="i_spacing">The character spacing.</param>
        /// <param name="i_baseCharacter">The base character ID.</param>
        /// <param name="i_spaceSize">The number of pixels to output when a ' ' character is found.</param>
        public static void Render(Renderer i_renderer, string i_sText, Microsoft.Xna.Framework.Vector2 i_vPos, Microsoft.Xna.Framework.Graphics.Texture2D i_texture, Microsoft.Xna.Framework.Color i_color, List<Microsoft.Xna.Framework.Rectangle> i_characters, int i_spacing, int i_baseCharacter, int i_baseline, int i_spaceSize, float i_fScale)
        {
            Microsoft.Xna.Framework.Vector2 vPos = i_vPos; // internal cursor position.
            // The cursor moves up by the scaled baseline; for example, a baseline of 8 at scale 2
            // lifts the text by 16 pixels.
            vPos.Y -= i_baseline* i_fScale;
            for (int i = 0; i < i_sText.Length; ++i)
            {
                Microsoft.Xna.Framework.Color color = Microsoft.Xna.Framework.Color.White;
                int colorLength = FindColorCode(i, i_sText, out color);
                if (colorLength >= 0)
                {
                    // A forced renderer colour overrides inline codes; the code text is still
                    // skipped either way.
                    if (!i_renderer.ForcedTextColor.HasValue)
                    { 
                        i_color = color;
                        i_renderer.LastDrawTextColor = i_color;
                    }
                    // Skip the next 10 characters - since we know a color code is in place.
                    i += colorLength;
                }
                else
                {
                    // Find the character to draw and render it.
                    // ID = source - base
                    int id = (int)i_sText[i];
                    switch ((char)id)
                    {
                        #region Space Character
                        case ' ':
                            vPos.X += i_spaceSize* i_fScale;
                            break;
                        #endregion
                        #region Actual Character
                        default:
                            // Characters map to glyphs by code minus the base character; with base
                            // 32, 'A' (65) is glyph 33. Codes outside the range, and empty glyph
                            // rectangles, draw nothing and advance nothing.
                            id -= i_baseCharacter;
                            if ((id >= 0) && (id < i_characters.Count))
                            {
                                if (!i_characters[id].IsEmpty)
                                {
                                    // Render the individual character now.
                                    Microsoft.Xna.Framework.Vector2 sourcePosition = new Microsoft.Xna.Framework.Vector2(i_characters[id].X, i_characters[id].Y);
                                    Microsoft.Xna.Framework.Vector2 size = new Microsoft.Xna.Framework.Vector2(i_characters[id].Width, i_characters[id].Height);
                                    i_renderer.DrawTexture(i_texture, sourcePosition, size, vPos, size*i_fScale, i_color);

                                    // Move the cursor along by this characters' width.
                                    vPos.X += size.X * i_fScale;
                                    // Add some spacing between each character, but only if there's
                                    // another character there.
                                    if (i < (i_sText.Length - 1))
                                        vPos.X += i_spacing * i_fScale;
                                }
                            }
                            break;
                        #endregion
                    }
                }
            }
        }

        #region ILog
        private static Logger log = LogManager.GetCurrentClassLogger();
        #endregion
    }

    public abstract class FontInfo
    {
        public abstract int BaseLine
        {
            get;
        }
        
        public abstract int WidestChar
        {
            get;
        }

        public abstract int HeightFromBaseLine
        {
            get;
        }

        public abstract int Spacing
        {
            get;
        }

        public abstract void DrawText(Microsoft.Xna.Framework.Vector2 pos, string text, Microsoft.Xna.Framework.Color color,float i_fScale,float i_fPriority);
        public abstract void DrawText(Microsoft.Xna.Framework.Vector2 pos, StringBuilder text, Microsoft.Xna.Framework.Color color, float i_fScale, float i_fPriority);
        public abstract Microsoft.Xna.Framework.Vector2 MeasureString(string i_sString);
        public abstract Microsoft.Xna.Framework.Vector2 MeasureString(StringBuilder i_sString);

        public virtual void Load(string i_sFilename)
        {
            
        }

        public virtual bool ContainsChar(char i_char)
        {
            return false;
        }
    }

    public class GameFontInfo : Paris.Engine.Graphics.Font.FontInfo
    {
        private GameFont m_gameFont;
        private int m_widestChar;
        private int m_heightFromBaseLine;
        public GameFont Font
        {
            get { return this.m_gameFont; }
        }

        #region FontInfo Overriden

        public override int WidestChar
        {
            get { return m_widestChar; }
        }

        public override int BaseLine
        {
            get { return this.Font.Baseline; }
        }

        public override int HeightFromBaseLine
        {
            get { return this.m_heightFromBaseLine; }
        }

        public override int Spacing
        {
            get { return this.m_gameFont.CharacterSpacing; }
        }

        public override void Load(string i_sFilename)
        {
            base.Load(i_sFilename);
            this.m_gameFont = ContextManager.Singleton.LoadContent<GameFont>(i_sFilename);
            // The widest character starts at the space width, so it is never less than SpaceSize.
            m_widestChar = this.m_gameFont.SpaceSize;
            foreach(Microsoft.Xna.Framework.Rectangle rect in this.m_gameFont.Characters)
            {
                if (rect.Width > this.m_widestChar)
                    this.m_widestChar = rect.Width;
                // This takes Height minus the font baseline.
                if (rect.Height - this.m_gameFont.Baseline > this.m_heightFromBaseLine)
                    this.m_heightFromBaseLine = rect.Height - this.m_gameFont.Baseline;
            }
        }

        public override void DrawText(Microsoft.Xna.Framework.Vector2 pos, string text, Microsoft.Xna.Framework.Color color, float i_fScale, float i_fPriority)
        {
            if (this.m_gameFont != null)
            {
                this.m_gameFont.Render(pos, text, color, i_fScale);
            }
        }

        public override void DrawText(Microsoft.Xna.Framework.Vector2 pos, StringBuilder text, Microsoft.Xna.Framework.Color color, float i_fScale, float i_fPriority)
        {
            if (this.m_gameFont != null)
            {
                this.m_gameFont.Render(pos, text, color, i_fScale);
            }
        }

        public override Microsoft.Xna.Framework.Vector2 MeasureString(string i_sString)
        {
            if (this.m_gameFont != null)
            {
                // The height is always the tiled character height, whatever the text; only the
                // width depends on the characters.
                Microsoft.Xna.Framework.Vector2 size = new Microsoft.Xna.Framework.Vector2(0, this.m_gameFont.TiledCharacterHeight);
                for (int i = 0; i < i_sString.Length; ++i)
                {
                    Microsoft.Xna.Framework.Color color = Microsoft.Xna.Framework.Color.White;
                    int colorLength = GameFont.FindColorCode(i, i_sString, out color);
                    if (colorLength >= 0)
                    {
                        // Skip the next 10 characters - since we know a color code is in place.
                        i += colorLength;
                    }
                    else
                    {
                        // Find the character to draw and render it.
                        // ID = source - base
                        int id = (int)i_sString[i];
                        switch ((char)id)
                        {
                            #region Space Character
                            case ' ':
                                {
                                    // The space width is added unscaled, like every width here, so
                                    // the result matches Render only at scale 1.
                                    size.X += this.m_gameFont.SpaceSize;
                                }
                                break;
                            #endregion
                            #region Actual Character
                            default:
                                id -= this.m_gameFont.BaseCharacter;
                                if ((id >= 0) && (id < this.m_gameFont.Characters.Count))
                                {
                                    if (!this.m_gameFont.Characters[id].IsEmpty)
                                    {
                                        size.X += this.m_gameFont.Characters[id].Width;
                                        if (i < (i_sString.Length - 1))
                                            size.X += this.m_gameFont.CharacterSpacing;
                                    }
                                }
                                break;
                            #endregion
                        }
                    }
                }
                return size;
            }
            else
            {
                return Microsoft.Xna.Framework.Vector2.Zero;
            }
        }

        public override Microsoft.Xna.Framework.Vector2 MeasureString(StringBuilder i_sString)
        {
            return this.MeasureString(i_sString.ToString());
        }

        public override bool ContainsChar(char i_char)
        {
            // Only checks the glyph range; a glyph with an empty rectangle still counts as
            // contained. A space counts only when it falls at or above BaseCharacter.
            int id = i_char - this.m_gameFont.BaseCharacter;
            return ((id >= 0) && (id < this.m_gameFont.Characters.Count));
        }
        #endregion
    }
}
