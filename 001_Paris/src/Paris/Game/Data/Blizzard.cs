
/*
 * Configures the Blizzard, an automatic Cryogenic submachine gun, with IDs, three base materials,
 * six per-part entries and eight stats. No AmmoUpgrades array is assigned.
 */
namespace Paris.Game.Data
{
    public class Blizzard : GunData
    {
        public Blizzard()
        {
            NameLocID = 1624;
            DescriptionLocID = 1728;
            TriggerType = ShotType.Automatic;
            GunType = GunType.SubMachineGun;
            ELMType = ElementalType.Cryogenic;

            // The base list totals 12 + 6 + 3 = 21 units across three item types.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Fiberglass, 12),
                new MaterialRequirement(ItemType.StainlessSteel, 6),
                new MaterialRequirement(ItemType.Glass, 3)                           
            };

            // The first three slots need 1 + 1 + 2 = 4 units. The last three are
            // MaterialRequirement.None so the commented order of six parts holds.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.SapphireCore, 1), // Receiver
                new MaterialRequirement(ItemType.GunCryocooler, 1), // Chamber
                new MaterialRequirement(ItemType.Rubber, 2), // Barrel
                MaterialRequirement.None, // Ammunition
                MaterialRequirement.None, // Stock
                MaterialRequirement.None // ExplosivePart
            };

            Stats = new float[] {
                85f, // ShotsPerMagazine
                150f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                2.2f, // BaseAccuracy
                30f, // BaseRange
                60f, // BaseRange
                3f // Weight
            };
        }

    }
}
