/*
 * Describes a semi-automatic electrical sniper with a Pierce upgrade, three crafting materials, a
 * six-slot per-part list and eight stats.
 */
namespace Paris.Game.Data
{
	public class K9Interceptor : GunData
	{
		public K9Interceptor()
		{
			NameLocID = 1654;
			DescriptionLocID = 1759;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Sniper;
			ELMType = ElementalType.Electrical;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Polymer, 15),
				new MaterialRequirement(ItemType.Rubber, 5),
				new MaterialRequirement(ItemType.Chromium, 5)
			};
			// BlitzhoundPaw appears at both slot 0 and slot 4, so a material may repeat across
			// slots; only slot 5 is None.
			MaterialNeededByPart = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.BlitzhoundPaw, 1),
				new MaterialRequirement(ItemType.IronMuzzle, 1),
				new MaterialRequirement(ItemType.BlitzhoundFang, 1),
				new MaterialRequirement(ItemType.Glass, 2),
				new MaterialRequirement(ItemType.BlitzhoundPaw, 1),
				MaterialRequirement.None
			};
			// Eight values, matching the length of every Stats array in these files; an entry's
			// position carries its meaning, so keep the order when editing.
			Stats = new float[] { 500f, 125f, 3f, 16f, 3f, 7f, 95f, 6.5f };
		}
	}
}
