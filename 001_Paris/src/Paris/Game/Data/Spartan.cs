/*
 * Gives an automatic machine gun its data, including two ammunition upgrades and four material
 * requirements, after base() runs.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Spartan : GunData
    {
        public Spartan()
            : base()
        {
            NameLocID = 1691;
            DescriptionLocID = 1796;
            TriggerType = ShotType.Automatic;
            GunType = GunType.MachineGun;
            // The Pierce entry carries 90 where the Large entry carries 100. Both numbers are
            // stored as given.
            AmmoUpgrades = new AmmunitionTypeUpgrade[2]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Large, 100),
            new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 90)
            };
            // 30 units across four types (12 + 9 + 6 + 3).
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Steel, 12),
            new MaterialRequirement(ItemType.Fiberglass, 9),
            new MaterialRequirement(ItemType.Tungsten, 6),
            new MaterialRequirement(ItemType.TrackPlate, 3)
            };
            Stats = new float[8]
            {
            205f,0f,2f,9f,9f,300f,60f,10.5f
            };


        }
    }
}
