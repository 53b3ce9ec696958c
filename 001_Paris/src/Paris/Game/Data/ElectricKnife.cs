/*
 * Fixes the values of one KnifeInfo subtype through constant getters: name and description IDs,
 * raw damage with Electrical ELMDamage, an animation index and the material list. Sound and
 * RequiredRank come from KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class ElectricKnife : KnifeInfo
    {
        /// <summary>
        /// One shared array per type. MaterialsNeeded hands out this same reference, not a copy.
        /// The four entries total 20 units (8 + 8 + 2 + 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.StainlessSteel, 8),
                new MaterialRequirement(ItemType.Polymer, 8),
                new MaterialRequirement(ItemType.Lithium, 2),
                new MaterialRequirement(ItemType.RustySpring, 2)
            };

        public override int NameLocID
        {
            get
            {
                return 1873;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1874;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 375;
            }
        }

        public override float ELMDamage
        {
            get
            {
                return 215;
            }
        }

        /// <summary>
        /// Types the 215 ELMDamage. RawDamage stays at 375 whatever is returned here.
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
                return 26;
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
