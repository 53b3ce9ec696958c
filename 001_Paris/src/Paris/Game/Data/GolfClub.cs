/*
 * Gives one KnifeInfo subtype fixed values: the thick attack sound, name and description IDs, raw
 * damage, an animation index and a two-entry material list. Elemental values and rank come from
 * KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class GolfClub : KnifeInfo
    {
        /// <summary>
        /// Only two entries, totalling 16 units (12 + 4). Built once and shared by every instance.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Steel, 12),
                new MaterialRequirement(ItemType.Rubber, 4)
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
                return 3975;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 3976;
            }
        }

        /// <summary>
        /// Raw damage only. No ELMDamage or ElmType is overridden.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 560;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 113;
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
