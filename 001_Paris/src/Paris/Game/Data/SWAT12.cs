/*
 * Defines a semi-automatic shotgun by assigning its GunData fields after base(), with one LeadShot
 * ammunition upgrade and no element set here.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class SWAT12 : GunData
    {
        public SWAT12()
            : base()
        {
            NameLocID = 1701;
            DescriptionLocID = 1806;
            TriggerType = ShotType.SemiAutomatic;
            GunType = GunType.Shotgun;
            AmmoUpgrades = new AmmunitionTypeUpgrade[1]
            {
            new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
            };
            // Four requirements totalling 27 units (9 + 9 + 6 + 3).
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.QualityAluminum, 9),
            new MaterialRequirement(ItemType.Steel, 9),
            new MaterialRequirement(ItemType.Polymer,6),
            new MaterialRequirement(ItemType.RegularPin,3)
            };
            // Exactly eight values, as the array's declared size requires.
            Stats = new float[8]
            {
            785f,0f,1f,16f,2.2f,9f,75f,4.4f
            };

        }
    }

}
