/*
 * Holds fixed stats for one KnifeInfo subtype: name and description IDs, raw and Electrical
 * ELMDamage, an animation index and four materials. Sound is not overridden, so whatever KnifeInfo
 * returns applies here.
 */
using Paris;

namespace Paris.Game.Data
{
    public class Cross : KnifeInfo
    {
        /// <summary>
        /// One shared static array, handed out unchanged by MaterialsNeeded. It asks for 12 units
        /// over four item types (8 + 2 + 1 + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualityBrass, 8),
                new MaterialRequirement(ItemType.StainlessSteel, 2),
                new MaterialRequirement(ItemType.RubyEye, 1),
                new MaterialRequirement(ItemType.FuelCell, 1)
            };

        public override int NameLocID
        {
            get
            {
                return 1861;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1862;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 500;
            }
        }

        public override float ELMDamage
        {
            get
            {
                return 450;
            }
        }

        /// <summary>
        /// Goes with ELMDamage above. Together they give this type's elemental part, 450 of
        /// Electrical type.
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
                return 20;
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
