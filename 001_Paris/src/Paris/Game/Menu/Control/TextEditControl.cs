/*
 * Edits a short string in place from a keyboard or a pad, chosen by the controller type that
 * TickFocus records each time the field ticks with focus. Keyboard input is read in TickFocus from
 * just-pressed keys. The pad goes through the Pressed handlers, which add nothing when that type
 * is Keyboard. Edits go through AddCharacter and RemoveCharacter, so the length cap holds for both
 * paths. Render draws the text and, while focused, a box cursor after its measured width;
 * GetSelectionZone gives the matching area.
 */
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine;
using Paris.Engine.Controller;
using Paris.Engine.Graphics;
using Paris.Game.Data;
using Paris.System.Input;

namespace Paris.Game.Menu.Control
{
    /// <summary>
    /// One-line text field. While it has the menu focus, keyboard letters, digits (and spaces when
    /// allowed) are typed into Value and Backspace erases; with a pad, up/down change the last
    /// letter, right adds a letter and left erases one.
    /// </summary>
    public class TextEditControl : MenuObject
    {
        const char FIRST_LETTER = 'A';
        const char LAST_LETTER = 'Z';

        string m_sValue = "";
        bool m_bAllowSpaces = true;
        /// <summary>
        /// Only AddCharacter enforces this cap, so a longer string can still be set through Value.
        /// With 0 or less, nothing can be typed.
        /// </summary>
        int m_iMaxCharacters = 16;
        Vector2 m_vCursorOffset = Vector2.Zero;
        /// <summary>
        /// The width is also added to the selection zone, so the cursor stays inside it.
        /// </summary>
        Vector2 m_vCursorSize = new Vector2(6.0f, 1.0f);
        Color m_textColor = Color.White;
        FontData.FontType m_font = FontData.FontType.Game;

        /// <summary>
        /// Input type of the controller that last ticked the focus; the pad editing is ignored
        /// for the keyboard, which types instead.
        /// </summary>
        ParisInputType m_inputType = ParisInputType.None;

        #region Properties

