/*
 * Sets up one automatic machine gun's data. The constructor chains to GunData's parameterless
 * constructor, then overwrites the inherited fields with this gun's trigger mode, gun type,
 * ammunition upgrade, material lists and stat values.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Python : GunData
    {
        public Python()
            : base()
        {
            NameLocID = 1677;
            DescriptionLocID = 1782;
            TriggerType = ShotType.Automatic;
            GunType = GunType.MachineGun;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
            };
            // Three requirements totalling 20 units: 8 stainless steel, 8 pelts and 4 regular
            // bolts.
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.StainlessSteel, 8),
            new MaterialRequirement(ItemType.Pelt, 8),
            new MaterialRequirement(ItemType.RegularBolt, 4)
            };
            // Six positional slots. The two None entries keep the later requirements at their own
            // indexes, and MediumMeat 2 is listed twice as two separate entries rather than as one
            // count of 4.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.QualityAluminum, 3),
            new MaterialRequirement(ItemType.MediumMeat, 2),
            MaterialRequirement.None,
            new MaterialRequirement(ItemType.Fiberglass, 5),
            new MaterialRequirement(ItemType.MediumMeat, 2),
            MaterialRequirement.None
            };
            Stats = new float[8]
            {
            300f,0f,2f,11f,6f,100f,60f,9.5f
            };
        }
    }
}
