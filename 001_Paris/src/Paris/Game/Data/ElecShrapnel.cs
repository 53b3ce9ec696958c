/*
 * Supplies the fixed data for one electrical ammunition part that fires as a player fragment
 * projectile. Its stats, crafting materials, Major rank requirement, price and localization text
 * IDs all come through overrides of AmmunitionPartInfo.
 */
namespace Paris.Game.Data;

public class ElecShrapnel : AmmunitionPartInfo {

    #region Static Version
    private static readonly float[] m_stats = [110, 40, 0, 0, 0, 0, 0, 1.4f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.QualityCopper, 8), new(ItemType.Lead, 8), new(ItemType.Lithium, 6), new(ItemType.Guano, 2)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 997; } }
	public override int DescriptionLocID { get { return 998; } }
    /// <summary>
    /// Clones m_stats on every read, so editing the returned array leaves the shared static values
    /// unchanged.
    /// </summary>
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 3599.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Major; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerFragment; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Fragment; } }
    public override ElementalType ELMType { get { return ElementalType.Electrical; } }
    #endregion
}
