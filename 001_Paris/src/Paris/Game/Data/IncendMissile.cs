/*
 * Holds fixed data for an incendiary ammunition part at Lieutenant rank that fires the player
 * missile projectile with the homing sound. Its stats, materials, price and text IDs are exposed
 * through AmmunitionPartInfo overrides.
 */
namespace Paris.Game.Data;

public class IncendMissile : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// The first value, 80, is lower than the 90 used by Missile, while the second entry adds 25.
    /// </summary>
    private static readonly float[] m_stats = [80, 25, 0, 0, 0, 0, 0, 2.1f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Galena, 6), new(ItemType.Phosphorus, 4), new(ItemType.QualityAluminum, 8), new(ItemType.RegularPin, 4)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1025; } }
	public override int DescriptionLocID { get { return 1026; } }
    /// <summary>
    /// Returns a fresh clone on each call.
    /// </summary>
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 2169.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Lieutenant; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerMissile; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Homing; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    #endregion
}
