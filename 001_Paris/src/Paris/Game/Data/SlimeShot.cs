/*
 * Holds constant data for a caustic ammunition part at Lieutenant Colonel rank that fires the
 * player slime shot projectile with the bounce sound. Its stats, three materials, price and text
 * IDs are exposed as constants.
 */
namespace Paris.Game.Data;

public class SlimeShot : AmmunitionPartInfo {

    #region Static Version
    private static readonly float[] m_stats = [120, 35, 0, 0, 0, 0, 0, 1];
    /// <summary>
    /// Three entries, each pairing an ItemType with 8.
    /// </summary>
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Polymer, 8), new(ItemType.QualitySteel, 8), new(ItemType.SulfuricAcid, 8)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1043; } }
	public override int DescriptionLocID { get { return 1044; } }
    /// <summary>
    /// Returns a new copy, so the shared values stay fixed.
    /// </summary>
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 5999.95f; } }
    public override Ranks RequiredRank { get { return Ranks.LieutenantColonel; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerSlimeShot; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Bounce; } }
    public override ElementalType ELMType { get { return ElementalType.Caustic; } }
    #endregion
}
