/*
 * Configures a semi-automatic shotgun with no elemental type, two ammo upgrades, a base recipe,
 * per-part materials and stats.
 */
using Paris.Game.Data;
namespace Paris.Game.Data
{
	public class WarHammer : GunData
	{
		public WarHammer()
		{

this.NameLocID = 1714;
this.DescriptionLocID = 1817;
this.TriggerType = ShotType.SemiAutomatic;
this.GunType = Paris.Game.Data.GunType.Shotgun;
this.AmmoUpgrades = new AmmunitionTypeUpgrade[]
{

new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100),
new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
};
this.MaterialsNeeded = new MaterialRequirement[]
{

new MaterialRequirement(ItemType.Titanium, 9),
new MaterialRequirement(ItemType.Fiberglass, 9),
new MaterialRequirement(ItemType.Polymer, 3)
};
// Six part slots; the slots that list no material hold MaterialRequirement.None.
this.MaterialNeededByPart = new MaterialRequirement[]
{

new MaterialRequirement(ItemType.QualityCopper, 2),
new MaterialRequirement(ItemType.Chromium, 2),
MaterialRequirement.None,
MaterialRequirement.None,
new MaterialRequirement(ItemType.Rubber, 4),
MaterialRequirement.None
};
// Eight positional values, in the same order as the other guns.
this.Stats = new float[]
{

1080f,
0f,
1f,
16f,
1.7f,
7f,
65f,
4.5f
};
}
} }
