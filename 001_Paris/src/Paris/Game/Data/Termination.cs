/*
 * Fills GunData for a semi-automatic sniper with one Pierce upgrade, three base requirements and
 * five filled per-slot requirements, all in the constructor.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Termination : GunData
    {
        public Termination()
            : base()
        {
            NameLocID = 1702;
            DescriptionLocID = 1807;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Sniper;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
              {
            new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
              };
            // 22 units: 10 steel, 6 brass and 6 copper.
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.Steel, 10),
            new MaterialRequirement(ItemType.Brass,6),
            new MaterialRequirement(ItemType.Copper,6)
            };
            // Five of the six slots hold a requirement and only the sixth is None. The per-slot
            // amounts come to 21 units (4 + 3 + 5 + 5 + 4).
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.RegularBolt, 4),
            new MaterialRequirement(ItemType.QualityBrass,3),
            new MaterialRequirement(ItemType.QualityLead, 5),
            new MaterialRequirement(ItemType.Fiberglass,5),
            new MaterialRequirement(ItemType.Rubber,4),
            MaterialRequirement.None
            };

            // Eight values in fixed positions.
            Stats = new float[8]
            {
            800f,0f,3f,16f,2.4f,7f,100f,11f
            };
        }
    }
}
