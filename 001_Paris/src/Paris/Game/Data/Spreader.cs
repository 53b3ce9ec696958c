/*
 * Fills GunData for a semi-automatic shotgun with LeadShot and Fragment ammunition upgrades, all
 * set in the constructor after base().
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Spreader : GunData
    {
        public Spreader()
            : base()
        {
            NameLocID = 2595;
            DescriptionLocID = 2596;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Shotgun;
            AmmoUpgrades = new AmmunitionTypeUpgrade[2]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100),
            new AmmunitionTypeUpgrade(AmmunitionType.Fragment, 100)
            };
            // 20 units: 8 quality steel, 6 quality wood and 6 quality pins. MaterialNeededByPart
            // keeps the base constructor's value.
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.QualitySteel, 8),
            new MaterialRequirement(ItemType.QualityWood, 6),
            new MaterialRequirement(ItemType.QualityPin, 6)
            };

            // Eight values; a different count fails to compile against the declared size.
            Stats = new float[8]
            {
            1250f,0f,1f,16f,2f,10f,55f,3.6f
            };
        }
    }
}
