/*
 * Defines an automatic machine gun whose price is fixed at zero by an override, with its other
 * data set in the constructor.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class TimeLMG : GunData
    {
        /// <summary>
        /// This expression-bodied override replaces whatever GunData's Price returns, so this gun
        /// reports 0 regardless of its stats and materials.
        /// </summary>
        public override float Price => 0;

        public TimeLMG()
            : base()
        {
            NameLocID = 2617;
            DescriptionLocID = 2618;
            TriggerType = ShotType.Automatic;
            GunType = GunType.MachineGun;
            AmmoUpgrades = new AmmunitionTypeUpgrade[2]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Large, 100),
            new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
            };
            // 36 units across three types: 20 quality steel, 8 fiberglass and 8 silicon.
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.QualitySteel, 20),
            new MaterialRequirement(ItemType.Fiberglass, 8),
            new MaterialRequirement(ItemType.Silicon, 8)
            };

            Stats = new float[8]
            {
            640f,0f,2f,10f,4.2f,48f,50f,7.7f
            };
        }
    }
}
