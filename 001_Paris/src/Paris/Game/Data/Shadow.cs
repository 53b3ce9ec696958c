/*
 * Fills GunData for an automatic submachine gun with one Bounce ammunition upgrade, assigning
 * every field after base() returns.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Shadow : GunData
    {
        public Shadow()
            : base()
        {
            NameLocID = 1686;
            DescriptionLocID = 1791;
            TriggerType = ShotType.Automatic;
            GunType = GunType.SubMachineGun;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Bounce, 100)
            };
            // Three requirements, 21 units: 15 quality steel, 3 imperial alloy and 3 quality
            // bolts. MaterialNeededByPart is not assigned here.
            MaterialsNeeded= new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.QualitySteel, 15),
            new MaterialRequirement(ItemType.ImperialAlloy, 3),
            new MaterialRequirement(ItemType.QualityBolt, 3)
            };
            Stats = new float[8]
            {
            300f,0f,1f,16f,2.1f,44f,80f,2.4f
            };
        }
    }
}
