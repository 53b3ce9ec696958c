/*
 * Sets the data of a burst-fire machine gun in its constructor, with a single Large ammunition
 * upgrade and no element assigned.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Sentinel : GunData
    {
        public Sentinel()
            : base()
        {
            NameLocID = 1685;
            DescriptionLocID = 1790;
            TriggerType = ShotType.Burst;
            GunType = GunType.MachineGun;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
            };
            // Four requirements totalling 27 units (9 + 6 + 6 + 6).
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Aluminum, 9),
            new MaterialRequirement(ItemType.StainlessSteel, 6),
            new MaterialRequirement(ItemType.Chromium, 6),
            new MaterialRequirement(ItemType.RustyBolt, 6)
            };
            // Eight positional stat values; the compiler rejects any count other than the declared
            // eight.
            Stats = new float[8]
            {
            175f,0f,2f,11f,2.8f,55f,65f,6f
            };



        }
    }

}
