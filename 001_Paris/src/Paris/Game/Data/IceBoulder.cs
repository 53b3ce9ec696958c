/*
 * Describes a cryogenic ammunition part at Colonel rank that uses the player boulder projectile
 * and the large sound, costs 9999.95 and lists four crafting materials. All of it comes through
 * constant AmmunitionPartInfo overrides.
 */
namespace Paris.Game.Data;

public class IceBoulder : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// Shared static stats; the Stats property hands out clones, so these values stay fixed.
    /// </summary>
    private static readonly float[] m_stats = [145, 25, 0, 0, 0, 0, 0, 1.5f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Titanium, 8), new(ItemType.QualitySteel, 8), new(ItemType.CPUCooler, 2), new(ItemType.Nitrogen, 4)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1015; } }
	public override int DescriptionLocID { get { return 1016; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    /// <summary>
    /// Returns the shared array directly, not a copy.
    /// </summary>
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 9999.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Colonel; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerBoulder; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Large; } }
    public override ElementalType ELMType { get { return ElementalType.Cryogenic; } }
    #endregion
}
