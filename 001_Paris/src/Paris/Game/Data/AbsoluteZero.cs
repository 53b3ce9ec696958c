
/*
 * Sets up one craftable gun entirely in its constructor by filling inherited GunData fields. It
 * assigns name and description IDs, makes the gun a semi-automatic Cryogenic sniper, and gives it
 * one Pierce ammunition upgrade. It also sets a base material list, a per-part material list and
 * an eight-entry stat array. Nothing else runs, so every new instance carries the same values.
 */
namespace Paris.Game.Data
{
    class AbsoluteZero : GunData
    {
        public AbsoluteZero()
        {
            NameLocID = 2601;
            DescriptionLocID = 2602;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Sniper;
            ELMType = ElementalType.Cryogenic;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] {
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };

            // The base list totals 15 + 10 + 5 = 30 units across three item types.
            MaterialsNeeded = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Pelt, 15),
                new MaterialRequirement(ItemType.QualityPolymer, 10),
                new MaterialRequirement(ItemType.TitaniumBone, 5)
            };

            // Slots follow the order in the trailing comments, so inserting or removing an entry
            // shifts every later part. Titanium appears twice as separate slots, 6 for Receiver
            // and 4 for Ammunition, and the two are not merged.
            MaterialNeededByPart = new MaterialRequirement[] {
                new MaterialRequirement(ItemType.Titanium, 6), // Receiver
                new MaterialRequirement(ItemType.IncisorThorn, 2), // Chamber
                new MaterialRequirement(ItemType.QualityLeather, 4), // Barrel
                new MaterialRequirement(ItemType.Titanium, 4), // Ammunition
                new MaterialRequirement(ItemType.QualityLeather, 4), // Stock
                MaterialRequirement.None // ExplosivePart
            };

            Stats = new float[] {
                540f, // ShotsPerMagazine
                273f, // BaseDamage
                3f, // MagReloadTimer
                16f, // MagSize
                1.5f, // BaseAccuracy
                10f, // BaseRange
                100f, // BaseRange
                6.9f // Weight
            };
        }
    }
}
