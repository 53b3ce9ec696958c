/*
 * Holds constant data for a cryogenic ammunition part that uses the player fragment-bounce
 * projectile and the bounce sound, needs Major rank and costs 3599.95. All of it is exposed
 * through AmmunitionPartInfo overrides.
 */
namespace Paris.Game.Data;

public class HailstoneBurst : AmmunitionPartInfo {

    #region Static Version
    private static readonly float[] m_stats = [120, 40, 0, 0, 0, 0, 0, 1];
    /// <summary>
    /// Three material entries, each an ItemType with the number 8.
    /// </summary>
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.QualityCopper, 8), new(ItemType.StainlessSteel, 8), new(ItemType.Nitrogen, 8)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1007; } }
	public override int DescriptionLocID { get { return 1008; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    /// <summary>
    /// The same static array is returned on every call, not a copy.
    /// </summary>
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 3599.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Major; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerFragmentBounce; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Bounce; } }
    public override ElementalType ELMType { get { return ElementalType.Cryogenic; } }
    #endregion
}
