
/*
 * Defines the Crystalizer, a semi-automatic Cryogenic shotgun. Its constructor assigns IDs, a
 * rank, two ammunition upgrades, base materials, per-part materials and stats.
 */
namespace Paris.Game.Data
{
    public class Crystalizer : GunData
    {
        public Crystalizer()
        {
            NameLocID = 2599;
            DescriptionLocID = 2600;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Shotgun;
            ELMType = ElementalType.Cryogenic;

            // mRank is set to General; ArtilleryJager is the only other gun in this folder that
            // assigns a rank, and it uses Recruit.
            mRank = Ranks.General;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };

            // GunCryocooler is a base material here (3 units), while Avalanche and Blizzard list
            // it in a part slot instead. The base total is 15 + 6 + 3 = 24 units.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Adamantite, 15),
                new MaterialRequirement(ItemType.QualityGlass, 6),
                new MaterialRequirement(ItemType.GunCryocooler, 3)
            };

            // Only Receiver (2) and Chamber (1) need items; the rest are MaterialRequirement.None
            // placeholders.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.CPUCooler, 2), // Receiver
                new MaterialRequirement(ItemType.RifleCryocooler, 1), // Chamber
                MaterialRequirement.None, // Barrel
                MaterialRequirement.None, // Ammunition
                MaterialRequirement.None, // Stock
                MaterialRequirement.None // ExplosivePart
            };

            Stats = new float[] {
                620f, // ShotsPerMagazine
                320f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                1.6f, // BaseAccuracy
                12f, // BaseRange
                90f, // BaseRange
                3.6f // Weight
            };
        }

    }
}
