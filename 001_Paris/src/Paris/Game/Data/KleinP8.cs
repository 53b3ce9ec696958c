/*
 * Defines the Klein P8, a semi-automatic handgun. Its constructor sets IDs, stats (damage 145,
 * clip size 8) and three crafting materials, and sets no element, ammo upgrades or per-part list.
 */
namespace Paris.Game.Data
{
    public class KleinP8 : GunData
    {
        #region Constructor
        public KleinP8()
        {
            NameLocID = 1657;
            DescriptionLocID = 1762;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.HandGun;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 145, 0, 1, 16, 0.75f, 8, 90, 0.7f };

            // Three materials: Aluminum 5, Steel 2 and RustyPin 1.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Aluminum, 5),
                    new MaterialRequirement(ItemType.Steel, 2),
                    new MaterialRequirement(ItemType.RustyPin, 1)
                };         
        }
        #endregion
    }
}
