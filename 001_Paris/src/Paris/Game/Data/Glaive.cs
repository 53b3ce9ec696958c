/*
 * Fixes one KnifeInfo subtype's values by constant getters: the thick attack sound, name and
 * description IDs, raw damage, an animation index and four materials. Elemental values and rank
 * come from KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class Glaive : KnifeInfo
    {
        /// <summary>
        /// One shared array per type, returned by reference. It totals 20 units (8 + 6 + 4 + 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Steel, 8),
                new MaterialRequirement(ItemType.Wood, 6),
                new MaterialRequirement(ItemType.Leather, 4),
                new MaterialRequirement(ItemType.RustyBolt, 2)
            };

        /// <summary>
        /// The thick attack SndID, which many of these knife types return, such as GolfClub and
        /// LargeMachete.
        /// </summary>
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
                return 1889;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1890;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 480;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 34;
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
