/*
 * Sets fixed stats for one KnifeInfo subtype: the thin attack sound, name and description IDs, the
 * Captain rank, raw damage, an animation index and its materials. No elemental values are
 * overridden.
 */
using Paris;

namespace Paris.Game.Data
{
    public class FreemanDagger : KnifeInfo
    {
        /// <summary>
        /// Built once and shared. MaterialsNeeded returns this exact array. The four entries total
        /// 12 units (6 + 2 + 2 + 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Rubber, 6),
                new MaterialRequirement(ItemType.Chromium, 2),
                new MaterialRequirement(ItemType.BladeTooth, 2),
                new MaterialRequirement(ItemType.RegularPin, 2)
            };

        /// <summary>
        /// Same SndID as DeadlyDagger and Epee.
        /// </summary>
        public override SndID Sound
        {
            get
            {
                return SndID.KnifeAttackThin;
            }
        }

        public override int NameLocID
        {
            get
            {
                return 1885;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1886;
            }
        }

        /// <summary>
        /// Gives this type a rank requirement. Without this override, KnifeInfo's value would
        /// apply.
        /// </summary>
        public override Ranks RequiredRank
        {
            get
            {
                return Ranks.Captain;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 720;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 32;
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
