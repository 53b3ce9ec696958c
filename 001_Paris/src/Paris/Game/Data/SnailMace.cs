
/*
 * Constant KnifeInfo overrides describe one craftable melee weapon with Electrical elemental
 * damage. Nothing is computed, and no field changes after type initialization.
 */
namespace Paris.Game.Data
{
    public class SnailMace : KnifeInfo
    {
        /// <summary>
        /// The recipe has four inputs totalling 6+4+3+1 = 14 units. Every instance shares it,
        /// because MaterialsNeeded returns this one array.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Brass, 6), new MaterialRequirement(ItemType.Aluminum, 4), new MaterialRequirement(ItemType.Polymer, 3), new MaterialRequirement(ItemType.Lithium, 1)};

        public override int NameLocID {
            get { return 1973;}
        }
        public override int DescriptionLocID {
            get { return 1974;}
        }
        public override float RawDamage {
            get { return 270;}
        }
        /// <summary>
        /// The elemental value of 135 is exactly half the raw 270.
        /// </summary>
        public override float ELMDamage {
            get { return 135;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Electrical;}
        }
        public override int KnifeAnim {
            get { return 73;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
