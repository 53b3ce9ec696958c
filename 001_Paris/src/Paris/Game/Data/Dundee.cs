/*
 * Returns constant stats for one KnifeInfo subtype: name and description IDs, raw damage, an
 * animation index and four materials. Sound, rank and elemental values come from KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class Dundee : KnifeInfo
    {
        /// <summary>
        /// Static, so one array is shared by every instance and returned as-is by MaterialsNeeded.
        /// It totals 20 units (10 + 6 + 2 + 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualitySteel, 10),
                new MaterialRequirement(ItemType.QualityLeather, 6),
                new MaterialRequirement(ItemType.QualityBrass, 2),
                new MaterialRequirement(ItemType.QualityBolt, 2)
            };

        public override int NameLocID
        {
            get
            {
                return 1871;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1872;
            }
        }

        /// <summary>
        /// Same raw value as Epee.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 1090;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 25;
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
