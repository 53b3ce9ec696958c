/*
 * Defines a Caustic semi-automatic handgun as GunData settings in a single constructor, with two
 * ammunition upgrades, four base materials and an eight-value stat array.
 */
namespace Paris.Game.Data
{
    class Antibody : GunData
    {
        public Antibody()
        {
            NameLocID = 1614;
            DescriptionLocID = 1717;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.HandGun;
            ELMType = ElementalType.Caustic;

            // Homing is given 100 and Fragment 50, and that second argument is the only difference
            // between the two entries.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.Fragment, 50)
            };

            // No per-part list is set here, so MaterialNeededByPart keeps whatever GunData starts
            // it with.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.QualityTitanium, 8),
                new MaterialRequirement(ItemType.QualityWood, 4),
                new MaterialRequirement(ItemType.QualitySpring, 4),
                new MaterialRequirement(ItemType.TaintedBlood, 2)
            };

            Stats = new float[] {
                800f, // ShotsPerMagazine
                250f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                1.2f, // BaseAccuracy
                10f, // BaseRange
                90f, // BaseRange
                1f // Weight
            };
        }
    }

}
