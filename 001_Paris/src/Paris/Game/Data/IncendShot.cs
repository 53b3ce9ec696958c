/*
 * Defines a Private-rank incendiary ammunition part, priced at 499.95, that uses the player shot
 * projectile and the leadshot sound. Every property returns a constant or a static array.
 */
namespace Paris.Game.Data;

public class IncendShot : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// Eight shared values; only the first, second and last are nonzero.
    /// </summary>
    private static readonly float[] m_stats = [95, 40, 0, 0, 0, 0, 0, 1.2f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Polymer, 6), new(ItemType.Copper, 4), new(ItemType.Lead, 8), new(ItemType.Phosphorus, 4)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1027; } }
	public override int DescriptionLocID { get { return 1028; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    /// <summary>
    /// The four entries come back as the shared array, not a copy, so an edit by a caller would
    /// reach every instance.
    /// </summary>
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 499.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Private; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerShot; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Leadshot; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    #endregion
}
