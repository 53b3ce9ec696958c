/*
 * Defines the Munster Shot incendiary shotgun through its constructor. It sets IDs, a
 * semi-automatic trigger, one LeadShot upgrade at 100, stats (damage 615, range 160, clip size
 * 10), three base materials and a six-slot per-part list.
 */
namespace Paris.Game.Data
{
    public class MunsterShot : GunData
    {
        #region Constructor
        public MunsterShot()
        {
            NameLocID = 1670;
            DescriptionLocID = 1775;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.Shotgun;

            ELMType = ElementalType.Incendiary;

            // Length-one upgrade array: LeadShot with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100) 
            };

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 615, 160, 1, 16, 2.2f, 10, 80, 3.5f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Polymer, 12),
                    new MaterialRequirement(ItemType.Ceramic, 6),
                    new MaterialRequirement(ItemType.RubyEye, 3),
                };
            // RubyRod fills both slot one and slot two as separate positional entries. Slots
            // three, four and six are MaterialRequirement.None, and Rubber 4 fills slot five.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.RubyRod, 1 ),
                    new MaterialRequirement( ItemType.RubyRod, 1 ),
                    MaterialRequirement.None,
                    MaterialRequirement.None,
                    new MaterialRequirement( ItemType.Rubber, 4 ),
                    MaterialRequirement.None
                };    
        }
        #endregion
    }
}
