/*
 * Numbers thirty debris animations 0 to 29, grouped by material in declared order.
 */
namespace Paris.AnimationData
{
	public enum DebrisAnimList
	{
		BrickA,
		BrickB,
		BrickC,
		BrickD,
		/// <summary>
		/// Metal pieces A to G take the values 4 to 10.
		/// </summary>
		MetalA,
		MetalB,
		MetalC,
		MetalD,
		MetalE,
		MetalF,
		MetalG,
		WoodA,
		WoodB,
		WoodC,
		RockblockA,
		RockblockB,
		RockblockC,
		MaterialcrateDebrisA,
		MaterialcrateDebrisB,
		MaterialcrateDebrisC,
		SupplycrateDebrisA,
		SupplycrateDebrisB,
		SupplycrateDebrisC,
		RockA,
		RockB,
		RockC,
		GlassA,
		GlassB,
		GlassC,
		GlassD
	}
}
