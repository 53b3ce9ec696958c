/*
 * Fills GunData for an automatic assault rifle. Element and ammunition upgrades are not assigned,
 * so they keep the base constructor's values.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class Reyder47 : GunData
    {
        public Reyder47()
            : base()
        {
            NameLocID = 1682;
            DescriptionLocID = 1787;
            TriggerType = ShotType.Automatic;
            GunType=GunType.AssaultRifle;
            // Four requirements, 28 units in all: 12 steel, 8 wood, 4 rubber and 4 regular pins.
            MaterialsNeeded = new MaterialRequirement[4]
            {
            new MaterialRequirement(ItemType.Steel, 12),
            new MaterialRequirement(ItemType.Wood,8),
            new MaterialRequirement(ItemType.Rubber, 4),
            new MaterialRequirement(ItemType.RegularPin, 4)
            };

            Stats = new float[8]
            {
            275f,0f,2f,10f,2.3f,30f,80f,3.5f
            };

        }
    }
}
