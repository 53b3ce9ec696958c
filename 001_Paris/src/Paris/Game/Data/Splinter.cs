/*
 * Sets a semi-automatic handgun's data in the constructor, with two ammunition upgrades (Fragment
 * and Pierce) and no element assigned.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Splinter : GunData
    {
        public Splinter()
            : base()
        {
            NameLocID = 1695;
            DescriptionLocID = 1800;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.HandGun;

            // Both upgrades carry the same value of 100, and the declared size 2 matches the two
            // entries.
            AmmoUpgrades = new AmmunitionTypeUpgrade[2]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Fragment, 100),
            new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
            };
            // 18 units across four types (8 + 4 + 4 + 2).
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Titanium, 8),
            new MaterialRequirement(ItemType.DepletedUranium, 4),
            new MaterialRequirement(ItemType.QualityWood, 4),
            new MaterialRequirement(ItemType.RegularSpring, 2)
            };

            // The values are positional, so their order must be kept; the declared size forces
            // exactly eight.
            Stats = new float[8]
            {
            560f,0f,1f,16f,1f,10f,90f,0.9f
            };


            
        }
    }
}
