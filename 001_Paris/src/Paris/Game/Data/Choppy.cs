/*
 * Builds the Choppy definition, an automatic Electrical submachine gun. The constructor assigns
 * IDs, a Homing upgrade, base materials, a near-full set of per-part materials and eight stats.
 */
namespace Paris.Game.Data
{
    public class Choppy : GunData
    {
        public Choppy()
        {
            NameLocID = 1716;
            DescriptionLocID = 1732;
            TriggerType = ShotType.Automatic;
            GunType = GunType.SubMachineGun;
            ELMType = ElementalType.Electrical;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
            };

            // Three item types totalling 10 + 10 + 5 = 25 units.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.QualitySteel, 10),
                new MaterialRequirement(ItemType.QualityPin, 10),
                new MaterialRequirement(ItemType.Lithium, 5)               
            };

            // Every slot except ExplosivePart has a requirement, 1 + 1 + 2 + 2 + 4 = 10 units.
            // ExplosivePart stays MaterialRequirement.None so the array keeps its six positions.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.ElectronTank, 1), // Receiver
                new MaterialRequirement(ItemType.GunCapacitor, 1), // Chamber
                new MaterialRequirement(ItemType.QualityCopper, 2), // Barrel
                new MaterialRequirement(ItemType.Titanium, 2), // Ammunition
                new MaterialRequirement(ItemType.Rubber, 4), // Stock
                MaterialRequirement.None // ExplosivePart
            };

            Stats = new float[] {
                225f, // ShotsPerMagazine
                115f, // BaseDamage
                1f, // MagReloadTimer
                14f, // MagSize
                1.8f, // BaseAccuracy
                24f, // BaseRange
                85f, // BaseRange
                2.9f // Weight
            };
        }

    }
}
