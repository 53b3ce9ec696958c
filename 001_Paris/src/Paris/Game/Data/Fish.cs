/*
 * Defines one KnifeInfo subtype by constant getters for its name and description IDs, raw damage,
 * animation index and materials. Sound, rank and elemental values stay with KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class Fish : KnifeInfo
    {
        /// <summary>
        /// Three entries totalling 14 units (6 + 4 + 4), built once and shared by every instance.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Bone, 6),
                new MaterialRequirement(ItemType.SmallMeat, 4),
                new MaterialRequirement(ItemType.Polymer, 4)
            };

        public override int NameLocID
        {
            get
            {
                return 1881;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1882;
            }
        }

        /// <summary>
        /// Only raw damage is given. This type has no elemental override.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 390;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 30;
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
