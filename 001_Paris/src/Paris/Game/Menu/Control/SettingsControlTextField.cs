/*
 * Turns key presses into a single-line text setting while the control is selected, and draws that
 * text with a cursor at its end. Tick reads the allowed keys each frame and passes each new
 * character through AddText, which enforces the length limit and raises ChangedValue. Render draws
 * the typed text, or the default text when the field is unselected and empty. Value also falls
 * back to the default text, so callers reading it never receive an empty string unless
 * DefaultValue itself is empty.
 */
namespace Paris.Game.Menu.Control
{
    using Engine;
    using Engine.Graphics;
    using Engine.Graphics.Animations;
    using Paris.System.Input;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Input;

    //! \brief Settings control for text field
    public class SettingsControlTextField : SettingsControl
    {
        private const string TEXTFIELD_CURSOR = "2d\\Animations\\Menus\\Settings\\TextCursor\\Textcursor";

        //! \brief Text max length
        public int MaxLength
        {
            private get { return m_iMaxLength; }
            set { m_iMaxLength = value; }
        }

        //! \brief Text content
        public string Value
        {
            get
            {
                // An empty typed value reports DefaultValue instead, so the default counts as the
                // setting until the user types something.
                if (m_sValue.Length == 0)
                    return m_sDefaultValue;
                else
                    return m_sValue;
            }
            set { m_sValue = value; }
        }

        //! \brief Default text content
        public string DefaultValue
        {
            get { return m_sDefaultValue; }
            set { m_sDefaultValue = value; }
        }

        //! \brief Init object settings
        public override void Init(string i_sLabelPath, Vector2 i_vPos, int i_Width)
        {
            base.Init(i_sLabelPath, i_vPos, i_Width);
            m_iWidth = i_Width;
            m_cursor.AnimationSetPath = TEXTFIELD_CURSOR;
        }

        //! \brief Update control
        public override void Tick(float i_fDeltaTime)
        {
            // The base Tick clears JustChangedValue first, so a change raised by the key handling
            // below stays visible to callers until the next Tick.
            base.Tick(i_fDeltaTime);

            if (Selected)
            {
                // Each allowed key is mapped to a character by parsing its enum name, so the order
                // of the branches matters.
                foreach (Keys key in TEXTFIELD_ALPHANUMERIC_KEYS)
                {
                    if (InputManager.Singleton.IsKeyJustPressed(key))
                    {
                        // A numpad key name is seven characters long, and its last character is
                        // the digit: NumPad7 adds "7".
                        if (key.ToString().Length == 7 && key.ToString().Substring(0, 6) == "NumPad")
                        {
                            AddText(key.ToString().Substring(6, 1));
                        }
                        else if (key.ToString().Length == 2 && key.ToString().Substring(0, 1) == "D")
                        {
                            // Top-row digits such as D7 add "7", but only when neither Shift key
                            // is held, so shifted digits add nothing.
                            if (!InputManager.Singleton.IsKeyPressed(Keys.RightShift) &&
                                !InputManager.Singleton.IsKeyPressed(Keys.LeftShift))
                            {
                                AddText(key.ToString().Substring(1, 1));
                            }
                        }
                        else
                        {
                            // Letter keys have one-character names, so Keys.D reaches this branch
                            // rather than the digit branch; Shift gives "D", otherwise "d".
                            if (    InputManager.Singleton.IsKeyPressed(Keys.RightShift)
                                ||  InputManager.Singleton.IsKeyPressed(Keys.LeftShift))
                                AddText(key.ToString().ToUpper());
                            else
                                AddText(key.ToString().ToLower());
                        }
                    }
                }

                // Backspace removes the last character when there is one, and raises ChangedValue
                // even when the value is already empty.
                if (InputManager.Singleton.IsKeyJustPressed(Keys.Back))
                {
                    if (m_sValue.Length > 0)
                        m_sValue = m_sValue.Remove(m_sValue.Length - 1);

                    ChangedValue();
                }

                m_cursor.Tick(i_fDeltaTime);
            }
        }

        //! \brief Render control
        public override void Render()
        {
            base.Render();

            // Animation states 0 and 1 draw no text; Select and Unselect switch the label to
            // states 3 and 2, in which the text and cursor appear.
            if (CurrentAnimation != 0 && CurrentAnimation != 1)
            {
                Renderer renderer = Renderer.Singleton;
                Vector2 pos = m_label.Position2D;

                if (m_label.AnimationSetPath != "")
                {
                    // With a label, the text starts at the fixed info offset minus half the width:
                    // a width of 100 places it 135 - 50 = 85 pixels right of the label.
                    pos.X += SETTINGSCONTROL_SETTINGS_INFO_OFFSET_X - m_iWidth / 2;
                }

                pos.Y += TextOffsetY;

                // A selected but empty field draws its empty value rather than the default, so the
                // user edits from a blank field.
                if (Selected || m_sValue.Length > 0 )
                    renderer.DrawText(FontType, pos, m_sValue, Color.Black);
                else
                    renderer.DrawText(FontType, pos, m_sDefaultValue, Color.Black);

                if (Selected && m_sValue.Length < MaxLength)
                {
                    // The cursor sits right after the typed text, at the measured width of the
                    // string in the current font.
                    pos.X += renderer.MeasureString(FontType, m_sValue).X;
                    m_cursor.SetPosition(pos);
                    m_cursor.Render();
                }
            }
        }

        //! \brief Add text to the control
        private void AddText(string i_text)
        {
            // A MaxLength of 0 removes the limit; otherwise text that would exceed it is dropped
            // whole, and ChangedValue is still raised.
            if (m_iMaxLength == 0 || (m_sValue.Length + i_text.Length <= m_iMaxLength))
            {
                m_sValue += i_text;
            }

            ChangedValue();
        }

        //! \brief Control content
        private string m_sValue = "";
        //! \brief Default control text
        private string m_sDefaultValue = "";
        //! \brief Maximum length of control content
        private int m_iMaxLength = 0;
        //! \brief Settings width
        private int m_iWidth = 0;
        //! \brief Cursor animation
        private AnimatedObject2d m_cursor = new AnimatedObject2d();

        //! \brief Allowed keys
        private static readonly Keys[] TEXTFIELD_ALPHANUMERIC_KEYS = 
        {
            Keys.A, Keys.B, Keys.C, Keys.D, Keys.E, Keys.F, Keys.G, Keys.H, Keys.I, Keys.J, Keys.K, Keys.L, Keys.M, Keys.N, Keys.O, Keys.P, Keys.Q, Keys.R, Keys.S, Keys.T, Keys.U, Keys.V, Keys.W, Keys.X, Keys.Y, Keys.Z,
            Keys.NumPad0, Keys.NumPad1, Keys.NumPad2, Keys.NumPad3, Keys.NumPad4, Keys.NumPad5, Keys.NumPad6, Keys.NumPad7, Keys.NumPad8, Keys.NumPad9,
            Keys.D0, Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9
        };
    }
}
