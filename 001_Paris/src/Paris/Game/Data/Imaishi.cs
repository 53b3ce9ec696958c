/*
 * Supplies constant stats for one KnifeInfo subtype: the thick attack sound, name and description
 * IDs, raw damage, an animation index and a three-entry material list. Elemental values and rank
 * come from KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class Imaishi : KnifeInfo
    {
        /// <summary>
        /// Three entries totalling 12 units (10 + 1 + 1). The array is shared by all instances.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Titanium, 10),
                new MaterialRequirement(ItemType.RubyRod, 1),
                new MaterialRequirement(ItemType.RegularBolt, 1)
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
                return 3973;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 3974;
            }
        }

        /// <summary>
        /// Raw damage only. No ELMDamage or ElmType is overridden.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 950;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 114;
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
