/*
 * Holds the constant data for an incendiary ammunition part that fires a homing leadshot
 * projectile, needs Colonel rank and costs 9999.95. Callers of AmmunitionPartInfo read everything
 * through the overridden properties below.
 */
namespace Paris.Game.Data;

public class FireflyShot : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// Shared by all instances and never handed out directly; Stats returns a clone.
    /// </summary>
    private static readonly float[] m_stats = [135, 35, 0, 0, 0, 0, 0, 2.1f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.QualityPolymer, 8), new(ItemType.QualityAluminum, 8), new(ItemType.Galena, 4), new(ItemType.Phosphorus, 6)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1003; } }
	public override int DescriptionLocID { get { return 1004; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    /// <summary>
    /// Returns the static array itself, so all instances and callers see the same four entries.
    /// </summary>
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 9999.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Colonel; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerHomingLeadshot; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Homing; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    #endregion
}
