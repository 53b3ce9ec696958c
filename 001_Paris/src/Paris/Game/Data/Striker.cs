/*
 * Describes a semi-automatic shotgun with one LeadShot upgrade; its inherited fields are written
 * in the constructor after base().
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Striker : GunData
    {
        public Striker()
            : base()
        {
            NameLocID = 1699;
            DescriptionLocID = 1804;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Shotgun;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
            };
            // 36 units across four types: 12 steel, 12 polymer, 8 aramid and 4 rusty springs.
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Steel, 12),
            new MaterialRequirement(ItemType.Polymer, 12),
            new MaterialRequirement(ItemType.Aramid, 8),
            new MaterialRequirement(ItemType.RustySpring, 4)
            };
            // Eight values; the count must match the declared size or the code does not compile.
            Stats = new float[8]
            {
            625f,0f,1f,16f,2f,12f,55f,4.2f
            };


        }
    }
}
