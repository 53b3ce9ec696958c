/*
 * Defines the Missile Fury incendiary shotgun through its constructor. It sets IDs, a
 * semi-automatic trigger, LeadShot and Homing upgrades at 100 each, stats (damage 775, range 280,
 * clip size 12), three base materials and a six-slot per-part list with None in slots three and
 * six.
 */
namespace Paris.Game.Data
{
    public class MissileFury : GunData
    {
        #region Constructor
        public MissileFury()
        {
            NameLocID = 2597;
            DescriptionLocID = 2598;
            TriggerType = ShotType.SemiAutomatic;

            this.GunType = GunType.Shotgun;
            ELMType = ElementalType.Incendiary;

            // Two upgrade entries, LeadShot then Homing, each with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
                            { 
                                new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100),
                                new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
                            };

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 775, 280, 1, 16, 2.4f, 12, 90, 3.4f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.QualitySteel, 12),
                    new MaterialRequirement(ItemType.QualityLeather, 8),
                    new MaterialRequirement(ItemType.TurtleShell, 4),
                };
            // Positional list: NapalmTank and Galena fill slots one and two, slot three is
            // MaterialRequirement.None, QualityBolt and ImperialAlloy fill slots four and five,
            // and slot six is MaterialRequirement.None.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.NapalmTank, 2 ),
                    new MaterialRequirement( ItemType.Galena, 2 ),
                    MaterialRequirement.None,
                    new MaterialRequirement( ItemType.QualityBolt, 2 ),
                    new MaterialRequirement( ItemType.ImperialAlloy, 1 ),
                    MaterialRequirement.None
                };       
        }
        #endregion
    }
}
