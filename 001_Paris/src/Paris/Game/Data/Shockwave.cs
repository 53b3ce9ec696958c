/*
 * Gives an electrical semi-automatic shotgun its data: trigger, type, element, one LeadShot
 * upgrade, base and per-slot materials, and eight stat values.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Shockwave : GunData
    {
        public Shockwave()
            : base()
        {
            NameLocID = 1687;
            DescriptionLocID = 1792;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Shotgun;
            ELMType = ElementalType.Electrical;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
            };
            // 26 units over three types (12 + 8 + 6).
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.Fiberglass, 12),
            new MaterialRequirement(ItemType.StainlessSteel, 8),
            new MaterialRequirement(ItemType.Lithium, 6)
            };
            // Three of the six slots hold requirements (the first, second and fifth) and three are
            // None. The None entries keep Rubber in the fifth position.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.Glass, 4),
            new MaterialRequirement(ItemType.TitanCrankshaft, 1),
            MaterialRequirement.None,
            MaterialRequirement.None,
            new MaterialRequirement(ItemType.Rubber, 2),
            MaterialRequirement.None
            };

            // Eight values, matching the declared size.
            Stats = new float[8]
            {
            610f,200f,1f,16f,2.6f,8f,70f,3.6f
            };

        }
    }
}
