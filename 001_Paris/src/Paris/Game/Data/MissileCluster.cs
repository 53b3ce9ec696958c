/*
 * Defines a Lieutenant Colonel ammunition part that uses the player missile cluster projectile
 * with the fragment sound. It supplies stats, four materials, a price of 5999.95 and text IDs
 * through constant overrides.
 */
namespace Paris.Game.Data;

public class MissileCluster : AmmunitionPartInfo {

    #region Static Version
    private static readonly float[] m_stats = [135, 0, 0, 0, 0, 0, 0, 2.1f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.QualityAluminum, 8), new(ItemType.Polymer, 8), new(ItemType.Galena, 8), new(ItemType.QualityPin, 4)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1039; } }
	public override int DescriptionLocID { get { return 1040; } }
    /// <summary>
    /// Each call clones m_stats, so edits by the caller leave the static array unchanged.
    /// </summary>
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 5999.95f; } }
    public override Ranks RequiredRank { get { return Ranks.LieutenantColonel; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerMissileCluster; } }
    /// <summary>
    /// There is no ELMType override, so the base class value applies.
    /// </summary>
    public override SndID SoundFX { get { return SndID.GunBulletType_Fragment; } }
    #endregion
}
