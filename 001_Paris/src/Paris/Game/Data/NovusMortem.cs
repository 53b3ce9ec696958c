/*
 * Defines the Novus Mortem caustic automatic machine gun through its constructor. It sets IDs, one
 * Large upgrade at 100, stats (damage 250, range 145, drain 6, clip size 49), two base materials
 * and a six-slot per-part list.
 */
namespace Paris.Game.Data
{
    public class NovusMortem : GunData
    {
        #region Constructor
        public NovusMortem()
        {
            NameLocID = 3959;
            DescriptionLocID = 3960;
            TriggerType = ShotType.Automatic;

            this.GunType = GunType.MachineGun;

            ELMType = ElementalType.Caustic;

            // Length-one upgrade array: Large with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade( AmmunitionType.Large, 100 )
            };

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 250, 145, 2, 6, 4.4f, 49, 70, 8.5f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Polymer, 12),
                    new MaterialRequirement(ItemType.StainlessSteel, 8),
                };
            // GunCatalyst, Chromium and Fiberglass fill slots one to three. Slot four is
            // MaterialRequirement.None, Aramid 2 fills slot five and slot six is None, so the list
            // stays positional.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.GunCatalyst, 1 ),
                    new MaterialRequirement( ItemType.Chromium, 4 ),
                    new MaterialRequirement( ItemType.Fiberglass, 4 ),
                    MaterialRequirement.None,
                    new MaterialRequirement( ItemType.Aramid, 2 ),
                    MaterialRequirement.None
                }; 
        }
        #endregion
    }
}
