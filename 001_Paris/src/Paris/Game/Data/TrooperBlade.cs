
/*
 * Describes a craftable weapon that deals raw damage only, through constant KnifeInfo overrides.
 * Its sound and elemental settings are inherited from KnifeInfo.
 */
namespace Paris.Game.Data
{
    public class TrooperBlade : KnifeInfo
    {
        /// <summary>
        /// The recipe has four materials totalling 4+4+2+2 = 12 units, in one array that every
        /// instance shares through MaterialsNeeded.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityPolymer, 4), new MaterialRequirement(ItemType.TitanPlate, 4), new MaterialRequirement(ItemType.TitanCrankshaft, 2), new MaterialRequirement(ItemType.QualityBolt, 2)};

        public override int NameLocID {
            get { return 2001;}
        }
        public override int DescriptionLocID {
            get { return 2002;}
        }
        public override float RawDamage {
            get { return 1210;}
        }
        public override int KnifeAnim {
            get { return 86;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
