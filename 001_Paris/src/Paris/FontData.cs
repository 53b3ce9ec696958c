using System;

namespace Paris
{
	/// <summary>
	/// The game's fonts. The renderer gives font ids in load order, so RENDERER_FONT_LIST follows
	/// FontType; font 0 is also the popup, title and loading font.
	/// </summary>
	public static class FontData
	{
		public enum FontType
		{
			Game,
			SmallSharpKnife,
			SharpKnifeIntro,
			SharpKnifeNumbersOutline,
			SharpKnifeNumbersOutlineX2,
			MenuFont,
			ComputerFontSmall,
			Count
		}

		/// <summary>
		/// Content names of the fonts loaded once at start, in FontType order.
		/// </summary>
		public static readonly String[] RENDERER_FONT_LIST = new String[]
		{
			"Fonts\\Game",
			"Fonts\\SmallSharpKnife",
			"Fonts\\SharpKnifeIntro",
			"Fonts\\SharpKnifeNumbersOutline",
			"Fonts\\SharpKnifeNumbersOutlineX2",
			"Fonts\\MenuFont",
			"Fonts\\ComputerFontSmall",
		};

		/// <summary>
		/// The language fonts, indexed by FontID (LocData.LANGAGES_FONT_LIST picks one per language).
		/// </summary>
		public static readonly String[] FONT_LIST = new String[]
		{
			"Fonts\\Japanese",	//FontID.FONTS_JAP
			"Fonts\\Game",		//FontID.FONTS_DEFAULT
		};
	}
}
