/*
 * Three parallel language tables, one entry per language in the same order: a language name, a
 * second name list, and a font index.
 */
#region using

using System;

#endregion using

namespace Paris.Game.Data
{
	public class LocData
	{
        public static String[] LANGUAGES = new String[]
        { 
            "English",  "French", "Japanese"
        };

        public static String[] LANGUAGES_NAMES = new String[]
        { 
            "English",  "Fran\u00e7ais", "Japanese"
        };

        public readonly static Int32[] LANGAGES_FONT_LIST = new Int32[]
        {
		    1,
		    1,
		    0,
        };
	}
}
