
/*
 * Describes a craftable melee weapon through constant KnifeInfo overrides, with its own attack
 * sound and Electrical elemental damage.
 */
namespace Paris.Game.Data
{
    public class StellarStaff : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 8+2+1+1 = 12 units over four materials. Every caller of
        /// MaterialsNeeded receives this same array, so its elements act as recipe data common to
        /// all instances.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Adamantite, 8), new MaterialRequirement(ItemType.RubyEye, 2), new MaterialRequirement(ItemType.RubyRod, 1), new MaterialRequirement(ItemType.VoltaicNeuron, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackStellarStaff;}
        }
        public override int NameLocID {
            get { return 1979;}
        }
        public override int DescriptionLocID {
            get { return 1980;}
        }
        public override float RawDamage {
            get { return 650;}
        }
        /// <summary>
        /// At 825, the elemental value is higher than the raw 650.
        /// </summary>
        public override float ELMDamage {
            get { return 825;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Electrical;}
        }
        public override int KnifeAnim {
            get { return 76;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
