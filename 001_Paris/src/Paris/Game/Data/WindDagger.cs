
/*
 * Describes a craftable melee weapon with a thin attack sound and Cryogenic elemental damage,
 * built entirely from constant KnifeInfo overrides.
 */
namespace Paris.Game.Data
{
    public class WindDagger : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 8+4+4+1 = 17 units over four materials. MaterialsNeeded returns this
        /// same static array to each caller, so a change to an element reaches every instance.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Ceramic, 8), new MaterialRequirement(ItemType.QualityCopper, 4), new MaterialRequirement(ItemType.Rubber, 4), new MaterialRequirement(ItemType.RubyEye, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThin;}
        }
        public override int NameLocID {
            get { return 2019;}
        }
        public override int DescriptionLocID {
            get { return 2020;}
        }
        public override float RawDamage {
            get { return 545;}
        }
        public override float ELMDamage {
            // The elemental value of 350 is about two thirds of the raw 545.
            get { return 350;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Cryogenic;}
        }
        public override int KnifeAnim {
            get { return 95;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
