/*
 * Configures a semi-automatic electrical handgun with a homing ammo upgrade, a four-material
 * recipe and its stats.
 */
using Paris;
using Paris.Game.Data;
namespace Paris.Game.Data
{
	public class Whirlybird : GunData
	{

public Whirlybird()
{
this.NameLocID = 1715;
this.DescriptionLocID = 1820;
this.TriggerType = ShotType.SemiAutomatic;
this.GunType = Paris.Game.Data.GunType.HandGun;
this.ELMType = ElementalType.Electrical;
this.AmmoUpgrades = new AmmunitionTypeUpgrade[]
{

new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
};
this.MaterialsNeeded = new MaterialRequirement[]
{

new MaterialRequirement(ItemType.QualityPolymer, 9),
new MaterialRequirement(ItemType.ImperialAlloy, 1),
new MaterialRequirement(ItemType.ElectronTank, 1),
new MaterialRequirement(ItemType.QuantumChip, 1)
};
// Eight positional values, in the same order as the other guns.
this.Stats = new float[]
{

550f,
100f,
1f,
16f,
0.7f,
12f,
90f,
0.7f
};

}
} }
