/*
 * Fills GunData for a caustic semi-automatic shotgun that lists two ammunition upgrades and both
 * base and per-slot materials.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Slimer : GunData
    {
        public Slimer()
            : base()
        {
            NameLocID = 1688;
            DescriptionLocID = 1793;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Shotgun;
            ELMType = ElementalType.Caustic;
            // LeadShot then Bounce, each with 100. Adding a third entry needs the declared size
            // raised to 3 as well.
            AmmoUpgrades = new AmmunitionTypeUpgrade[2]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100),
            new AmmunitionTypeUpgrade(AmmunitionType.Bounce, 100)
            };
            // 27 units in all: 12 titanium, 9 polymer and 6 quality pins.
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.Titanium, 12),
            new MaterialRequirement(ItemType.Polymer, 9),
            new MaterialRequirement(ItemType.QualityPin, 6)
            };
            // Slots one, two and five hold requirements. The other three are None placeholders
            // that keep QualityCopper at the fifth index.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.AcidTank, 2),
            new MaterialRequirement(ItemType.RifleCatalyst, 1),
            MaterialRequirement.None,
            MaterialRequirement.None,
            new MaterialRequirement(ItemType.QualityCopper,2),
            MaterialRequirement.None
            };
            Stats = new float[8]
            {
            800f,300f,1f,16f,2.4f,10f,80f,3.6f
            };
        }
    }
}
