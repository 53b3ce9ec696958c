/*
 * Describes one ammunition part as fixed data: an incendiary, piercing round that needs the
 * Sergeant rank. Its stats, crafting materials, price, localization text IDs and sound are all
 * read through overrides of AmmunitionPartInfo.
 */
namespace Paris.Game.Data;
public class DragonSpearRounds : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// Eight stat values shared by every instance; only the first two and the last are nonzero.
    /// </summary>
    private static readonly float[] m_stats = [105, 25, 0, 0, 0, 0, 0, 1.3f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Copper, 8), new(ItemType.Lead, 2), new(ItemType.Tungsten, 6), new(ItemType.Phosphorus, 4)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1017; } }
	public override int DescriptionLocID { get { return 1018; } }
    public override float Price { get { return 1269.95f; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    /// <summary>
    /// Returns a clone, so a caller can change its copy without altering m_stats for every other
    /// instance.
    /// </summary>
    public override float[] Stats {get {return (float[])m_stats.Clone();} }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerPierce; } }
    public override Ranks RequiredRank { get { return Ranks.Sergeant; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Pierce; } }

    #endregion
}
