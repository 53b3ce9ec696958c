/*
 * Sets up an automatic electrical machine gun with a Large upgrade, three crafting materials, a
 * six-slot per-part list and eight stats, all fixed in the constructor.
 */
namespace Paris.Game.Data
{
	public class JudgementDay : GunData
	{
		public JudgementDay()
		{
			NameLocID = 2609;
			DescriptionLocID = 2610;
			TriggerType = ShotType.Automatic;
			GunType = GunType.MachineGun;
			ELMType = ElementalType.Electrical;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualityTitanium, 12),
				new MaterialRequirement(ItemType.QualityBrass, 8),
				new MaterialRequirement(ItemType.Chromium, 4)
			};
			// Slots 3 and 5 are None placeholders; the other slots name a material and count,
			// keeping the six positions every per-part list here uses.
			MaterialNeededByPart = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.PowerSupply, 2),
				new MaterialRequirement(ItemType.VoltaicNeuron, 1),
				new MaterialRequirement(ItemType.Adamantite, 2),
				MaterialRequirement.None,
				new MaterialRequirement(ItemType.QualityAramid, 2),
				MaterialRequirement.None
			};
			Stats = new float[] { 335f, 335f, 2f, 14f, 4.9f, 50f, 80f, 8.1f };
		}
	}
}
