/*
 * Returns fixed stats for one KnifeInfo subtype: name and description IDs, raw damage, an
 * animation index and four materials. Sound, rank and elemental values are left to KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class GuerillaKnife : KnifeInfo
    {
        /// <summary>
        /// Shared across instances and returned as-is. It totals 16 units (8 + 4 + 2 + 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualitySteel, 8),
                new MaterialRequirement(ItemType.Aramid, 4),
                new MaterialRequirement(ItemType.Titanium, 2),
                new MaterialRequirement(ItemType.QualityPin, 2)
            };

        public override int NameLocID
        {
            get
            {
                return 1897;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1898;
            }
        }

        /// <summary>
        /// Only raw damage; this type has no elemental override.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 960;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 38;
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
