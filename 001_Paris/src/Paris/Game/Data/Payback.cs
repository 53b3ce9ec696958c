/*
 * Defines the Payback sniper rifle through its constructor. It sets IDs, a semi-automatic trigger,
 * one Pierce upgrade at 100, stats (damage 850, clip size 10, reload 100), two base materials and
 * a six-slot per-part list.
 */
namespace Paris.Game.Data
{
    public class Payback : GunData
    {
        #region Constructor
        public Payback()
        {
            NameLocID = 1673;
            DescriptionLocID = 1778;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.Sniper;

            // Length-one upgrade array: Pierce with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100) 
            };

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 850, 0, 3, 16, 1.5f, 10, 100, 6.8f };

            // Two materials: TitanPlate 10 and QualityTitanium 5.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.TitanPlate, 10),
                    new MaterialRequirement(ItemType.QualityTitanium, 5),
                };
            // QualitySpring through QualityAramid fill slots one to five, including QualityPolymer
            // in slot three. MaterialRequirement.None fills slot six.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.QualitySpring, 2 ),
                    new MaterialRequirement( ItemType.DepletedUranium, 2 ),
                    new MaterialRequirement( ItemType.QualityPolymer, 2 ),
                    new MaterialRequirement( ItemType.QualityGlass, 2 ),
                    new MaterialRequirement( ItemType.QualityAramid, 4 ),
                    MaterialRequirement.None
                };      
        }
        #endregion
    }
}
