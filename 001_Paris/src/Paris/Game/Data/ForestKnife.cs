/*
 * Supplies constant values for one KnifeInfo subtype: name and description IDs, raw damage, an
 * animation index and four materials. Other members come from KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class ForestKnife : KnifeInfo
    {
        /// <summary>
        /// Static, so every instance sees this one array through MaterialsNeeded. The entries total
        /// 20 units (10 + 4 + 4 + 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Steel, 10),
                new MaterialRequirement(ItemType.StainlessSteel, 4),
                new MaterialRequirement(ItemType.Rubber, 4),
                new MaterialRequirement(ItemType.RegularPin, 2)
            };

        public override int NameLocID
        {
            get
            {
                return 1883;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1884;
            }
        }

        /// <summary>
        /// Plain raw damage. ELMDamage and ElmType are not overridden.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 700;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 31;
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
