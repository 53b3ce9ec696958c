/*
 * Defines the Karabiner sniper rifle through its constructor. It sets localisation IDs, a
 * semi-automatic trigger, one Pierce ammo upgrade, an eight-value stats array (damage 500, clip
 * size 5) and two crafting lists: base materials and a positional per-part list.
 */
namespace Paris.Game.Data
{
    public class Karabiner : GunData
    {
        #region Constructor
        public Karabiner()
        {
            NameLocID = 1656;
            DescriptionLocID = 1761;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.Sniper;

            // A single upgrade entry, Pierce with value 100, so the array has length one.
            AmmoUpgrades = new AmmunitionTypeUpgrade[]{new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)};

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 500, 0, 3, 16, 2.9f, 5, 95, 4.1f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Wood, 10),
                    new MaterialRequirement(ItemType.Steel, 10),
                };
            // Six positional slots. RustyPin through Leather fill the first five and
            // MaterialRequirement.None fills the sixth, keeping the length at six like the other
            // guns that set this array.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.RustyPin, 1 ),
                    new MaterialRequirement( ItemType.Tungsten, 2 ),
                    new MaterialRequirement( ItemType.Aluminum, 2 ),
                    new MaterialRequirement( ItemType.Glass, 2 ),
                    new MaterialRequirement( ItemType.Leather, 1 ),
                    MaterialRequirement.None
                };        
        }
        #endregion
    }
}
