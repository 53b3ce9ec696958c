/*
 * Defines the LiveWire electrical sniper rifle through its constructor. It sets localisation IDs,
 * a semi-automatic trigger, one Pierce upgrade at 100, an eight-value stats array (damage 650,
 * range 175, clip size 7), three base materials and a six-slot per-part list.
 */
namespace Paris.Game.Data
{
    public class LiveWire : GunData
    {
        #region Constructor
        public LiveWire()
        {
            NameLocID = 1658;
            DescriptionLocID = 1763;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.Sniper;

            ELMType = ElementalType.Electrical;

            // Length-one upgrade array holding Pierce with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100) 
            };
            
            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 650, 175, 3, 16, 2.8f, 7, 100, 6.4f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.QualityAluminum, 15),
                    new MaterialRequirement(ItemType.Copper, 10),
                    new MaterialRequirement(ItemType.RegularPin, 5),
                };
            // Six positional slots: FuelCell, IronMuzzle, Lead, Fiberglass and Rubber fill slots
            // one to five, and MaterialRequirement.None fills the sixth, matching the length used
            // by the other guns that set this list.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.FuelCell, 1 ),
                    new MaterialRequirement( ItemType.IronMuzzle, 1 ),
                    new MaterialRequirement( ItemType.Lead, 5 ),
                    new MaterialRequirement( ItemType.Fiberglass, 5 ),
                    new MaterialRequirement( ItemType.Rubber, 5 ),
                    MaterialRequirement.None
                };       
        }
        #endregion
    }
}
