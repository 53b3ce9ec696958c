/*
 * Defines the Prestige semi-automatic shotgun through its constructor. It sets IDs, LeadShot and
 * Large upgrades at 100 each, stats with damage 1110 and clip size 7, and four base materials, and
 * sets no element or per-part list.
 */
namespace Paris.Game.Data
{
    public class Prestige : GunData
    {
        #region Constructor
        public Prestige()
        {
            NameLocID = 3947;
            DescriptionLocID = 3948;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.Shotgun;
            // Two upgrade entries, LeadShot then Large, each with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100), 
                new AmmunitionTypeUpgrade(AmmunitionType.Large, 100) 
            };

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 1110, 0, 1, 16, 1.4f, 7, 75, 3.6f };

            // Four materials, ending with three GoldCup.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.QualitySteel, 9),
                    new MaterialRequirement(ItemType.QualityBrass, 6),
                    new MaterialRequirement(ItemType.QualityPin, 3),
                    new MaterialRequirement(ItemType.GoldCup, 3),
                }; 
        }
        #endregion
    }
}
