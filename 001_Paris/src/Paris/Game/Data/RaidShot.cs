/*
 * Fills the GunData fields for a semi-automatic incendiary shotgun in its constructor, after the
 * base constructor has run.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class RaidShot : GunData
    {
        public RaidShot()
            : base()
        {
            NameLocID = 1678;
            DescriptionLocID = 1783;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Shotgun;
            ELMType = ElementalType.Incendiary;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
            };
            // Four requirements, 16 units in all (6 + 6 + 2 + 2). MaterialNeededByPart is not
            // assigned, so it keeps whatever the base constructor leaves.
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Phosphorus, 6),
            new MaterialRequirement(ItemType.Polymer, 6),
            new MaterialRequirement(ItemType.TrackPlate, 2),
            new MaterialRequirement(ItemType.LeafSpring, 2)
            };
            // The declared size of 8 makes the compiler reject an initializer with more or fewer
            // than eight values.
            Stats = new float[8]
            {
            600f,100f,1f,16f,2.8f,5f,65f,4.2f
            };
        }
    }
}
