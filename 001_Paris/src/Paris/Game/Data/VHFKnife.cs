
/*
 * Describes a craftable weapon with its own attack sound that deals raw damage only, built from
 * constant KnifeInfo overrides.
 */
namespace Paris.Game.Data
{
    public class VHFKnife : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 8+4+2+1 = 15 units over four materials. MaterialsNeeded returns this
        /// single static array, so every instance sees the same recipe.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Adamantite, 8), new MaterialRequirement(ItemType.QualityAramid, 4), new MaterialRequirement(ItemType.QualitySpring, 2), new MaterialRequirement(ItemType.VoltaicNeuron, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackVHF;}
        }
        public override int NameLocID {
            get { return 2007;}
        }
        public override int DescriptionLocID {
            get { return 2008;}
        }
        public override float RawDamage {
            get { return 1180;}
        }
        public override int KnifeAnim {
            get { return 89;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
