/*
 * Describes an electrical semi-automatic handgun by assigning the inherited GunData fields in its
 * constructor.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Raygun : GunData
    {
        public Raygun()
            : base()
        {
            NameLocID = 4018;
            DescriptionLocID = 4019;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.HandGun;
            
            ELMType = ElementalType.Electrical;
            // AmmoUpgrades is not assigned, so this gun keeps whatever the base constructor puts
            // there. Its material cost is 10 units across three types (7 + 2 + 1).
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.Polymer, 7),
            new MaterialRequirement(ItemType.Lithium, 2),
            new MaterialRequirement(ItemType.Glass,1)
            };

            Stats = new float[8]
            {
            50f,120f,1f,16f,1.6f,7f,80f,1f
            };
        }
    }
}
