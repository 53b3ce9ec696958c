/*
 * Sets fixed values for one KnifeInfo subtype: the thick attack sound, name and description IDs,
 * raw damage, an animation index and four materials. Elemental values and rank come from
 * KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class LargeMachete : KnifeInfo
    {
        /// <summary>
        /// Static and readonly, built once and returned by reference. The entries add up to 14
        /// units (6 + 4 + 2 + 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.LeafSpring, 6),
                new MaterialRequirement(ItemType.QualityWood, 4),
                new MaterialRequirement(ItemType.QualityBrass, 2),
                new MaterialRequirement(ItemType.QualityBolt, 2)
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
                return 1909;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1910;
            }
        }

        /// <summary>
        /// The highest RawDamage among these knife types. This type has no ELMDamage override.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 1100;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 44;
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
