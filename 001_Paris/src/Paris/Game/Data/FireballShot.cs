/*
 * Defines an incendiary ammunition part that uses the player boulder projectile and the bounce
 * sound, requires Lieutenant Colonel rank and costs 5999.95. Each property returns a constant or a
 * static array.
 */
namespace Paris.Game.Data;

public class FireballShot : AmmunitionPartInfo {

    #region Static Version
    private static readonly float[] m_stats = [105, 25, 0, 0, 0, 0, 0, 1];
    /// <summary>
    /// Three material entries, each an ItemType paired with the number 8.
    /// </summary>
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Polymer, 8), new(ItemType.QualitySteel, 8), new(ItemType.Phosphorus, 8)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1001; } }
	public override int DescriptionLocID { get { return 1002; } }
    /// <summary>
    /// A fresh copy is returned each time, so callers may modify it freely.
    /// </summary>
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 5999.95f; } }
    public override Ranks RequiredRank { get { return Ranks.LieutenantColonel; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerBoulder; } }
    public override SndID SoundFX { get { return SndID.GunBulletType_Bounce; } }
    public override ElementalType ELMType { get { return ElementalType.Incendiary; } }
    #endregion
}
