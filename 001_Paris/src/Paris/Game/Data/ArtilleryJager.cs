/*
 * Configures an automatic submachine gun with no element, upgrades or per-part list, setting only
 * IDs, a rank, two base materials and eight stats.
 */
namespace Paris.Game.Data
{
    public class ArtilleryJager : GunData
    {
        public ArtilleryJager()
        {
            NameLocID = 1618;
            DescriptionLocID = 1722;
            TriggerType = ShotType.Automatic;
            GunType = GunType.SubMachineGun;

            // mRank is assigned directly and set to Recruit; guns in this folder that do not
            // assign it keep GunData's default.
            mRank = Ranks.Recruit;

            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Steel, 8),
                new MaterialRequirement(ItemType.Wood, 4)
            };

            Stats = new float[] {
                40f, // ShotsPerMagazine
                0f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                2.4f, // BaseAccuracy
                32f, // BaseRange
                75f, // BaseRange
                3.9f // Weight
            };
        }

    }
}
