
/*
 * Sets up the ArmyLeader, a semi-automatic Incendiary magnum. Its constructor writes IDs, two
 * ammunition upgrades, crafting materials, per-part materials and stat values into GunData fields.
 */
namespace Paris.Game.Data
{
    public class ArmyLeader : GunData
    {
        public ArmyLeader()
        {
            NameLocID = 1617;
            DescriptionLocID = 1721;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Magnum;
            ELMType = ElementalType.Incendiary;

            // Large and Pierce are both given 100 as the second argument.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Large, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };

            // The base list totals 12 + 4 + 2 = 18 units.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Adamantite, 12),
                new MaterialRequirement(ItemType.QualitySpring, 4),
                new MaterialRequirement(ItemType.FusionCore, 2)
            };

            // Only Receiver (6) and Chamber (4) have requirements. The four later slots are
            // MaterialRequirement.None so the array stays six long in the commented part order.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.QualityWood, 6), // Receiver
                new MaterialRequirement(ItemType.QualityBrass, 4), // Chamber
                MaterialRequirement.None, // Barrel
                MaterialRequirement.None, // Ammunition
                MaterialRequirement.None, // Stock
                MaterialRequirement.None // ExplosivePart
            };

            Stats = new float[] {
                750f, // ShotsPerMagazine
                125f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                1.1f, // BaseAccuracy
                10f, // BaseRange
                95f, // BaseRange
                2f // Weight
            };
        }

    }
}
