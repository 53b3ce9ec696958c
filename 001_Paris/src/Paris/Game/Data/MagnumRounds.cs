/*
 * Holds constant data for a Private-rank ammunition part that uses the player large projectile and
 * the large sound. It supplies stats, two crafting materials, a price of 499.95 and text IDs.
 */
namespace Paris.Game.Data;

public class MagnumRounds : AmmunitionPartInfo {

    #region Static Version
    private static readonly float[] m_stats = [140, 0, 0, 0, 0, 0, 0, 1.5f];
    /// <summary>
    /// Only two material entries, the fewest of these parts.
    /// </summary>
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Copper, 10), new(ItemType.Lead, 16)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1033; } }
	public override int DescriptionLocID { get { return 1034; } }
    public override float Price { get { return 499.95f; } }
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();} }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerLarge; } }
    public override Ranks RequiredRank { get { return Ranks.Private; } }
    /// <summary>
    /// There is no ELMType override, so the base class value applies.
    /// </summary>
    public override SndID SoundFX { get { return SndID.GunBulletType_Large; } }
    #endregion
}
