/*
 * Describes a caustic automatic submachine gun with one Homing ammunition upgrade, filling
 * inherited GunData fields once the base constructor has run.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Sidewinder : GunData
    {
        public Sidewinder()
            : base()
        {
            NameLocID = 2589;
            DescriptionLocID = 2590;
            ELMType = ElementalType.Caustic;
            TriggerType = ShotType.Automatic;
            GunType = GunType.SubMachineGun;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
            };
            // 21 units across three types: 12 quality steel, 6 quality leather and 3 quality
            // bolts.
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.QualitySteel, 12),
            new MaterialRequirement(ItemType.QualityLeather, 6),
            new MaterialRequirement(ItemType.QualityBolt, 3)
            };
            // Slots one, two and four hold requirements. The three None entries hold the other
            // places, so QualityGlass stays in the fourth of six positions.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.FetidPulp, 2),
            new MaterialRequirement(ItemType.AcidTank, 1),
            MaterialRequirement.None,
            new MaterialRequirement(ItemType.QualityGlass,2),
            MaterialRequirement.None,
            MaterialRequirement.None
            };

            // Stats must hold exactly eight values; the declared size is checked at compile time.
            Stats = new float[8]
            {
            275f,125f,1f,16f,2.4f,30f,85f,2.7f
            };
        }
    }
}
