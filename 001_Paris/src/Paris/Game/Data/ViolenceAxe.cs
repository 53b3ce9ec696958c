
/*
 * Describes a craftable weapon with a thick attack sound and no elemental override, defined by
 * constant KnifeInfo overrides.
 */
namespace Paris.Game.Data
{
    public class ViolenceAxe : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 6+2+2+1 = 11 units over four materials. Every instance shares it,
        /// since MaterialsNeeded returns this array itself.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityWood, 6), new MaterialRequirement(ItemType.Titanium, 2), new MaterialRequirement(ItemType.DoomsdayPlate, 2), new MaterialRequirement(ItemType.BurningBlood, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThick;}
        }
        public override int NameLocID {
            get { return 2009;}
        }
        public override int DescriptionLocID {
            get { return 2010;}
        }
        public override float RawDamage {
            get { return 1080;}
        }
        public override int KnifeAnim {
            get { return 90;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
