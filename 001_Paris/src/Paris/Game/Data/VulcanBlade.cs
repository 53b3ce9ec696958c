
/*
 * Describes a craftable melee weapon with Incendiary elemental damage through constant KnifeInfo
 * overrides. The attack sound is left to KnifeInfo.
 */
namespace Paris.Game.Data
{
    public class VulcanBlade : KnifeInfo
    {
        /// <summary>
        /// The recipe has four inputs totalling 4+4+2+2 = 12 units. MaterialsNeeded returns this
        /// single static array, so every instance shares it.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Polymer, 4), new MaterialRequirement(ItemType.Phosphorus, 4), new MaterialRequirement(ItemType.BladeShard, 2), new MaterialRequirement(ItemType.RustyPin, 2)};

        public override int NameLocID {
            get { return 2015;}
        }
        public override int DescriptionLocID {
            get { return 2016;}
        }
        public override float RawDamage {
            get { return 260;}
        }
        /// <summary>
        /// The elemental value of 120 is a little under half the raw 260.
        /// </summary>
        public override float ELMDamage {
            get { return 120;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Incendiary;}
        }
        public override int KnifeAnim {
            get { return 93;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
