/*
 * Describes a General-rank incendiary ammunition part that fires the player heat missile
 * projectile with the homing sound. Its stats, four crafting materials, price and text IDs are
 * supplied as constants.
 */
namespace Paris.Game.Data;

public class HEATMissile : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// The last value, 2.3, is the largest last entry among these parts.
    /// </summary>
    private static readonly float[] m_stats = [110, 25, 0, 0, 0, 0, 0, 2.3f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.QualityTitanium, 10), new(ItemType.Adamantite, 6), new(ItemType.Galena, 4), new(ItemType.FusionCore, 2)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1009; } }
	public override int DescriptionLocID { get { return 1010; } }
    /// <summary>
    /// Copying keeps the shared static array unchanged when a caller edits the result.
    /// </summary>
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 9999.95f; } }
    public override Ranks RequiredRank { get { return Ranks.General; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerHeatMissile; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Homing; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    #endregion
}
