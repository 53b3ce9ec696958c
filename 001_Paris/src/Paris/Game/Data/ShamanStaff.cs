
/*
 * Describes one melee weapon entirely through constant KnifeInfo overrides, with a thick attack
 * sound and Electrical elemental damage.
 */
namespace Paris.Game.Data
{
    public class ShamanStaff : KnifeInfo
    {
        /// <summary>
        /// The recipe has three entries totalling 10+4+1 = 15 units. MaterialsNeeded returns this
        /// static array as it is, so every instance shares it and a change to an element would
        /// affect all of them.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityWood, 10), new MaterialRequirement(ItemType.QualityFabric, 4), new MaterialRequirement(ItemType.WickedIdol, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThick;}
        }
        public override int NameLocID {
            get { return 2027;}
        }
        public override int DescriptionLocID {
            get { return 2028;}
        }
        public override float RawDamage {
            get { return 630;}
        }
        public override float ELMDamage {
            get { return 420;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Electrical;}
        }
        public override int KnifeAnim {
            get { return 103;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
