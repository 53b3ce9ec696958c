
/*
 * Defines the Bulldozer, an automatic Cryogenic machine gun, by filling GunData fields with IDs, a
 * Large upgrade, four base materials and eight stats. No per-part list is set.
 */
namespace Paris.Game.Data
{
    public class Bulldozer : GunData
    {
        public Bulldozer()
        {
            NameLocID = 1627;
            DescriptionLocID = 1731;
            TriggerType = ShotType.Automatic;
            GunType = GunType.MachineGun;
            ELMType = ElementalType.Cryogenic;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
            };

            // Four item types, 9 + 6 + 6 + 3 = 24 units.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Aluminum, 9),
                new MaterialRequirement(ItemType.Glass, 6),
                new MaterialRequirement(ItemType.Nitrogen, 6),
                new MaterialRequirement(ItemType.RustyBolt, 3)
            };

            // Its BaseDamage of 25 is the lowest nonzero value among the guns in this folder.
            Stats = new float[] {
                100f, // ShotsPerMagazine
                25f, // BaseDamage
                2f, // MagReloadTimer
                10f, // MagSize
                3f, // BaseAccuracy
                60f, // BaseRange
                65f, // BaseRange
                11f // Weight
            };
        }

    }
}
