
/*
 * Sets up the BioHazard, an automatic Caustic machine gun. Its constructor writes IDs, a single
 * Large upgrade, base materials, per-part materials and stats into inherited GunData fields.
 */
namespace Paris.Game.Data
{
    public class BioHazard : GunData
    {
        public BioHazard()
        {
            NameLocID = 1622;
            DescriptionLocID = 1726;
            TriggerType = ShotType.Automatic;
            GunType = GunType.MachineGun;
            ELMType = ElementalType.Caustic;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
            };

            // The base list totals 16 + 12 + 8 = 36 units across three item types.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.QualityAluminum, 16),
                new MaterialRequirement(ItemType.DepletedUranium, 12),
                new MaterialRequirement(ItemType.RegularSpring, 8)            
            };

            // Only the first three slots require materials, 1 + 1 + 2 = 4 units. The other three
            // are MaterialRequirement.None placeholders that hold the six-slot order.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.RifleCatalyst, 1), // Receiver
                new MaterialRequirement(ItemType.GunCatalyst, 1), // Chamber
                new MaterialRequirement(ItemType.SulfuricAcid, 2), // Barrel
                MaterialRequirement.None, // Ammunition
                MaterialRequirement.None, // Stock
                MaterialRequirement.None // ExplosivePart
            };

            // The eight values are positional and follow the labels, so keep their order when
            // editing.
            Stats = new float[] {
                15f, // ShotsPerMagazine
                280f, // BaseDamage
                2f, // MagReloadTimer
                10f, // MagSize
                5.5f, // BaseAccuracy
                110f, // BaseRange
                60f, // BaseRange
                9f // Weight
            };
        }

    }
}
