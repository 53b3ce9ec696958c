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
        /// One selectable language: the name of its string table (CodeName), the name shown in
        /// the options (LanguageName) and the font its text needs (FontName).
        /// </summary>
        public class LanguageInfo
        {
            public string CodeName;
            public string LanguageName;
            public string FontName;
        }

        private List<LanguageInfo> m_languageList = new List<LanguageInfo>();

        /// <summary>
        /// The languages given to Init, in the order of their indexes (CurrentLanguage).
        /// </summary>
        public List<LanguageInfo> LanguageList
        {
            get { return m_languageList; }
        }

        /// <summary>
        /// String table name of the current language, "" before a language is set.
        /// </summary>
        public string LanguageCodeName
        {
            get { return (m_languages != null && m_iCurrentLanguage >= 0 && m_iCurrentLanguage < m_languages.Length) ? m_languages[m_iCurrentLanguage] : ""; }
        }

        /// <summary>
        /// Switches to the language with this string table name; an unknown name changes nothing.
        /// </summary>
        public void SetLanguage(string i_sCodeName)
        {
            if (m_languages != null)
            {
                int index = global::System.Array.IndexOf(m_languages, i_sCodeName);
                if (index >= 0)
                {
                    CurrentLanguage = index;
                }
            }
        }

        /// <summary>
        /// Initializes the Manager with the display name of each language and the font (an index
        /// in i_fontList) its text uses.
        /// </summary>
        public void Init(string[] l_languages, string[] i_languageNames, int[] i_languageFonts, string[] i_fontList, int i_startLanguage)
        {
            m_languageList.Clear();
            for (int i = 0; i < l_languages.Length; ++i)
            {
                LanguageInfo info = new LanguageInfo();
                info.CodeName = l_languages[i];
                info.LanguageName = (i < i_languageNames.Length) ? i_languageNames[i] : l_languages[i];
                info.FontName = (i < i_languageFonts.Length && i_languageFonts[i] < i_fontList.Length) ? i_fontList[i_languageFonts[i]] : "";
                m_languageList.Add(info);
            }

            Init(l_languages, i_startLanguage);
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
