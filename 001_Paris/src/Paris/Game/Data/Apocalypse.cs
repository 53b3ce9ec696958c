
/*
 * Builds the Apocalypse machine gun definition, an automatic Incendiary weapon. Its constructor
 * writes IDs, a Pierce upgrade, three base materials, six per-part requirements and eight stats
 * into inherited GunData fields.
 */
namespace Paris.Game.Data
{
    public class Apocalypse : GunData
    {
        public Apocalypse()
        {
            NameLocID = 1615;
            DescriptionLocID = 1719;
            TriggerType = ShotType.Automatic;
            GunType = GunType.MachineGun;
            ELMType = ElementalType.Incendiary;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };

            // Base materials total 15 + 15 + 6 = 36 units over three item types.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Titanium, 15),
                new MaterialRequirement(ItemType.QualityAluminum, 15),
                new MaterialRequirement(ItemType.RegularSpring, 6)
            };

            // Only the first three part slots need anything. Ammunition, Stock and ExplosivePart
            // are filled with MaterialRequirement.None so the array still holds all six positions
            // in the commented order.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Afterburner, 1), // Receiver
                new MaterialRequirement(ItemType.Chromium, 4), // Chamber
                new MaterialRequirement(ItemType.Phosphorus, 4), // Barrel
                MaterialRequirement.None, // Ammunition
                MaterialRequirement.None, // Stock
                MaterialRequirement.None // ExplosivePart
            };

            Stats = new float[] {
                225f, // ShotsPerMagazine
                65f, // BaseDamage
                2f, // MagReloadTimer
                12f, // MagSize
                5f, // BaseAccuracy
                99f, // BaseRange
                65f, // BaseRange
                5.5f // Weight
            };
        }

    }
}
