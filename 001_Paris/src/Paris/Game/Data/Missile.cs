/*
 * Gives fixed data for a Sergeant-rank ammunition part that fires the player missile projectile
 * with the homing sound. It supplies stats, four crafting materials, a price of 1269.95 and text
 * IDs.
 */
namespace Paris.Game.Data;

public class Missile : AmmunitionPartInfo {

    #region Static Version
    /// <summary>
    /// Only the first and last of the eight values are nonzero.
    /// </summary>
    private static readonly float[] m_stats = [90, 0, 0, 0, 0, 0, 0, 2];
    private static readonly MaterialRequirement[] m_mats = [new(ItemType.Aluminum, 8), new(ItemType.Polymer, 8), new(ItemType.Galena, 4), new(ItemType.Silicon, 2)];
    #endregion

    #region Accessors
    public override int NameLocID { get { return 1037; } }
	public override int DescriptionLocID { get { return 1038; } }
    public override float[] Stats { get {return (float[])m_stats.Clone();}}
    public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
    public override float Price { get { return 1269.95f; } }
    public override Ranks RequiredRank { get { return Ranks.Sergeant; } }
    public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerMissile; } }
    /// <summary>
    /// ELMType is not overridden, so the value from AmmunitionPartInfo is used.
    /// </summary>
    public override SndID SoundFX { get { return SndID.GunBulletType_Homing; } }
    #endregion
}
