/*
 * Defines the Polar Brigade cryogenic burst assault rifle through its constructor. It sets IDs,
 * one Fragment upgrade at 100, stats (damage 255, range 55, clip size 24), three base materials
 * from bone, steel and tusk, and a six-slot per-part list.
 */
namespace Paris.Game.Data
{
    public class PolarBrigade : GunData
    {
        #region Constructor
        public PolarBrigade()
        {
            NameLocID = 1675;
            DescriptionLocID = 1780;
            TriggerType = ShotType.Burst;

            this.GunType = GunType.AssaultRifle;

            ELMType = ElementalType.Cryogenic;

            // Length-one upgrade array: Fragment with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade(AmmunitionType.Fragment, 100) 
            };
            
            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 255, 55, 2, 15, 1.6f, 24, 95, 3.3f };

            // Three materials: Bone 12, QualitySteel 6 and Tusk 3.
            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Bone, 12),
                    new MaterialRequirement(ItemType.QualitySteel, 6),
                    new MaterialRequirement(ItemType.Tusk, 3),
                };
            // RifleCryocooler 2, SapphireCore 2 and QualityAluminum 2 fill slots one to three.
            // MaterialRequirement.None fills slots four to six to keep six positions.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.RifleCryocooler, 2 ),
                    new MaterialRequirement( ItemType.SapphireCore, 2 ),
                    new MaterialRequirement( ItemType.QualityAluminum, 2 ),
                    MaterialRequirement.None,
                    MaterialRequirement.None,
                    MaterialRequirement.None
                };                  
        }
        #endregion
    }
}
