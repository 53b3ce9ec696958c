/*
 * Returns constant stats for one KnifeInfo subtype: name and description IDs, raw damage, an
 * animation index and four materials. Sound, rank and elemental values stay with KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class Kukri : KnifeInfo
    {
        /// <summary>
        /// Shared by every instance through MaterialsNeeded. The entries total 12 units (4 + 4 + 2
        /// + 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Tusk, 4),
                new MaterialRequirement(ItemType.LeafSpring, 4),
                new MaterialRequirement(ItemType.QualityBrass, 2),
                new MaterialRequirement(ItemType.RegularPin, 2)
            };

        public override int NameLocID
        {
            get
            {
                return 1907;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1908;
            }
        }

        /// <summary>
        /// Raw damage only; no elemental override.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 740;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 43;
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
