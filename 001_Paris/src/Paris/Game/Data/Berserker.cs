/*
 * Configures the Berserker, an automatic Incendiary machine gun. The constructor assigns IDs,
 * Large and Pierce upgrades, three base materials, six per-part entries and eight stats to GunData
 * fields.
 */
namespace Paris.Game.Data
{
    public class Berserker : GunData
    {
        public Berserker()
        {
            NameLocID = 1621;
            DescriptionLocID = 1725;
            TriggerType = ShotType.Automatic;
            GunType = GunType.MachineGun;
            ELMType = ElementalType.Incendiary;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Large, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };

            // Three item types at 8 each, 24 units in all.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Bone, 8),
                new MaterialRequirement(ItemType.Phosphorus, 8),
                new MaterialRequirement(ItemType.Ceramic, 8)
            };

            // Four slots carry requirements, 2 + 1 + 5 + 4 = 12 units. Ammunition and
            // ExplosivePart are MaterialRequirement.None, which keeps the Stock entry in its fifth
            // position.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.TitanCrankshaft, 2), // Receiver
                new MaterialRequirement(ItemType.Afterburner, 1), // Chamber
                new MaterialRequirement(ItemType.QualityLead, 5), // Barrel
                MaterialRequirement.None, // Ammunition
                new MaterialRequirement(ItemType.QualityAluminum, 4), // Stock
                MaterialRequirement.None // ExplosivePart
            };

            // The eight values are positional; each inline label names its slot.
            Stats = new float[] {
                105f, // ShotsPerMagazine
                155f, // BaseDamage
                2f, // MagReloadTimer
                11f, // MagSize
                6.5f, // BaseAccuracy
                120f, // BaseRange
                50f, // BaseRange
                10f // Weight
            };
        }

    }
}
