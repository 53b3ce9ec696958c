/*
 * Defines the M40 sniper rifle through its constructor. It sets IDs, a semi-automatic trigger, one
 * Pierce upgrade at 100, an eight-value stats array (damage 580, clip size 10, reload 100), three
 * base materials and a six-slot per-part list.
 */
namespace Paris.Game.Data
{
    public class M40Rifle : GunData
    {
        #region Constructor
        public M40Rifle()
        {
            NameLocID = 1660;
            DescriptionLocID = 1765;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.Sniper;

            // Length-one upgrade array: Pierce with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100) 
            };

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 580, 0, 3, 16, 3.1f, 10, 100, 7.5f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Steel, 12),
                    new MaterialRequirement(ItemType.Fiberglass, 12),
                    new MaterialRequirement(ItemType.Chromium, 4),
                };
            // Slots three and six hold MaterialRequirement.None. Glass and Rubber stay in slots
            // four and five because the list is positional, not packed.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.RustySpring, 2 ),
                    new MaterialRequirement( ItemType.TitanPlate, 1 ),
                    MaterialRequirement.None,
                    new MaterialRequirement( ItemType.Glass, 4 ),
                    new MaterialRequirement( ItemType.Rubber, 4 ),
                    MaterialRequirement.None
                };
        }
        #endregion
    }
}
