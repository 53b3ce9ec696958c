
/*
 * Describes a craftable melee weapon with Caustic elemental damage and a thick attack sound, built
 * entirely from constant KnifeInfo overrides.
 */
namespace Paris.Game.Data
{
    public class ThornMace : KnifeInfo
    {
        /// <summary>
        /// The recipe lists the largest quantity first and totals 8+4+4+4 = 20 units.
        /// MaterialsNeeded hands out this one static array to every caller.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Polymer, 8), new MaterialRequirement(ItemType.Steel, 4), new MaterialRequirement(ItemType.SulfuricAcid, 4), new MaterialRequirement(ItemType.RustyPin, 4)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThick;}
        }
        public override int NameLocID {
            get { return 1991;}
        }
        public override int DescriptionLocID {
            get { return 1992;}
        }
        public override float RawDamage {
            get { return 155;}
        }
        /// <summary>
        /// The elemental value of 290 is nearly double the raw 155, so the Caustic part carries
        /// most of the listed damage.
        /// </summary>
        public override float ELMDamage {
            get { return 290;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Caustic;}
        }
        public override int KnifeAnim {
            get { return 82;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
