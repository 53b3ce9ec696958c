
/*
 * Defines a semi-automatic shotgun through its constructor, setting IDs, a LeadShot ammunition
 * upgrade, two base materials, per-part materials and eight stats.
 */
namespace Paris.Game.Data
{
    public class ArmadilloShot : GunData
    {
        public ArmadilloShot()
        {
            NameLocID = 1616;
            DescriptionLocID = 1720;
            TriggerType = ShotType.SemiAutomatic;
            // ELMType is never assigned here, unlike the elemental guns in this folder, so it
            // keeps GunData's default value.
            GunType = GunType.Shotgun;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
            };

            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Copper, 12),
                new MaterialRequirement(ItemType.RustySpring, 1)
            };

            // Receiver, Chamber and Stock carry requirements, 5 + 3 + 4 = 12 units. Barrel,
            // Ammunition and ExplosivePart are MaterialRequirement.None placeholders that keep the
            // six positions aligned.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.QualityBrass, 5), // Receiver
                new MaterialRequirement(ItemType.Ceramic, 3), // Chamber
                MaterialRequirement.None, // Barrel
                MaterialRequirement.None, // Ammunition
                new MaterialRequirement(ItemType.QualityWood, 4), // Stock
                MaterialRequirement.None // ExplosivePart
            };

            Stats = new float[] {
                750f, // ShotsPerMagazine
                0f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                1.8f, // BaseAccuracy
                10f, // BaseRange
                60f, // BaseRange
                4f // Weight
            };
        }

    }
}
