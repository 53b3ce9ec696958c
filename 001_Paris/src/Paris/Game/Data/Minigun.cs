/*
 * Defines the Minigun, an automatic machine gun. Its constructor sets IDs, Large and Pierce
 * upgrades at 100 each, stats (damage 50, clip size 180, reload 40, crit chance 9) and four base
 * materials, and sets no per-part list.
 */
namespace Paris.Game.Data
{
    public class Minigun : GunData
    {
        #region Constructor
        public Minigun()
        {
            NameLocID = 1668;
            DescriptionLocID = 1773;
            TriggerType = ShotType.Automatic;

            this.GunType = GunType.MachineGun;

            // Two upgrade entries, Large then Pierce, each with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade(AmmunitionType.Large, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 50, 0, 2, 18, 9, 180, 40, 11f };

            // Four materials, ending with four TrackPlate.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Steel, 16),
                    new MaterialRequirement(ItemType.Polymer, 8),
                    new MaterialRequirement(ItemType.RustyPin, 8),
                    new MaterialRequirement(ItemType.TrackPlate, 4),
                };
        }
        #endregion
    }
}
