
/*
 * Builds the Avalanche definition, an automatic Cryogenic machine gun, entirely in its
 * constructor: IDs, two ammunition upgrades, base and per-part crafting materials, and an
 * eight-value stat array.
 */
namespace Paris.Game.Data
{
    public class Avalanche : GunData
    {
        public Avalanche()
        {
            NameLocID = 1620;
            DescriptionLocID = 1724;
            TriggerType = ShotType.Automatic;
            GunType = GunType.MachineGun;
            ELMType = ElementalType.Cryogenic;

            // Large and Bounce share the same second argument, 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Large, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.Bounce, 100)
            };

            // The base list totals 16 + 12 + 8 = 36 units.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Titanium, 16),
                new MaterialRequirement(ItemType.Chromium, 12),
                new MaterialRequirement(ItemType.QualityGlass, 8)
            };

            // The first three slots each need a single item, 3 units in all. The remaining three
            // are MaterialRequirement.None placeholders that keep the six-slot order.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.SapphireCore, 1), // Receiver
                new MaterialRequirement(ItemType.RifleCryocooler, 1), // Chamber
                new MaterialRequirement(ItemType.GunCryocooler, 1), // Barrel
                MaterialRequirement.None, // Ammunition
                MaterialRequirement.None, // Stock
                MaterialRequirement.None // ExplosivePart
            };

            Stats = new float[] {
                220f, // ShotsPerMagazine
                150f, // BaseDamage
                2f, // MagReloadTimer
                12f, // MagSize
                4.5f, // BaseAccuracy
                80f, // BaseRange
                60f, // BaseRange
                8.5f // Weight
            };
        }

    }
}
