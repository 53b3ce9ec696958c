/*
 * Gives one KnifeInfo subtype constant values: name and description IDs, raw damage with
 * Incendiary ELMDamage, an animation index and four materials. Sound and rank stay with KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class GearKnife : KnifeInfo
    {
        /// <summary>
        /// Static and shared across instances. The entries add up to 18 units (9 + 4 + 4 + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Steel, 9),
                new MaterialRequirement(ItemType.Fiberglass, 4),
                new MaterialRequirement(ItemType.Aramid, 4),
                new MaterialRequirement(ItemType.BladeIgniter, 1)
            };

        public override int NameLocID
        {
            get
            {
                return 1887;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1888;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 360;
            }
        }

        public override float ELMDamage
        {
            get
            {
                return 300;
            }
        }

        /// <summary>
        /// Types the 300 ELMDamage above. GoldenSkull and GrenadeCutter return the same type.
        /// </summary>
        public override ElementalType ElmType
        {
            get
            {
                return ElementalType.Incendiary;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 33;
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
