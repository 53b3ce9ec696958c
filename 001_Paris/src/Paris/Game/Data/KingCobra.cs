/*
 * Defines the King Cobra caustic sniper rifle through its constructor. It sets localisation IDs, a
 * semi-automatic trigger, Pierce and Large ammo upgrades at 100 each, an eight-value stats array
 * (damage 700, range 335, clip size 8), three base crafting materials and a six-slot per-part
 * list.
 */
namespace Paris.Game.Data
{
    public class KingCobra : GunData
    {
        #region Constructor
        /// <summary>
        /// The constructor only assigns values. Because no base arguments are passed, GunData's
        /// parameterless constructor runs first.
        /// </summary>
        public KingCobra()
        {
            NameLocID = 2603;
            DescriptionLocID = 2604;

            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.Sniper;

            ELMType = ElementalType.Caustic;

            // Two upgrade entries, stored in the order Pierce then Large, each with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.Large, 100) 
            };

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 700, 335, 3, 16, 1.8f, 8, 100, 7.4f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.QualityPolymer, 15),
                    new MaterialRequirement(ItemType.DepletedUranium, 10),
                    new MaterialRequirement(ItemType.FetidPulp, 5),
                };
            // Positional six-entry list: BulwarkSkin through QualityAramid fill slots one to five
            // and MaterialRequirement.None fills the sixth.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.BulwarkSkin, 2 ),
                    new MaterialRequirement( ItemType.QualityFabric, 4 ),
                    new MaterialRequirement( ItemType.QualityAluminum, 2 ),
                    new MaterialRequirement( ItemType.QualityGlass, 2 ),
                    new MaterialRequirement( ItemType.QualityAramid, 1 ),
                    MaterialRequirement.None
                };           
        }
        #endregion
    }
}
