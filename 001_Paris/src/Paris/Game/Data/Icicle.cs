/*
 * Fixes one KnifeInfo subtype's stats by constant overrides: name and description IDs, raw damage
 * with Cryogenic ELMDamage, an animation index and four materials. Sound and rank come from
 * KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class Icicle : KnifeInfo
    {
        /// <summary>
        /// Static and shared. MaterialsNeeded returns this exact array. The entries add up to 20
        /// units (8 + 6 + 4 + 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Ceramic, 8),
                new MaterialRequirement(ItemType.Nitrogen, 6),
                new MaterialRequirement(ItemType.Rubber, 4),
                new MaterialRequirement(ItemType.RegularBolt, 2)
            };

        public override int NameLocID
        {
            get
            {
                return 1901;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1902;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 400;
            }
        }

        public override float ELMDamage
        {
            get
            {
                return 370;
            }
        }

        /// <summary>
        /// Types the 370 ELMDamage. RawDamage stays at 400 whatever type is returned here.
        /// </summary>
        public override ElementalType ElmType
        {
            get
            {
                return ElementalType.Cryogenic;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 40;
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
