
/*
 * Describes a craftable weapon with a thin attack sound and no elemental override, built from
 * constant KnifeInfo overrides.
 */
namespace Paris.Game.Data
{
    public class WoodenSword : KnifeInfo
    {
        /// <summary>
        /// The recipe is a single entry of 10 Wood. MaterialsNeeded returns this static array
        /// itself, so every instance shares it.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Wood, 10)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThin;}
        }
        public override int NameLocID {
            get { return 2025;}
        }
        public override int DescriptionLocID {
            get { return 2026;}
        }
        public override float RawDamage {
            get { return 285;}
        }
        public override int KnifeAnim {
            get { return 98;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
