/*
 * Provides constant data for a fragment-projectile ammunition part at Lieutenant rank: stats, four
 * crafting materials, price, text IDs and sound.
 */
namespace Paris.Game.Data;

public class FragmentRounds : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// Only the first and last of the eight values are nonzero.
    /// </summary>
    private static readonly float[] m_stats = [130, 0, 0, 0, 0, 0, 0, 1.5f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Copper, 8), new(ItemType.Lead, 8), new(ItemType.QualityBrass, 2), new(ItemType.RegularPin, 4)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1041; } }
	public override int DescriptionLocID { get { return 1042; } }
    public override float Price { get { return 2169.95f; } }
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();} }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerFragment; } }
    public override Ranks RequiredRank { get { return Ranks.Lieutenant; } }
    /// <summary>
    /// ELMType is not overridden in this class, so whatever AmmunitionPartInfo returns for it
    /// applies.
    /// </summary>
    public override SndID SoundFX { get { return SndID.GunBulletType_Fragment; } }
    #endregion
}
