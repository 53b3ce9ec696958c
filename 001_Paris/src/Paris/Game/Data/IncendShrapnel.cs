/*
 * Provides constant data for a Captain-rank incendiary ammunition part that fires the player
 * fragment projectile with the fragment sound. It supplies stats, four crafting materials, a price
 * of 2169.95 and text IDs.
 */
namespace Paris.Game.Data;

public class IncendShrapnel : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// Stats copies this array out on each read, so it keeps its values for every instance.
    /// </summary>
    private static readonly float[] m_stats = [105, 40, 0, 0, 0, 0, 0, 1.4f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.QualityBrass, 8), new(ItemType.Copper, 2), new(ItemType.QualityLead, 8), new(ItemType.Phosphorus, 6)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1029; } }
	public override int DescriptionLocID { get { return 1030; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    /// <summary>
    /// Returns the static array directly.
    /// </summary>
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 2169.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Captain; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerFragment; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Fragment; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    #endregion
}
