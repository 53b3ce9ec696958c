/*
 * Fills GunData for an automatic submachine gun. No element or ammunition upgrade is assigned, so
 * those stay at the base constructor's values.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class TommyGun : GunData
    {
        public TommyGun()
            : base()
        {
            NameLocID = 1704;
            DescriptionLocID = 1809;
            TriggerType = ShotType.Automatic;
            GunType = GunType.SubMachineGun;
            // Four requirements totalling 36 units: 12 steel, 12 wood, 8 chromium and 4 leather.
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Steel, 12),
            new MaterialRequirement(ItemType.Wood, 12),
            new MaterialRequirement(ItemType.Chromium, 8),
            new MaterialRequirement(ItemType.Leather, 4)
            };
            // Eight positional values, matching the declared size.
            Stats = new float[8]
            {
            70f,0f,1f,18f,2.5f,50f,70f,4.8f
            };
        }
    }

}
