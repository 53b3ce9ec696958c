
/*
 * Describes the ArcBlaster, an automatic Electrical machine gun, by assigning GunData fields in
 * its constructor: IDs, a Large ammunition upgrade, crafting materials, per-part materials and
 * stats.
 */
namespace Paris.Game.Data
{
    public class ArcBlaster : GunData
    {
        public ArcBlaster()
        {
            NameLocID = 2605;
            DescriptionLocID = 2606;
            TriggerType = ShotType.Automatic;
            GunType = GunType.MachineGun;
            ELMType = ElementalType.Electrical;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
            };

            // Three item types totalling 15 + 15 + 6 = 36 units.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.QualityCopper, 15),
                new MaterialRequirement(ItemType.QualityAluminum, 15),
                new MaterialRequirement(ItemType.QualityPin, 6)
            };

            // Receiver, Chamber and Barrel each need one material. The last three slots hold
            // MaterialRequirement.None so the six-slot order stays intact.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.ElectronTank, 1), // Receiver
                new MaterialRequirement(ItemType.GunCapacitor, 2), // Chamber
                new MaterialRequirement(ItemType.Lithium, 4), // Barrel
                MaterialRequirement.None, // Ammunition
                MaterialRequirement.None, // Stock
                MaterialRequirement.None // ExplosivePart
            };

            // The eight values are positional and the inline labels give each position's meaning,
            // so keep the order when editing.
            Stats = new float[] {
            130f, // ShotsPerMagazine
            245f, // BaseDamage
            2f, // MagReloadTimer
            11f, // MagSize
            5.8f, // BaseAccuracy
            100f, // BaseRange
            65f, // BaseRange
            8.5f // Weight
            };
        }

    }
}
