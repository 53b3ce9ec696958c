/*
 * Numbers thirty-three empress palettes 0 to 32 in declared order, so Default is 0 and Flash is 1.
 */
namespace Paris.AnimationData
{
	public enum EmpressPaletteList
	{
		Default,
		Flash,
		/// <summary>
		/// EmpressBlack is 2 and EmpressBlackFlash is 3; the trailing comma after EmpressWhiteFlash
		/// adds no member, so that entry is 32.
		/// </summary>
		EmpressBlack,
		EmpressBlackFlash,
		EmpressBlackWhite,
		EmpressBlackWhiteFlash,
		EmpressBlue,
		EmpressBlueFlash,
		EmpressBlueGray,
		EmpressBlueGrayFlash,
		EmpressBronze,
		EmpressBronzeFlash,
		EmpressGold,
		EmpressGoldFlash,
		EmpressGray,
		EmpressGrayFlash,
		EmpressGreen,
		EmpressGreenFlash,
		EmpressGreenRed,
		EmpressGreenRedFlash,
		EmpressKhakiFlash,
		EmpressPurple,
		EmpressPurpleFlash,
		EmpressRedArmy,
		EmpressRedArmyFlash,
		EmpressRedBlue,
		EmpressRedBlueFlash,
		EmpressRust,
		EmpressRustFlash,
		EmpressSilver,
		EmpressSilverFlash,
		EmpressWhite,
		EmpressWhiteFlash,
	}
}
