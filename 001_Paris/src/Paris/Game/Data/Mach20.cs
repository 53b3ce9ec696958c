/*
 * Defines the Mach 20, an automatic submachine gun. Its constructor sets IDs, stats (damage 175,
 * clip size 30, reload 70) and four base crafting materials, and sets no element, upgrades or
 * per-part list.
 */
namespace Paris.Game.Data
{
    public class Mach20 : GunData
    {
        #region Constructor
        public Mach20()
        {
            NameLocID = 1661;
            DescriptionLocID = 1766;
            TriggerType = ShotType.Automatic;

            this.GunType = GunType.SubMachineGun;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 175, 0, 1, 20, 1.8f, 30, 70, 2.9f };

            // Four materials, including one IronMuzzle, which also appears as a per-part item for
            // another gun.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Polymer, 12),
                    new MaterialRequirement(ItemType.StainlessSteel, 6),
                    new MaterialRequirement(ItemType.QualityAluminum, 3),
                    new MaterialRequirement(ItemType.IronMuzzle, 1),
                };
        }
        #endregion
    }
}
