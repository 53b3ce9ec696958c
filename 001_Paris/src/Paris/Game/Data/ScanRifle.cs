/*
 * Fills GunData for an electrical burst-fire assault rifle, with a base material list and a
 * six-slot list assigned after base() runs.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class ScanRifle : GunData
    {
        public ScanRifle()
            : base()
        {
            NameLocID = 1684;
            DescriptionLocID = 1789;
            TriggerType = ShotType.Burst;
            GunType = GunType.AssaultRifle;
            ELMType = ElementalType.Electrical;
            // 28 units across three types: 12 aluminum, 8 glass and 8 lithium.
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.Aluminum,12),
            new MaterialRequirement(ItemType.Glass, 8),
            new MaterialRequirement(ItemType.Lithium, 8)
            };
            // Chromium 2 appears as three separate entries in the second, third and fifth slots,
            // six chromium across them. The fourth and sixth slots are None.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.BlitzhoundPaw, 1),
            new MaterialRequirement(ItemType.Chromium, 2),
            new MaterialRequirement(ItemType.Chromium, 2),
            MaterialRequirement.None,
            new MaterialRequirement(ItemType.Chromium, 2),
            MaterialRequirement.None
            };

            Stats = new float[8]
            {
            185f,30f,2f,12f,1.85f,15f,85f,4.2f
            };

            
        }
    }
}
