/*
 * Defines the Lifetaker incendiary sniper rifle through its constructor. It sets localisation IDs,
 * a semi-automatic trigger, one Pierce upgrade at 100, an eight-value stats array (damage 650,
 * clip size 5), three base materials and a six-slot per-part list.
 */
namespace Paris.Game.Data
{
    public class Lifetaker : GunData
    {
        #region Constructor
        /// <summary>
        /// Assignments only. No base arguments are passed, so GunData's parameterless constructor
        /// runs before these lines.
        /// </summary>
        public Lifetaker()
        {
            NameLocID = 3965;
            DescriptionLocID = 3966;

            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.Sniper;

            ELMType = ElementalType.Incendiary;

            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade( AmmunitionType.Pierce, 100 ) 
            };

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 650, 70, 3, 16, 2.8f, 5, 95, 6.5f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Polymer, 15),
                    new MaterialRequirement(ItemType.Rubber, 5),
                    new MaterialRequirement(ItemType.Chromium, 5),
                };
            // Six positional slots: BladeIgniter, StainlessSteel, LeafSpring, Glass and RustyPin
            // fill slots one to five, and MaterialRequirement.None fills the sixth.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.BladeIgniter, 1 ),
                    new MaterialRequirement( ItemType.StainlessSteel, 2 ),
                    new MaterialRequirement( ItemType.LeafSpring, 1 ),
                    new MaterialRequirement( ItemType.Glass, 2 ),
                    new MaterialRequirement( ItemType.RustyPin, 2 ),
                    MaterialRequirement.None
                };         
        }
        #endregion
    }
}
