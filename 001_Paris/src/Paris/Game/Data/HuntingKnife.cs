/*
 * Gives one KnifeInfo subtype constant values: name and description IDs, raw damage, an animation
 * index and four materials. The remaining members come from KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class HuntingKnife : KnifeInfo
    {
        /// <summary>
        /// Built once and shared by every instance. The four entries total 16 units (8 + 4 + 2 +
        /// 2).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Steel, 8),
                new MaterialRequirement(ItemType.Wood, 4),
                new MaterialRequirement(ItemType.Pelt, 2),
                new MaterialRequirement(ItemType.RustyPin, 2)
            };

        public override int NameLocID
        {
            get
            {
                return 1899;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1900;
            }
        }

        /// <summary>
        /// Raw damage only; no elemental override.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 395;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 39;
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
