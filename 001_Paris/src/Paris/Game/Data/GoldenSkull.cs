/*
 * Describes one KnifeInfo subtype with constant overrides: the thick attack sound, name and
 * description IDs, raw damage plus Incendiary ELMDamage, an animation index and materials.
 * RequiredRank is left to KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class GoldenSkull : KnifeInfo
    {
        /// <summary>
        /// Static and readonly, so every instance shares it through MaterialsNeeded. The entries
        /// total 14 units (8 + 4 + 1 + 1). BurningBlood also appears in GoldenSpear's list.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualityBrass, 8),
                new MaterialRequirement(ItemType.Leather, 4),
                new MaterialRequirement(ItemType.WickedIdol, 1),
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
                return 1891;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1892;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 590;
            }
        }

        public override float ELMDamage
        {
            get
            {
                return 540;
            }
        }

        /// <summary>
        /// Types the 540 ELMDamage. The 590 raw value is separate and is not changed by it.
        /// </summary>
        public override ElementalType ElmType
        {
            get
            {
                return ElementalType.Incendiary;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 35;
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
