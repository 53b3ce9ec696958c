/*
 * Describes an incendiary ammunition part at Major rank that fires the player meteor shot
 * projectile with the large sound. Its stats, four crafting materials, price of 3599.95 and text
 * IDs are given as constants.
 */
namespace Paris.Game.Data;

public class MeteorShot : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// Static and shared; Stats hands out clones, so these eight values never change through it.
    /// </summary>
    private static readonly float[] m_stats = [150, 35, 0, 0, 0, 0, 0, 1.7f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.QualityLead, 10), new(ItemType.Polymer, 8), new(ItemType.Guano, 6), new(ItemType.BurningBlood, 2)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1035; } }
	public override int DescriptionLocID { get { return 1036; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    /// <summary>
    /// The same array instance is returned to every caller.
    /// </summary>
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 3599.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Major; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerMeteorShot; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Large; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    #endregion
}
