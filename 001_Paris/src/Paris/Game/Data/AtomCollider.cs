
/*
 * Defines the AtomCollider, a semi-automatic Electrical sniper. Its constructor fills inherited
 * GunData fields with IDs, a Pierce upgrade, three base materials, six per-part entries and eight
 * stats.
 */
namespace Paris.Game.Data
{
    public class AtomCollider : GunData
    {
        public AtomCollider()
        {
            NameLocID = 1619;
            DescriptionLocID = 1723;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Sniper;
            ELMType = ElementalType.Electrical;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };

            // The base list totals 16 + 8 + 8 = 32 units across three item types.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Titanium, 16),
                new MaterialRequirement(ItemType.QualityPin, 8),
                new MaterialRequirement(ItemType.QualityGlass, 8)
            };

            // Barrel and ExplosivePart are MaterialRequirement.None. QualityCopper fills two
            // separate slots (Ammunition and Stock, 2 each), so the part total is 1 + 1 + 2 + 2 =
            // 6 units.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.ElectronTank, 1), // Receiver
                new MaterialRequirement(ItemType.GunCapacitor, 1), // Chamber
                MaterialRequirement.None, // Barrel
                new MaterialRequirement(ItemType.QualityCopper, 2), // Ammunition
                new MaterialRequirement(ItemType.QualityCopper, 2), // Stock
                MaterialRequirement.None // ExplosivePart
            };

            Stats = new float[] {
                625f, // ShotsPerMagazine
                300f, // BaseDamage
                3f, // MagReloadTimer
                16f, // MagSize
                1.9f, // BaseAccuracy
                8f, // BaseRange
                100f, // BaseRange
                6.9f // Weight
            };
        }

    }
}
