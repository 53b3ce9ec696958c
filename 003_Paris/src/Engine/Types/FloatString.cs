/*
 * Pairs a float with its formatted text, rebuilt with String.Format and the format string whenever
 * the value changes or the format is set. StringValue can override the text until the next Value
 * assignment.
 */
using System;
using Microsoft.Xna.Framework;

namespace Paris.Engine.Types
{
    public class FloatString
    {
        private float m_fFloat;
        private string m_sString = "0";
        private string m_sFormat = "{0}";
        private bool m_bForcedStringValue = false;

        public FloatString() { }

        public float Value 
        {
            get
            {
                return m_fFloat;
            }
            set
            {
                // A same-value assignment skips reformatting unless the text was overridden, so
                // any assignment clears an override.
                if (m_fFloat != value || m_bForcedStringValue)
                {
                    m_fFloat = value;
                    m_sString = String.Format(m_sFormat, m_fFloat);
                    m_bForcedStringValue = false;
                }
            }    
        }

        public string StringValue
        {
            get
            {
                return m_sString;
            }
            set
            {
                m_sString = value;
                m_bForcedStringValue = true;
            }
        }

        public string Format
        {
            get
            {
                return m_sFormat;
            }
            set
            {
                m_sFormat = value;
                m_sString = String.Format(m_sFormat, m_fFloat);
            }
        }

        public override string ToString()
        {
            return m_sString;
        }
    }
}
