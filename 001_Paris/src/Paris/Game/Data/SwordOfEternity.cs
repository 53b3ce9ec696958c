
/*
 * Describes a craftable melee weapon with a thick attack sound and no elemental override. It is
 * defined entirely by constant KnifeInfo overrides and keeps no per-instance state.
 */
namespace Paris.Game.Data
{
    public class SwordOfEternity : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 8+2+2+1 = 13 units. MaterialsNeeded returns this array itself, so all
        /// instances share one array.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualitySteel, 8), new MaterialRequirement(ItemType.QualityTitanium, 2), new MaterialRequirement(ItemType.ImperialAlloy, 2), new MaterialRequirement(ItemType.TitaniumBone, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThick;}
        }
        public override int NameLocID {
            get { return 3991;}
        }
        public override int DescriptionLocID {
            get { return 3992;}
        }
        public override float RawDamage {
            get { return 1250;}
        }
        public override int KnifeAnim {
            get { return 120;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
