
/*
 * Defines a semi-automatic magnum with no element set, giving it IDs, Large and Bounce upgrades,
 * four base materials and eight stats. No per-part list is assigned.
 */
namespace Paris.Game.Data
{
    public class Clint500 : GunData
    {
        public Clint500()
        {
            NameLocID = 1628;
            DescriptionLocID = 1733;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Magnum;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Large, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.Bounce, 100)
            };

            // The base list totals 6 + 6 + 4 + 2 = 18 units across four item types.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.StainlessSteel, 6),
                new MaterialRequirement(ItemType.Chromium, 6),
                new MaterialRequirement(ItemType.QualityLead, 4),
                new MaterialRequirement(ItemType.RegularPin, 2)           
            };

            // BaseDamage is 0, matching every gun in this folder without an ELMType.
            Stats = new float[] {
                975f, // ShotsPerMagazine
                0f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                1.65f, // BaseAccuracy
                5f, // BaseRange
                75f, // BaseRange
                2.3f // Weight
            };
        }

    }
}
