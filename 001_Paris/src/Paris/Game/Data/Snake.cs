
/*
 * Describes a craftable melee weapon whose KnifeInfo overrides are all constants. It pairs Caustic
 * elemental damage with a recipe held in a static array.
 */
namespace Paris.Game.Data
{
    public class Snake : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 5+2+2+1 = 10 units over four entries. Every instance sees this same
        /// array through MaterialsNeeded.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityWood, 5), new MaterialRequirement(ItemType.BladeCatalyst, 2), new MaterialRequirement(ItemType.RegularBolt, 2), new MaterialRequirement(ItemType.BladeShard, 1)};

        public override int NameLocID {
            get { return 1975;}
        }
        public override int DescriptionLocID {
            get { return 1976;}
        }
        public override float RawDamage {
            get { return 250;}
        }
        /// <summary>
        /// At 465, the elemental value exceeds the raw 250, so most of this weapon's listed damage
        /// is elemental.
        /// </summary>
        public override float ELMDamage {
            get { return 465;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Caustic;}
        }
        public override int KnifeAnim {
            get { return 74;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
