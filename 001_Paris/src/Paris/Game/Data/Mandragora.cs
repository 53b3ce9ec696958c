/*
 * Defines the Mandragora caustic automatic submachine gun. Its constructor sets IDs, stats (damage
 * 95, range 25, clip size 18, drain 12) and four base crafting materials, and sets no upgrades or
 * per-part list.
 */
namespace Paris.Game.Data
{
    public class Mandragora : GunData
    {
        #region Constructor
        public Mandragora()
        {
            NameLocID = 1664;
            DescriptionLocID = 1769;
            TriggerType = ShotType.Automatic;

            this.GunType = GunType.SubMachineGun;

            ELMType = ElementalType.Caustic;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 95, 25, 1, 12, 2.2f, 18, 75, 3.7f };

            // Four materials: Wood 12, Polymer 8, Amber 4 and Steel 4.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Wood, 12),
                    new MaterialRequirement(ItemType.Polymer, 8),
                    new MaterialRequirement(ItemType.Amber, 4),
                    new MaterialRequirement(ItemType.Steel, 4),
                };           
        }
        #endregion
    }
}
