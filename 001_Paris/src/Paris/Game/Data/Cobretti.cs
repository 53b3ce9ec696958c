
/*
 * Sets up an automatic submachine gun with no element, upgrades or per-part list, assigning IDs,
 * four base materials and eight stats.
 */
namespace Paris.Game.Data
{
    public class Cobretti : GunData
    {
        public Cobretti()
        {
            NameLocID = 1629;
            DescriptionLocID = 1734;
            TriggerType = ShotType.Automatic;
            GunType = GunType.SubMachineGun;

            // The base list totals 12 + 6 + 3 + 3 = 24 units.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Steel, 12),
                new MaterialRequirement(ItemType.Tungsten, 6),
                new MaterialRequirement(ItemType.QualityLead, 3),
                new MaterialRequirement(ItemType.RegularPin, 3)
            };

            // BaseDamage is 0, as for the other guns in this folder that leave ELMType unset.
            Stats = new float[] {
                230f, // ShotsPerMagazine
                0f, // BaseDamage
                1f, // MagReloadTimer
                11f, // MagSize
                2.2f, // BaseAccuracy
                40f, // BaseRange
                75f, // BaseRange
                2.5f // Weight
            };
        }

    }
}
