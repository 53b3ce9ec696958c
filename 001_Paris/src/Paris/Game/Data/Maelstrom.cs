/*
 * Defines the Maelstrom cryogenic handgun through its constructor. It sets IDs, a semi-automatic
 * trigger, Bounce and Fragment upgrades at 100 each, an eight-value stats array (damage 475, clip
 * size 10) and two crafting lists. Only the first three part slots name a material.
 */
namespace Paris.Game.Data
{
    public class Maelstrom : GunData
    {
        #region Constructor
        public Maelstrom()
        {
            NameLocID = 1662;
            DescriptionLocID = 1767;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.HandGun;

            ELMType = ElementalType.Cryogenic;

            // Two upgrade entries, Bounce then Fragment, each with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade(AmmunitionType.Bounce, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.Fragment, 100) 
            };
            
            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 475, 50, 1, 16, 0.85f, 10, 90, 1f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Titanium, 9),
                    new MaterialRequirement(ItemType.Ceramic, 6),
                    new MaterialRequirement(ItemType.RegularSpring, 3),
                };
            // Six positional slots: GunCryocooler, MegaRotor and QualityAluminum fill slots one to
            // three, and MaterialRequirement.None fills slots four to six so the length stays six.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.GunCryocooler, 1 ),
                    new MaterialRequirement( ItemType.MegaRotor, 1 ),
                    new MaterialRequirement( ItemType.QualityAluminum, 2 ),
                    MaterialRequirement.None,
                    MaterialRequirement.None,
                    MaterialRequirement.None,
                };
        }
        #endregion
    }
}
