/*
 * Defines the LightGun, an electrical semi-automatic handgun. The constructor sets IDs, stats
 * (damage 50, range 120, clip size 7) and three crafting materials, and a Price override gives
 * every instance a price of 0.
 */
namespace Paris.Game.Data
{
    public class LightGun : GunData
    {
        #region Constructor
        public LightGun()
        {
            NameLocID = 3949;
            DescriptionLocID = 3950;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.HandGun;

            ELMType = ElementalType.Electrical;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 50, 120, 1, 16, 1.6f, 7, 80, 1f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Polymer, 7),
                    new MaterialRequirement(ItemType.Lithium, 2),
                    new MaterialRequirement(ItemType.Glass, 1),
                };
        }
        #endregion

        #region Properties
        /// <summary>
        /// Every call returns the constant 0, replacing the base GunData price.
        /// </summary>
        public override float Price
        {
            get
            {
                return 0;
            }
        }
        #endregion
    }
}
