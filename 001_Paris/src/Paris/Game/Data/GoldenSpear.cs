/*
 * Supplies constant stats for one KnifeInfo subtype: the thick attack sound, name and description
 * IDs, raw damage with Electrical ELMDamage, an animation index and four materials. RequiredRank
 * comes from KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class GoldenSpear : KnifeInfo
    {
        /// <summary>
        /// Shared static array handed out unchanged by MaterialsNeeded. It totals 14 units (8 + 4 +
        /// 1 + 1), the same count as GoldenSkull but with different items.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualityBrass, 8),
                new MaterialRequirement(ItemType.QualityFabric, 4),
                new MaterialRequirement(ItemType.DepletedUranium, 1),
                new MaterialRequirement(ItemType.BurningBlood, 1)
            };

        public override SndID Sound
        {
            get
            {
                return SndID.KnifeAttackThick;
            }
        }

        public override int NameLocID
        {
            get
            {
                return 1893;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1894;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 550;
            }
        }

        public override float ELMDamage
        {
            get
            {
                return 460;
            }
        }

        /// <summary>
        /// Types the 460 ELMDamage. GoldenSkull, despite sharing BurningBlood in its materials,
        /// returns Incendiary instead.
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
                return 36;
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
