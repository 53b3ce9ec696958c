
/*
 * Describes a craftable melee weapon with Caustic elemental damage through constant KnifeInfo
 * overrides. The attack sound is left to KnifeInfo.
 */
namespace Paris.Game.Data
{
    public class VenomBlade : KnifeInfo
    {
        /// <summary>
        /// The recipe has four inputs totalling 4+3+2+1 = 14 units, stored in one array that all
        /// instances share via MaterialsNeeded.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.BladeShard, 4), new MaterialRequirement(ItemType.Titanium, 3), new MaterialRequirement(ItemType.BladeCatalyst, 2), new MaterialRequirement(ItemType.BurningBlood, 1)};

        public override int NameLocID {
            get { return 2005;}
        }
        public override int DescriptionLocID {
            get { return 2006;}
        }
        public override float RawDamage {
            get { return 520;}
        }
        /// <summary>
        /// The elemental value of 370 is about 71% of the raw 520.
        /// </summary>
        public override float ELMDamage {
            get { return 370;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Caustic;}
        }
        public override int KnifeAnim {
            get { return 88;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