        public string Value
        {
            get { return m_sValue; }
            set { m_sValue = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Spaces can be typed.")]
        public bool AllowSpaces
        {
            get { return m_bAllowSpaces; }
            set { m_bAllowSpaces = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Maximum number of characters.")]
        public int MaxCharacters
        {
            get { return m_iMaxCharacters; }
            set { m_iMaxCharacters = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Cursor offset from the end of the text.")]
        public Vector2 CursorOffset
        {
            get { return m_vCursorOffset; }
            set { m_vCursorOffset = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Size of the cursor box.")]
        public Vector2 CursorSize
        {
            get { return m_vCursorSize; }
            set { m_vCursorSize = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Text color.")]
        public Color TextColor
        {
            get { return m_textColor; }
            set { m_textColor = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Draw text with this font.")]
        public FontData.FontType TextFont
        {
            get { return m_font; }
            set { m_font = value; }
        }

        #endregion

        #region Methods

        private void AddCharacter(char i_char)
        {
            // Characters past the cap are dropped without any error.
            if (m_sValue.Length < m_iMaxCharacters)
                m_sValue += i_char;
        }

        private void RemoveCharacter()
        {
            // On an empty value, Backspace or pad left does nothing.
            if (m_sValue.Length > 0)
                m_sValue = m_sValue.Substring(0, m_sValue.Length - 1);
        }

        /// <summary>
        /// Steps the last letter through A-Z, wrapping at both ends; an empty value starts at A.
        /// </summary>
        private void ChangeLastLetter(int i_iStep)
        {
            if (m_sValue.Length == 0)
            {
                AddCharacter(FIRST_LETTER);
                return;
            }

            // Worked: a last 'z' becomes 'Z', and +1 gives '[', which is past Z and wraps to 'A'.
            // An 'a' with -1 gives '@', which wraps to 'Z'. A digit or space is outside A-Z and
            // becomes 'A' whatever the step. The result is always uppercase.
            char c = char.ToUpper(m_sValue[m_sValue.Length - 1]);
            if (c < FIRST_LETTER || c > LAST_LETTER)
                c = FIRST_LETTER;
            else
            {
                c = (char)(c + i_iStep);
                if (c > LAST_LETTER) c = FIRST_LETTER;
                else if (c < FIRST_LETTER) c = LAST_LETTER;
            }
            m_sValue = m_sValue.Substring(0, m_sValue.Length - 1) + c;
        }

        public override void TickFocus(float i_fDeltaTime, BaseController i_controller)
        {
            base.TickFocus(i_fDeltaTime, i_controller);

            // A null controller stores None, which the Pressed handlers treat as a pad.
            m_inputType = i_controller != null ? i_controller.GetControllerType() : ParisInputType.None;
            if (m_inputType != ParisInputType.Keyboard)
                return;

            InputManager input = InputManager.Singleton;
            bool bShift = input.IsKeyPressed(Keys.LeftShift) || input.IsKeyPressed(Keys.RightShift);

            // Relies on Keys.A to Keys.Z being consecutive in the XNA enum; e.g. Keys.C gives
            // 'a'+2 = 'c', or 'C' while either shift is held. Several letters just pressed in one
            // frame are appended in alphabetical order, not press order.
            for (Keys key = Keys.A; key <= Keys.Z; key++)
            {
                if (input.IsKeyJustPressed(key))
                {
                    char c = (char)('a' + (key - Keys.A));
                    AddCharacter(bShift ? char.ToUpper(c) : c);
                }
            }

            // Digits ignore shift, and numeric keypad keys are not read.
            for (Keys key = Keys.D0; key <= Keys.D9; key++)
            {
                if (input.IsKeyJustPressed(key))
                    AddCharacter((char)('0' + (key - Keys.D0)));
            }

            if (m_bAllowSpaces && input.IsKeyJustPressed(Keys.Space))
                AddCharacter(' ');

            // Backspace runs after the additions, so a letter and Backspace in one frame leave the
            // value unchanged, unless the cap dropped the letter.
            if (input.IsKeyJustPressed(Keys.Back))
                RemoveCharacter();
        }

        /// <summary>
        /// Up steps the last letter forward (A to B) and down steps it backward; both apply to pads
        /// only.
        /// </summary>
        public override void PressedUp()
        {
            base.PressedUp();
            if (m_inputType != ParisInputType.Keyboard)
                ChangeLastLetter(1);
        }

        public override void PressedDown()
        {
            base.PressedDown();
            if (m_inputType != ParisInputType.Keyboard)
                ChangeLastLetter(-1);
        }

        /// <summary>
        /// Right appends an 'A' that up and down can then change.
        /// </summary>
        public override void PressedRight()
        {
            base.PressedRight();
            if (m_inputType != ParisInputType.Keyboard)
                AddCharacter(FIRST_LETTER);
        }

        public override void PressedLeft()
        {
            base.PressedLeft();
            if (m_inputType != ParisInputType.Keyboard)
                RemoveCharacter();
        }

        public override Rectangle GetSelectionZone()
        {
            // An empty value is measured as one space, so the zone keeps a line's height and a
            // non-zero width.
            Vector2 vSize = Renderer.Singleton.MeasureString((int)m_font, m_sValue.Length > 0 ? m_sValue : " ");
            // The zone sits above Position by the text height, as in TextSelectionItem. No
            // alignment is applied, so it always starts at Position.X.
            return new Rectangle((int)Position.X, (int)(Position.Y - vSize.Y), (int)vSize.X + (int)m_vCursorSize.X, (int)vSize.Y);
        }

        public override void Render()
        {
            base.Render();

            Renderer renderer = Renderer.Singleton;
            renderer.DrawText((int)m_font, Position2D, m_sValue, m_textColor);

            // The cursor follows the text while the field has the focus.
            if (IsMenuFocus)
            {
                // The cursor X is the measured width of the whole value, so it sits just after the
                // last character; e.g. text 40 wide at X 100 with zero offset puts the box at 140.
                Vector2 vCursorPos = Position2D + new Vector2(renderer.MeasureString((int)m_font, m_sValue).X, 0.0f) + m_vCursorOffset;
                // A forced renderer colour, when set, recolours the cursor too.
                Color cursorColor = renderer.ForcedTextColor.HasValue ? renderer.ForcedTextColor.Value : m_textColor;
                renderer.DrawBox(new Rectangle((int)vCursorPos.X, (int)vCursorPos.Y, (int)m_vCursorSize.X, (int)m_vCursorSize.Y), cursorColor);
            }
        }

        #endregion
    }
}
