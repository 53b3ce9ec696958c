
/*
 * Constant KnifeInfo overrides describe a craftable weapon that deals raw damage only. The sound,
 * elemental type and elemental value are left to KnifeInfo.
 */
namespace Paris.Game.Data
{
    public class SurvivalKnife : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 6+2+2+2 = 12 units over four materials. It is held once and shared by
        /// every instance.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityAluminum, 6), new MaterialRequirement(ItemType.Aramid, 2), new MaterialRequirement(ItemType.TitanPlate, 2), new MaterialRequirement(ItemType.RegularPin, 2)};

        public override int NameLocID {
            get { return 1985;}
        }
        public override int DescriptionLocID {
            get { return 1986;}
        }
        public override float RawDamage {
            get { return 730;}
        }
        public override int KnifeAnim {
            get { return 79;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
