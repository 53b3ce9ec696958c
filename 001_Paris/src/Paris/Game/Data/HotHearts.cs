/*
 * Supplies fixed data for an incendiary ammunition part at Captain rank that fires the player hot
 * heart projectile with the fragment sound. Its stats, crafting materials, price and text IDs are
 * returned as constants.
 */
namespace Paris.Game.Data;

public class HotHearts : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// Eight values; indices two through six are zero, as in every part here.
    /// </summary>
    private static readonly float[] m_stats = [105, 40, 0, 0, 0, 0, 0, 2.1f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Copper, 8), new(ItemType.QualityAluminum, 8), new(ItemType.RubyEye, 2), new(ItemType.Phosphorus, 6)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1013; } }
	public override int DescriptionLocID { get { return 1014; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    /// <summary>
    /// This is the same price as FragmentRounds, HollowPointRounds, IncendMissile and
    /// IncendShrapnel.
    /// </summary>
    public override float Price { get { return 2169.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Captain; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerHotHeart; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Fragment; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    #endregion
}
