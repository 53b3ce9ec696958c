/*
 * Sets the data for a caustic semi-automatic magnum by assigning inherited GunData fields once
 * base() has run.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Razorback : GunData
    {
        public Razorback()
            : base()
        {
            NameLocID = 1679;
            DescriptionLocID = 1784;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Magnum;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
            };
            ELMType = ElementalType.Caustic;
            // Four requirements totalling 20 units: 10 steel, 6 bone, 2 pelts and 2 rusty bolts.
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Steel, 10),
            new MaterialRequirement(ItemType.Bone, 6),
            new MaterialRequirement(ItemType.Pelt, 2),
            new MaterialRequirement(ItemType.RustyBolt, 2)
            };
            // Eight stat values in fixed positions; the declared size forces exactly eight
            // initializers.
            Stats = new float[8]
            {
            430f,100f,1f,16f,1.9f,6f,80f,2.5f
            };
        }
    }
}
