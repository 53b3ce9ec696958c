/*
 * Sets up an electrical semi-automatic magnum by writing its trigger mode, type, element, one
 * Large ammunition upgrade, materials and stats over the values the base constructor leaves.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Revolter : GunData
    {
        public Revolter()
            : base()
        {
            NameLocID = 1681;
            DescriptionLocID = 1786;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Magnum;
            ELMType = ElementalType.Electrical;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
            };
            // Four requirements totalling 21 units. QualityBrass and Brass are distinct item types
            // listed separately, and FuelCell is needed just once.
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.QualityAluminum, 8),
            new MaterialRequirement(ItemType.QualityBrass, 6),
            new MaterialRequirement(ItemType.Brass, 6),
            new MaterialRequirement(ItemType.FuelCell,1)
            };
            Stats = new float[8]
            {
            725f,150f,1f,16f,1.7f,6f,85f,2.1f
            };
        }
    }
}
