
/*
 * Configures a semi-automatic Caustic magnum in its constructor with IDs, Large and Fragment
 * upgrades, four base materials and eight stats. MaterialNeededByPart is left unassigned.
 */
namespace Paris.Game.Data
{
    public class CausticAvenger : GunData
    {
        public CausticAvenger()
        {
            NameLocID = 2587;
            DescriptionLocID = 2588;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Magnum;
            ELMType = ElementalType.Caustic;

            // Both upgrades take 100, unlike the Caustic handgun Antibody, which gives Fragment
            // 50.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Large, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.Fragment, 100)
            };

            // The base list totals 8 + 6 + 4 + 2 = 20 units across four item types.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.QualityTitanium, 8),
                new MaterialRequirement(ItemType.QualityPolymer, 6),
                new MaterialRequirement(ItemType.QualityBolt, 4),
                new MaterialRequirement(ItemType.FetidPulp, 2)               
            };

            Stats = new float[] {
                700f, // ShotsPerMagazine
                160f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                1f, // BaseAccuracy
                8f, // BaseRange
                90f, // BaseRange
                2f // Weight
            };
        }

    }
}
