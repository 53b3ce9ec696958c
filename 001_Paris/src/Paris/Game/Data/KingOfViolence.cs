/*
 * Defines one KnifeInfo subtype by constant getters: the thick attack sound, name and description
 * IDs, raw damage with Electrical ELMDamage, an animation index and three materials. RequiredRank
 * is left to KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class KingOfViolence : KnifeInfo
    {
        /// <summary>
        /// Three entries totalling 18 units (8 + 8 + 2). The list asks for two WickedIdol, where
        /// GoldenSkull asks for one.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualityBrass, 8),
                new MaterialRequirement(ItemType.Steel, 8),
                new MaterialRequirement(ItemType.WickedIdol, 2)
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
                return 1905;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1906;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 550;
            }
        }

        /// <summary>
        /// Sits close to the 550 raw value. The two are returned separately and neither is derived
        /// from the other.
        /// </summary>
        public override float ELMDamage
        {
            get
            {
                return 520;
            }
        }

        /// <summary>
        /// Types the ELMDamage above. It is the same Electrical type that GoldenSpear returns.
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
                return 42;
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
