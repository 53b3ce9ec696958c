/*
 * Defines a semi-automatic handgun with no element set, giving it IDs, two ammunition upgrades,
 * four base materials and an eight-value stat array from its constructor.
 */
namespace Paris.Game.Data
{
    public class Beehive : GunData
    {
        public Beehive()
        {
            NameLocID = 2581;
            DescriptionLocID = 2582;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.HandGun;

            // Fragment and Homing both take 100 here. Antibody lists the same two upgrade types in
            // the opposite order and gives Fragment 50.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Fragment, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
            };

            // No per-part list follows, so MaterialNeededByPart stays at GunData's default.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.QualityBrass, 8),
                new MaterialRequirement(ItemType.QualityWood, 8),
                new MaterialRequirement(ItemType.QualityPin, 6),
                new MaterialRequirement(ItemType.ImperialAlloy, 2)
            };

            Stats = new float[] {
                605f, // ShotsPerMagazine
                0f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                1.1f, // BaseAccuracy
                12f, // BaseRange
                90f, // BaseRange
                0.9f // Weight
            };
        }

    }
}
