/*
 * Gives the constant data for a Corporal-rank incendiary ammunition part that uses the player
 * large projectile and the large sound. It supplies stats, four crafting materials, a price of
 * 769.95 and text IDs.
 */
namespace Paris.Game.Data;

public class IncendMagnum : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// Shared by all instances; it is read through Stats, which returns a copy.
    /// </summary>
    private static readonly float[] m_stats = [125, 25, 0, 0, 0, 0, 0, 1.6f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Copper, 6), new(ItemType.Lead, 8), new(ItemType.StainlessSteel, 2), new(ItemType.Phosphorus, 4)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1023; } }
	public override int DescriptionLocID { get { return 1024; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    /// <summary>
    /// The static array itself is returned, so every caller sees the same entries.
    /// </summary>
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 769.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Corporal; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerLarge; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Large; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    #endregion
}
