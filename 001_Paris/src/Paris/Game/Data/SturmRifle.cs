/*
 * Sets an automatic assault rifle's data with two material requirements; no element, upgrade or
 * per-slot list is assigned.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class SturmRifle : GunData
    {
        public SturmRifle()
            : base()
        {
            NameLocID = 1700;
            DescriptionLocID = 1805;
            TriggerType = ShotType.Automatic;
            GunType = GunType.AssaultRifle;
            // 16 units, 12 steel and 4 wood, matching the declared size of 2.
            MaterialsNeeded = new MaterialRequirement[2]
            {
            new MaterialRequirement(ItemType.Steel, 12),
            new MaterialRequirement(ItemType.Wood,4)
            };

            Stats = new float[8]
            {
            80f,0f,2f,9f,2.35f,30f,75f,4.6f
            };

        }
    }

}
