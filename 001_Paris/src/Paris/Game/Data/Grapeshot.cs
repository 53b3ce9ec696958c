/*
 * Gives the fixed data for an ammunition part that uses the player large leadshot projectile and
 * the large sound, at Major rank and a price of 3599.95. All of it comes through overrides of
 * AmmunitionPartInfo.
 */
namespace Paris.Game.Data;

public class Grapeshot : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// The first value, 180, is the highest first entry among these ammunition parts.
    /// </summary>
    private static readonly float[] m_stats = [180, 0, 0, 0, 0, 0, 0, 1.6f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Polymer, 8), new(ItemType.Lead, 8), new(ItemType.QualityLead, 8), new(ItemType.QualityCopper, 4)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1005; } }
	public override int DescriptionLocID { get { return 1006; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 3599.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Major; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerLargeLeadshot; } }
    /// <summary>
    /// There is no ELMType override, so the base class value is used.
    /// </summary>
    public override SndID SoundFX { get { return SndID.GunBulletType_Large; } }
    #endregion
}
