/*
 * Sets a caustic burst-fire assault rifle's data in its constructor, including a base material
 * list and a six-slot list.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class ToxicTempest : GunData
    {
        public ToxicTempest()
            : base()
        {
            NameLocID = 1705;
            DescriptionLocID = 1810;
            TriggerType = ShotType.Burst;
            GunType = GunType.AssaultRifle;
            ELMType = ElementalType.Caustic;
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.Steel,12),
            new MaterialRequirement(ItemType.Wood,12),
            new MaterialRequirement(ItemType.RustySpring,4)
            };
            // Four slots hold requirements (the first, second, third and fifth) and two are None,
            // which keeps Rubber at the fifth index.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.GunCatalyst,1),
            new MaterialRequirement(ItemType.Chromium,2),
            new MaterialRequirement(ItemType.Aluminum,2),
            MaterialRequirement.None,
            new MaterialRequirement(ItemType.Rubber, 2),
            MaterialRequirement.None
            };

            // The trailing comma after the last value is legal C# and adds no element, so the
            // array still holds eight.
            Stats = new float[8]
            {
            170f,65f,2f,12f,1.6f,20f,85f,4.2f,
            };



        }
    }
}
