
/*
 * Defines a semi-automatic handgun with only IDs and stats set, and overrides Price so it reports
 * zero.
 */
namespace Paris.Game.Data
{
    public class Bolt45 : GunData
    {
        public Bolt45()
        {
            NameLocID = 1625;
            DescriptionLocID = 1729;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.HandGun;

            Stats = new float[] {
                160f, // ShotsPerMagazine
                0f, // BaseDamage
                1f, // MagReloadTimer
                16f, // MagSize
                1.6f, // BaseAccuracy
                7f, // BaseRange
                80f, // BaseRange
                1.1f // Weight
            };
        }

        /// <summary>
        /// Returns a constant 0, replacing GunData's Price for this gun; no materials or upgrades
        /// are assigned either.
        /// </summary>
        public override float Price
        {
            get { return 0; }
        }
    }
}
