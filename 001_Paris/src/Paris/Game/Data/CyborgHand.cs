/*
 * Gives one KnifeInfo subtype constant values for its name and description IDs, raw and Electrical
 * ELMDamage, animation index and materials. Sound and RequiredRank are not overridden, so
 * KnifeInfo decides them.
 */
using Paris;

namespace Paris.Game.Data
{
    public class CyborgHand : KnifeInfo
    {
        /// <summary>
        /// Static so the list is built once per type. The four entries total 16 units (10 + 4 + 1 +
        /// 1), with two different components as single items.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Aluminum, 10),
                new MaterialRequirement(ItemType.Copper, 4),
                new MaterialRequirement(ItemType.BladeCapacitor, 1),
                new MaterialRequirement(ItemType.RoboticClaw, 1)
            };

        public override int NameLocID
        {
            get
            {
                return 1865;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1866;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 300;
            }
        }

        public override float ELMDamage
        {
            get
            {
                return 240;
            }
        }

        /// <summary>
        /// Types the 240 ELMDamage above. Cross, ElectricKnife, GoldenSpear, Guitar and
        /// KingOfViolence return the same type.
        /// </summary>
        public override ElementalType ElmType
        {
            get
            {
                return ElementalType.Electrical;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 22;
            }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get
            {
                return m_mats;
            }
        }
    }
}
