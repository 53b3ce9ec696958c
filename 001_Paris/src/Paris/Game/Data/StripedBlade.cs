
/*
 * Describes a craftable melee weapon with Caustic elemental damage through constant KnifeInfo
 * overrides. With no instance state, every instance returns identical values.
 */
namespace Paris.Game.Data
{
    public class StripedBlade : KnifeInfo
    {
        /// <summary>
        /// The recipe has four inputs in descending quantity, totalling 6+4+4+2 = 16 units. This
        /// single static array is shared through MaterialsNeeded, so changing an element changes it
        /// for every instance.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Brass, 6), new MaterialRequirement(ItemType.Copper, 4), new MaterialRequirement(ItemType.SulfuricAcid, 4), new MaterialRequirement(ItemType.RustyPin, 2)};

        public override int NameLocID {
            get { return 1983;}
        }
        public override int DescriptionLocID {
            get { return 1984;}
        }
        public override float RawDamage {
            get { return 245;}
        }
        public override float ELMDamage {
            get { return 110;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Caustic;}
        }
        public override int KnifeAnim {
            get { return 78;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
