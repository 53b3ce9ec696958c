namespace Paris.Engine.System.Localisation
{
    using Paris.Engine.Context;
    using global::System.Collections.Generic;
    
    public class LocManager
    {
        public static string LOCMANAGER_ROOT_PATH = "Global\\Loc\\";
        private static LocManager ms_singleton = null;
        private string[] m_languages;
        /// <summary>
        ///   A list of strings. ID of the list is the ID of the strings.
        /// </summary>
        private List<string> m_strings = new List<string>();
        public LocManager()
        {
            ms_singleton = this;
        }

        public static LocManager Singleton
        {
            get
            {
                if (ms_singleton == null)
                    new LocManager();
                return ms_singleton;
            }
        }

        private int m_iCurrentLanguage = -1;
        public int CurrentLanguage
        {
            get { return m_iCurrentLanguage; }
            set
            {
                // Out-of-range indexes, the same language again, or a call before Init are all
                // ignored without any message. Negative values pass the check and then throw when
                // used as an array index.
                if (m_languages != null &&
                    value != m_iCurrentLanguage &&
                    value < m_languages.Length)
                {
                    m_iCurrentLanguage = value;
                    Load(m_languages[value]);
                }
            }
        }
        /// <summary>
        /// Initializes the Manager
        /// </summary>
        /// <param name="l_languages">An array of all supported languages to be encountered, in XML file
        /// format (not the same as Microsoft's internal languages (xx-XX))</param>
        public void Init(string[] l_languages, int i_startLanguage)
        {
            m_languages = l_languages;
            // The start language is set through the property, so the string table for it is loaded
            // during Init; passing -1 loads nothing.
            CurrentLanguage = i_startLanguage;
        }

        private void Load(string i_sFilename)
        {
            m_strings = Paris.Engine.Context.ContextManager.Singleton.LoadContent<List<string>>(LOCMANAGER_ROOT_PATH + i_sFilename);
        }

        public string GetString(int i_stringID)
        {
            // Ids past the end get a visible placeholder string rather than an exception. Negative
            // ids still throw.
            if (i_stringID < m_strings.Count)
            {
                return m_strings[i_stringID];
            }
            else
            {
                return "INVALID STRING";
            }
        }
        /// <summary>
        /// Prints one XML CharacterRegion block for each distinct character in the text, in the
        /// order the characters first appear, for building a font character list.
        /// </summary>
        public static void HackOuputCharacters(string text)
        {
            Dictionary<char, bool> characters = new Dictionary<char, bool>();
            foreach(char c in text)
            {
                if (!characters.ContainsKey(c))
                    characters.Add(c, true);
            }
            foreach (char c in characters.Keys)
            {
                global::System.Console.WriteLine("<CharacterRegion>");
                global::System.Console.WriteLine("    <Start>&#{0};</Start>", (int)c);
                global::System.Console.WriteLine("    <End>&#{0};</End>", (int)c);
                global::System.Console.WriteLine("</CharacterRegion>");
            }
        }
    }
}
