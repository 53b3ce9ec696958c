/*
 * Defines a Lieutenant-rank ammunition part with stats, three crafting materials, a price of
 * 2169.95 and text IDs. Its projectile setting, sound and element are left to AmmunitionPartInfo.
 */
namespace Paris.Game.Data;

public class HollowPointRounds : AmmunitionPartInfo {

    #region Static Version
    private static readonly float[] m_stats = [120, 0, 0, 0, 0, 0, 0, 1.2f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Copper, 8), new(ItemType.QualityLead, 8), new(ItemType.QualityBrass, 2)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1011; } }
	public override int DescriptionLocID { get { return 1012; } }
    public override float Price { get { return 2169.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Lieutenant; } }
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    /// <summary>
    /// Each read returns a new copy of m_stats, so changes to it stay local.
    /// </summary>
    public override float[] Stats {get {return (float[])m_stats.Clone();} }
    #endregion
}
