/*
 * Defines the Power Gauntlet electrical automatic machine gun through its constructor. It sets
 * IDs, Fragment and Pierce upgrades at 100 each, stats (damage 400, range 80, clip size 60, reload
 * 65), three base materials and a six-slot per-part list.
 */
namespace Paris.Game.Data
{
    public class PowerGauntlet : GunData
    {
        #region Constructor
        public PowerGauntlet()
        {
            NameLocID = 2611;
            DescriptionLocID = 2612;

            TriggerType = ShotType.Automatic;
            this.GunType = GunType.MachineGun;

            ELMType = ElementalType.Electrical;

            // Two upgrade entries, Fragment then Pierce, each with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade(AmmunitionType.Fragment, 100), 
                new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100) 
            };

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 400, 80, 2, 10, 4.3f, 60, 65, 7.9f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.QualitySteel, 20),
                    new MaterialRequirement(ItemType.Fiberglass, 8),
                    new MaterialRequirement(ItemType.Silicon, 8),
                };
            // ElectronTank and Titanium fill slots one and two, slot three is
            // MaterialRequirement.None, KinglyStone and QualityLeather fill slots four and five,
            // and slot six is None.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.ElectronTank, 1 ),
                    new MaterialRequirement( ItemType.Titanium, 2 ),
                    MaterialRequirement.None,
                    new MaterialRequirement( ItemType.KinglyStone, 1 ),
                    new MaterialRequirement( ItemType.QualityLeather, 2 ),
                    MaterialRequirement.None
                };       
        }
        #endregion
    }
}
