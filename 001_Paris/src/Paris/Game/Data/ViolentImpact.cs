/*
 * Configures a semi-automatic electrical shotgun with two ammo upgrades, a base recipe, per-part
 * materials and stats.
 */
using Paris.Game.Data;
namespace Paris.Game.Data
{
	public class ViolentImpact : GunData
	{
		public ViolentImpact()
		{
			this.NameLocID = 1712;
			this.DescriptionLocID = 1819;
			this.TriggerType = ShotType.SemiAutomatic;
			this.GunType = Paris.Game.Data.GunType.Shotgun;
			this.ELMType = ElementalType.Electrical;
			this.AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100),
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			this.MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Titanium, 8),
				new MaterialRequirement(ItemType.Bone, 6),
				new MaterialRequirement(ItemType.TurtleShell, 3)
			};
			// Only the first three of the six part slots list a material; the rest hold
			// MaterialRequirement.None.
			this.MaterialNeededByPart = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.WickedIdol, 1),
				new MaterialRequirement(ItemType.Chromium, 2),
				new MaterialRequirement(ItemType.QualityAluminum, 4),
				MaterialRequirement.None,
				MaterialRequirement.None,
				MaterialRequirement.None
			};
			// Eight positional values, in the same order as the other guns.
			this.Stats = new float[]
			{
				900f,
				90f,
				1f,
				16f,
				1.5f,
				8f,
				60f,
				4f
			};
		}
	}
}
