/*
 * Sets up a semi-automatic handgun with no element, upgrades or per-part list, assigning IDs,
 * three base materials and eight stats in the constructor.
 */
namespace Paris.Game.Data
{
    public class BoltSixShooter : GunData
    {
        public BoltSixShooter()
        {
            NameLocID = 1626;
            DescriptionLocID = 1730;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.HandGun;

            // The base list totals 8 + 4 + 2 = 14 units.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Steel, 8),
                new MaterialRequirement(ItemType.Bone, 4),
                new MaterialRequirement(ItemType.RustyPin, 2)
            };

            // BaseDamage is 0, like each gun in this folder that leaves ELMType unset.
            Stats = new float[] {
                340f, // ShotsPerMagazine
                0f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                1.75f, // BaseAccuracy
                6f, // BaseRange
                90f, // BaseRange
                1f // Weight
            };
        }

    }
}
