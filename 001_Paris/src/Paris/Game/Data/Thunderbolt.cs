/*
 * Sets an electrical semi-automatic magnum's data with one Large ammunition upgrade and four
 * material requirements, written after base().
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Thunderbolt : GunData
    {
        public Thunderbolt()
            : base()
        {
            NameLocID = 1703;
            DescriptionLocID = 1808;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Magnum;
            
            ELMType = ElementalType.Electrical;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
            };
            // 21 units: 8 titanium, 6 quality copper, 6 glass and a single WickedIdol.
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Titanium, 8),
            new MaterialRequirement(ItemType.QualityCopper, 6),
            new MaterialRequirement(ItemType.Glass, 6),
            new MaterialRequirement(ItemType.WickedIdol,1)
            };
            // Eight values; the declared size makes the compiler reject any other count.
            Stats = new float[8]
            {
            590f,200f,1f,16f,1.5f,8f,90f,1.8f
            };

        }
    }
}
