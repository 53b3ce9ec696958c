/*
 * Gives one KnifeInfo subtype fixed values: name and description IDs, raw damage, an animation
 * index and three materials. Everything else comes from KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class JungleKnife : KnifeInfo
    {
        /// <summary>
        /// Static array returned by reference from MaterialsNeeded. It totals 16 units (8 + 6 + 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Titanium, 8),
                new MaterialRequirement(ItemType.Leather, 6),
                new MaterialRequirement(ItemType.QualityBrass, 2)
            };

        public override int NameLocID
        {
            get
            {
                return 1903;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1904;
            }
        }

        /// <summary>
        /// Raw damage only; no elemental override.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 855;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 41;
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
