
/*
 * Configures the CrimsonDragon, a semi-automatic Incendiary sniper, through its constructor. It
 * writes IDs, a Pierce upgrade, three base materials, six per-part entries and eight stats to
 * GunData fields.
 */
namespace Paris.Game.Data
{
    public class CrimsonDragon : GunData
    {
        public CrimsonDragon()
        {
            NameLocID = 1630;
            DescriptionLocID = 1735;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Sniper;
            ELMType = ElementalType.Incendiary;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };

            // The base list totals 16 + 12 + 8 = 36 units across three item types.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Titanium, 16),
                new MaterialRequirement(ItemType.Phosphorus, 12),
                new MaterialRequirement(ItemType.Leather, 8)              
            };

            // Four slots have requirements, 1 + 2 + 1 + 2 = 6 units. Ammunition and ExplosivePart
            // are MaterialRequirement.None, keeping Stock in fifth position.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.BurningBlood, 1), // Receiver
                new MaterialRequirement(ItemType.RubyEye, 2), // Chamber
                new MaterialRequirement(ItemType.GunIgniter, 1), // Barrel
                MaterialRequirement.None, // Ammunition
                new MaterialRequirement(ItemType.Amber, 2), // Stock
                MaterialRequirement.None // ExplosivePart
            };

            // BaseDamage 495 is the highest value set among the guns in this folder.
            Stats = new float[] {
                450f, // ShotsPerMagazine
                495f, // BaseDamage
                3f, // MagReloadTimer
                16f, // MagSize
                2f, // BaseAccuracy
                7f, // BaseRange
                100f, // BaseRange
                7.1f // Weight
            };
        }

    }
}
