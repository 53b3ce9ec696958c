/*
 * Defines a semi-automatic shotgun with no element and no per-part list, setting IDs, a LeadShot
 * upgrade, four base materials and eight stats in its constructor.
 */
namespace Paris.Game.Data
{
    public class BlackThorne : GunData
    {
        public BlackThorne()
        {
            NameLocID = 1623;
            DescriptionLocID = 1727;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Shotgun;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
            };

            // Four item types totalling 9 + 6 + 3 + 3 = 21 units.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Steel, 9),
                new MaterialRequirement(ItemType.Wood, 6),
                new MaterialRequirement(ItemType.Chromium, 3),
                new MaterialRequirement(ItemType.RustyBolt, 3)
            };

            // Every gun in this folder that leaves ELMType unset, this one included, has
            // BaseDamage 0; each elemental one uses a nonzero value.
            Stats = new float[] {
                735f, // ShotsPerMagazine
                0f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                2.6f, // BaseAccuracy
                6f, // BaseRange
                70f, // BaseRange
                3.6f // Weight
            };
        }

    }
}
