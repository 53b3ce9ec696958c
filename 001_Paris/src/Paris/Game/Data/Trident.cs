
/*
 * Describes a craftable melee weapon with Cryogenic elemental damage, where every KnifeInfo
 * override returns a constant. The attack sound is left to KnifeInfo.
 */
namespace Paris.Game.Data
{
    public class Trident : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 12+1+1 = 14 units over three inputs, most of it the first material. It
        /// is a single static array shared by all instances.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.StainlessSteel, 12), new MaterialRequirement(ItemType.BladeIgniter, 1), new MaterialRequirement(ItemType.TitanPlate, 1)};

        public override int NameLocID {
            get { return 3969;}
        }
        public override int DescriptionLocID {
            get { return 3970;}
        }
        public override float RawDamage {
            get { return 575;}
        }
        public override float ELMDamage {
            get { return 350;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Cryogenic;}
        }
        public override int KnifeAnim {
            get { return 121;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
