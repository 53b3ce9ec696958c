/*
 * Sets a cryogenic burst-fire assault rifle's data. It is the one gun in these files that also
 * sets the inherited mRank field, to Ranks.Recruit.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Game;

namespace Paris.Game.Data
{
    public class SteelAssault : GunData
    {
        public SteelAssault()
            : base()
        {
            NameLocID = 1697;
            DescriptionLocID = 1802;
            TriggerType = ShotType.Burst;
            GunType = GunType.AssaultRifle;
            ELMType = ElementalType.Cryogenic;
            mRank = Ranks.Recruit;
            // 18 units across three types: 12 steel, 3 blade shards and 3 rusty pins.
            MaterialsNeeded = new MaterialRequirement[3]
            {
            new MaterialRequirement(ItemType.Steel, 12),
            new MaterialRequirement(ItemType.BladeShard, 3),
            new MaterialRequirement(ItemType.RustyPin, 3)
            };
            // The first three slots hold requirements and the last three are None, giving the six
            // entries the declared size requires.
            MaterialNeededByPart = new MaterialRequirement[6]
            {
            new MaterialRequirement(ItemType.RoboticClaw, 1),
            new MaterialRequirement(ItemType.Polymer, 2),
            new MaterialRequirement(ItemType.Nitrogen, 2),
            MaterialRequirement.None,
            MaterialRequirement.None,
            MaterialRequirement.None
            };
            // Eight stat values in fixed order.
            Stats = new float[8]
            {
            170f,55f,2f,8f,1.9f,12f,80f,4.1f
            };

        }
    }
}
