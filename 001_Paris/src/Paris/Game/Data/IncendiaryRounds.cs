/*
 * Supplies stats, three crafting materials, a price of 499.95 and text IDs for an incendiary
 * ammunition part. Its projectile setting, rank and sound come from AmmunitionPartInfo.
 */
namespace Paris.Game.Data;
public class IncendiaryRounds : AmmunitionPartInfo {

    #region Static Version
    private static readonly float[] m_stats = [80, 25, 0, 0, 0, 0, 0, 1.1f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Copper, 6), new(ItemType.Lead, 8), new(ItemType.Phosphorus, 4)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1021; } }
	public override int DescriptionLocID { get { return 1022; } }
    public override float Price { get { return 499.95f; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    /// <summary>
    /// Returns a clone of m_stats, so edits by the caller do not reach the shared array.
    /// </summary>
    public override float[] Stats {get {return (float[])m_stats.Clone();} }
    #endregion
}
