/*
 * Gives one KnifeInfo subtype constant stats: name and description IDs, raw damage, an animation
 * index and a three-entry material list. Everything else is left to KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class FirstBlood : KnifeInfo
    {
        /// <summary>
        /// Shared static array returned directly by MaterialsNeeded. It totals 18 units (12 + 4 +
        /// 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualitySteel, 12),
                new MaterialRequirement(ItemType.Rubber, 4),
                new MaterialRequirement(ItemType.QualityPin, 2)
            };

        public override int NameLocID
        {
            get
            {
                return 1879;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1880;
            }
        }

        /// <summary>
        /// Only raw damage is set. No ELMDamage or ElmType is overridden here.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 990;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 29;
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
