/*
 * Keeps an int together with its text formatted by Format, so the string is rebuilt only when
 * something changes. StringValue can force any text, which lasts until the next Value assignment,
 * even of the same number. Example: Format "{0:D3}" with Value 7 gives "007".
 */
namespace Paris.Engine.Types
{
    public class IntString
    {
        public int Value
        {
            get { return m_iInt; }
            set
            {
                // Equal values skip formatting, except after a forced string, which must be
                // replaced.
                if (m_iInt != value || m_bForcedStringValue)
                {
                    m_iInt = value;
                    m_sString = string.Format(m_sFormat, m_iInt);
                    m_bForcedStringValue = false;
                }
            }
        }
        public string StringValue
        {
            get { return m_sString; }
            set
            {
                m_sString = value;
                m_bForcedStringValue = true;
            }
        }
        public string Format
        {
            get { return m_sFormat; }
            set { m_sFormat = value; m_sString = string.Format(m_sFormat, m_iInt); }
        }

        public override string ToString()
        {
            return m_sString;
        }

        private int m_iInt;
        private string m_sString = "0";

        private string m_sFormat = "{0}";

        private bool m_bForcedStringValue;
    }
}
