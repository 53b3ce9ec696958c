
/*
 * Describes a craftable melee weapon with constant KnifeInfo overrides and a thin attack sound. It
 * sets no ElmType or ELMDamage, leaving both to KnifeInfo.
 */
namespace Paris.Game.Data
{
    public class Spoon : KnifeInfo
    {
        /// <summary>
        /// The recipe is a single entry of 6 Steel. MaterialsNeeded returns this array itself, so
        /// every instance shares it.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Steel, 6)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThin;}
        }
        public override int NameLocID {
            get { return 3981;}
        }
        public override int DescriptionLocID {
            get { return 3982;}
        }
        public override float RawDamage {
            get { return 280;}
        }
        public override int KnifeAnim {
            get { return 119;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
