/*
 * Fills GunData for an electrical burst-fire assault rifle, with base materials and a six-slot
 * list set in its constructor.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class SpiralRifle : GunData
    {
        public SpiralRifle()
            : base()
        {
            NameLocID = 1693;
            DescriptionLocID = 1798;
            TriggerType = ShotType.Burst;
            GunType = GunType.AssaultRifle;
            ELMType = ElementalType.Electrical;
            // 32 units: 12 polymer, 12 brass and 8 lithium.
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.Polymer,12),
            new MaterialRequirement(ItemType.Brass,12),
            new MaterialRequirement(ItemType.Lithium, 8)
            };
            // RustyPin 2 sits in the second, third and fifth slots as three separate entries, six
            // pins across them. The fourth and sixth slots are None.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.RoboticClaw,1),
            new MaterialRequirement(ItemType.RustyPin, 2),
            new MaterialRequirement(ItemType.RustyPin, 2),
            MaterialRequirement.None,
            new MaterialRequirement(ItemType.RustyPin, 2),
            MaterialRequirement.None
            };

            Stats = new float[8]
            {
            155f,50f,2f,9f,1.8f,11f,80f,4.4f
            };
        }
    }
}
