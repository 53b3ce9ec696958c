/*
 * Defines an incendiary ammunition part at Colonel rank, priced at 9999.95, that fires the player
 * laser projectile with the laser sound. Everything comes through constant AmmunitionPartInfo
 * overrides.
 */
namespace Paris.Game.Data;

public class LaserBeam : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// Unlike the other parts here, the second value, 155, far exceeds the first, 10.
    /// </summary>
    private static readonly float[] m_stats = [10, 155, 0, 0, 0, 0, 0, 1.7f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.QualityGlass, 6), new(ItemType.MoleculePhaser, 4), new(ItemType.FusionCore, 2)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1031; } }
	public override int DescriptionLocID { get { return 1032; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    /// <summary>
    /// The three entries are returned as the shared array rather than a copy.
    /// </summary>
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 9999.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Colonel; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerLaser; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Laser; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    #endregion
}
