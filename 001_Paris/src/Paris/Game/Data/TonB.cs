
/*
 * Describes a craftable weapon with a thin attack sound and no elemental override. Its constant
 * KnifeInfo overrides hold no per-instance state.
 */
namespace Paris.Game.Data
{
    public class TonB : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 10+5+2+1 = 18 units over four materials. It is stored once and shared
        /// by all instances.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Adamantite, 10), new MaterialRequirement(ItemType.QualityWood, 5), new MaterialRequirement(ItemType.ImperialAlloy, 2), new MaterialRequirement(ItemType.TaintedBlood, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThin;}
        }
        public override int NameLocID {
            get { return 1993;}
        }
        public override int DescriptionLocID {
            get { return 1994;}
        }
        public override float RawDamage {
            get { return 1225;}
        }
        public override int KnifeAnim {
            get { return 99;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
