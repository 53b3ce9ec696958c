/*
 * Defines a cheap incendiary ammunition part at Private rank, priced at 499.95, that fires the
 * player bounce projectile. Each property returns a constant or one of the two static arrays.
 */
namespace Paris.Game.Data;

public class IncendBall : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// The last value, 0.8, is the only one below 1 among these parts.
    /// </summary>
    private static readonly float[] m_stats = [90, 25, 0, 0, 0, 0, 0, 0.8f];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Copper, 6), new(ItemType.Steel, 8), new(ItemType.Phosphorus, 4)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1019; } }
	public override int DescriptionLocID { get { return 1020; } }
    /// <summary>
    /// Clones the array, so callers cannot change the shared values.
    /// </summary>
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 499.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Private; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerBounce; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Bounce; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    #endregion
}
