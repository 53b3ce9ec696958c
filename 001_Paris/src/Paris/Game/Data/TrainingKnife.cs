
/*
 * Describes a craftable weapon with Electrical elemental damage and a thin attack sound, defined
 * by constant KnifeInfo overrides.
 */
namespace Paris.Game.Data
{
    public class TrainingKnife : KnifeInfo
    {
        /// <summary>
        /// The recipe has three inputs totalling 6+2+2 = 10 units. This static array is returned
        /// directly, so every instance shares it.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Steel, 6), new MaterialRequirement(ItemType.Polymer, 2), new MaterialRequirement(ItemType.Lithium, 2)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThin;}
        }
        public override int NameLocID {
            get { return 1995;}
        }
        public override int DescriptionLocID {
            get { return 1996;}
        }
        public override float RawDamage {
            get { return 55;}
        }
        /// <summary>
        /// The elemental value of 225 is just over four times the raw 55, so nearly all of the
        /// listed damage is elemental.
        /// </summary>
        public override float ELMDamage {
            get { return 225;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Electrical;}
        }
        public override int KnifeAnim {
            get { return 83;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
