using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Audio;
using System.Collections.Generic;

namespace Paris.Game.Data
{
	/// <summary>
	/// PALETTES holds one row per character, and every row has sixteen entries so one palette index
	/// works for all characters. The IDs differ per character because each sprite sheet numbers its
	/// palettes in its own way.
	/// </summary>
	public static class PlayerPalettes
	{
		/// <summary>
		/// Pairs the colour a palette shows in selection with the sprite palette index used in
		/// normal drawing and the one used while the gun flashes.
		/// </summary>
		public struct PaletteInfo
		{
			public Color DisplayColor;
			public int PaletteID;
			public int PaletteFlashID;

			/// <summary>
			/// Argument order is display colour, then normal palette, then flash palette; the
			/// tables below pass plain ints, so a swapped pair compiles without error.
			/// </summary>
			public PaletteInfo(Color i_displayColor, int i_paletteID, int i_paletteFlashID)
			{
				DisplayColor = i_displayColor;
				PaletteID = i_paletteID;
				PaletteFlashID = i_paletteFlashID;
			}
		}

		/// <summary>
		/// The first four entries of each character's PALETTES row are open from the start; later
		/// entries need unlocks.
		/// </summary>
		public const int COLOR_PALETTES_UNLOCKED_AT_START = 4;
		public const int FASHION_DISTRICT_UNLOCK_COUNT = 4;
		/// <summary>
		/// Indexed by rank, 0 through 10, matching the eleven values GetRank can return. A 0 means
		/// that rank unlocks no colour. Ranks 2 through 9 give palettes 8 through 15.
		/// </summary>
		public static readonly int[] COLOR_TO_UNLOCK_PER_RANK =
		{
			0, 0, 8, 9, 10, 11, 12, 13, 14, 15, 0
		};

		// List of player palette ids (Dependent on SpriteParts.xml's sprite palettes for accuracy)
		// Palette 0 - Standard
		// Palette 1 - Dog tags
		// Palette 2 - Unlockable - Ten Seconds
		// Palette 3 - Unlockable - Ten Combos
		// Palette 4 - Unlockable - Ten Beat Rounds
		// Palette 5 - Unlockable - Ten Perfect Defs
		// Palette 6 - Unlockable - Ten defs without hurt
		// Palette 7 - Unlockable - Sully Island
		// Palette 8 - Unlockable - Camp Soleil
		// Palette 9 - Unlockable - Newtoyou Toys
		// Palette 10 - Unlockable - Hyper D Fashionista
		// Palette 11 - Start - Red
		// Palette 12 - Start - Blue
		// Palette 13 - Start - Dusk
		// Palette 14 - Start - Purple
		// Palette 15 - Start - White
		// Palette 16 - Start - Gold
		// NOTE: PUT NEW COLORS ABOVE THIS!
		public static readonly PaletteInfo[][] PALETTES = new[]
		{
			new[]
			{
				new PaletteInfo(new Color(149, 135, 101), 0, 24),
				new PaletteInfo(new Color(122, 62, 55), 5, 20),
				new PaletteInfo(new Color(37, 181, 25),	8, 23),
				new PaletteInfo(new Color(139, 129, 130), 7, 22),
				new PaletteInfo(new Color(97, 102, 243), 3, 18),
				new PaletteInfo(new Color(255, 105, 142), 10, 26),
				new PaletteInfo(new Color(255, 255, 255), 15, 31),
				new PaletteInfo(new Color(255, 201, 41), 16, 32),
				new PaletteInfo(new Color(160, 69, 255), 14, 30),
				new PaletteInfo(new Color(186, 0, 198), 9, 25),
				new PaletteInfo(new Color(238, 20, 0), 11, 28),
				new PaletteInfo(new Color(205, 85, 24), 4, 19),
				new PaletteInfo(new Color(121, 124, 180), 13, 29),
				new PaletteInfo(new Color(223, 169, 68), 6, 21),
				new PaletteInfo(new Color(28, 31, 35), 2, 17),
				new PaletteInfo(new Color(89, 180, 255), 12, 27),
			},
			// KING
			new[]
			{
				new PaletteInfo(new Color(149, 135, 101),0,20),
				new PaletteInfo(new Color(74, 74, 74),14,15),
				new PaletteInfo(new Color(37, 181, 25), 16, 17), // Green
				new PaletteInfo(new Color(148, 50, 42), 27, 28), // Maroon
				new PaletteInfo(new Color(91, 52, 52), 8, 9), // Dark maroon
				new PaletteInfo(new Color(113, 90, 35), 23, 24), // Dark yellow
				new PaletteInfo(new Color(255, 255, 255), 4, 5), // White
				new PaletteInfo(new Color(107, 0, 84), 21, 22), // Violet
				new PaletteInfo(new Color(16, 32, 131), 6,7), // Dark blue
				new PaletteInfo(new Color(189, 34, 27),18, 19), // Red
				new PaletteInfo(new Color(161, 147, 125), 31, 32),
				new PaletteInfo(new Color(205, 85, 24), 10, 11),
				new PaletteInfo(new Color(121, 124, 180), 29, 30),
				new PaletteInfo(new Color(223, 169, 68),12, 13),
				new PaletteInfo(new Color(28, 31, 35), 2, 3),
				new PaletteInfo(new Color(89, 180, 255), 25, 26),
				 
			},
			// EMPRESS
			new[]
			{
				new PaletteInfo(new Color(75, 136, 70),0, 32),
				new PaletteInfo(new Color(123, 56, 49),4,5),
				new PaletteInfo(new Color(236, 44, 56),6,7),
				new PaletteInfo(new Color(8, 80, 180),8,9),
				new PaletteInfo(new Color(45, 55, 90),14,15),
				new PaletteInfo(new Color(224, 109, 28), 16, 17), 
				new PaletteInfo(new Color(255, 103, 0),18,19),
				new PaletteInfo(new Color(186, 0, 198),20,21),
				new PaletteInfo(new Color(165, 160, 78),26,27),
				new PaletteInfo(new Color(166, 168, 172),30,31),
				new PaletteInfo(new Color(47, 31, 26), 22, 23),
				new PaletteInfo(new Color(205, 85, 24), 10, 11),
				new PaletteInfo(new Color(121, 124, 180), 28, 29),
				new PaletteInfo(new Color(223, 169, 68),12, 13),
				new PaletteInfo(new Color(28, 31, 35), 2, 3),
				new PaletteInfo(new Color(89, 180, 255), 24, 25),
				 
			},
			// CZAR
			new[]
			{
				new PaletteInfo(new Color(139, 141, 146),0, 32),
				new PaletteInfo(new Color(255, 54, 54),6,7),
				new PaletteInfo(new Color(176, 32, 190),4,5),
				new PaletteInfo(new Color(64, 139, 244),8,9),
				new PaletteInfo(new Color(199, 122, 91),14,15),
				new PaletteInfo(new Color(217, 90, 0), 16, 17), 
				new PaletteInfo(new Color(156, 155, 33),18,19),
				new PaletteInfo(new Color(176, 32, 190),20,21),
				new PaletteInfo(new Color(255, 0, 0),22,23),
				new PaletteInfo(new Color(148, 161, 161),26,27),
				new PaletteInfo(new Color(254, 115, 127),30,31),
				new PaletteInfo(new Color(205, 85, 24), 10, 11),
				new PaletteInfo(new Color(121, 124, 180), 28, 29),
				new PaletteInfo(new Color(223, 169, 68),12, 13),
				new PaletteInfo(new Color(28, 31, 35), 2, 3),
				new PaletteInfo(new Color(89, 180, 255), 24, 25),
				 
			},
		};
	}
}
