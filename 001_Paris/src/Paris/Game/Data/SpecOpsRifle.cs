/*
 * Sets a burst-fire assault rifle's data with one Large ammunition upgrade, writing each inherited
 * field after the base constructor.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class SpecOpsRifle : GunData
    {
        public SpecOpsRifle()
            : base()
        {
            NameLocID = 1692;
            DescriptionLocID = 1797;
            TriggerType = ShotType.Burst;
            GunType = GunType.AssaultRifle;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
            };
            // Four requirements totalling 30 units: 12 aluminum, 8 fiberglass, 6 lead and 4 rusty
            // springs.
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Aluminum, 12),
            new MaterialRequirement(ItemType.Fiberglass,8),
            new MaterialRequirement(ItemType.Lead, 6),
            new MaterialRequirement(ItemType.RustySpring, 4)
            };

            // The spaces after the commas change nothing; the array still holds exactly the eight
            // declared values.
            Stats = new float[8]
            {
            240f, 0f, 2f, 11f, 1.5f, 18f, 90f, 4.1f
            };
        }


    }

}
