/*
 * Defines the Mignola incendiary magnum through its constructor. It sets IDs, a semi-automatic
 * trigger, Large and LeadShot upgrades at 100 each, stats (damage 650, range 600, clip size 4),
 * three base materials and a six-slot per-part list where only the first two slots name a
 * material.
 */
namespace Paris.Game.Data
{
    public class Mignola : GunData
    {
        #region Constructor
        public Mignola()
        {
            NameLocID = 3963;
            DescriptionLocID = 3964;
            TriggerType = ShotType.SemiAutomatic;

            // Magnum type, unlike the handguns elsewhere in this set.
            this.GunType = GunType.Magnum;

            ELMType = ElementalType.Incendiary;

            // Two upgrade entries, Large then LeadShot, each with value 100.
            AmmoUpgrades = new AmmunitionTypeUpgrade[] 
            { 
                new AmmunitionTypeUpgrade( AmmunitionType.Large, 100 ), 
                new AmmunitionTypeUpgrade( AmmunitionType.LeadShot, 100 ),
            };

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 650, 600, 1, 16, 1.4f, 4, 80, 2f };

            MaterialsNeeded = new MaterialRequirement[]
                {
                    new MaterialRequirement(ItemType.Titanium, 8),
                    new MaterialRequirement(ItemType.QualityWood, 6),
                    new MaterialRequirement(ItemType.RegularSpring, 4),
                };
            // Afterburner 1 and Chromium 1 fill slots one and two. Slots three to six hold
            // MaterialRequirement.None so the list keeps its six positions.
            MaterialNeededByPart = new MaterialRequirement[]
                {
                    new MaterialRequirement( ItemType.Afterburner, 1 ),
                    new MaterialRequirement( ItemType.Chromium, 1 ),
                    MaterialRequirement.None,
                    MaterialRequirement.None,
                    MaterialRequirement.None,
                    MaterialRequirement.None
                };                   
        }
        #endregion
    }
}
