
/*
 * Describes a craftable weapon with a thick attack sound and no elemental override, using constant
 * KnifeInfo overrides only.
 */
namespace Paris.Game.Data
{
    public class ViolenceRazor : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 8+4+1+1 = 14 units across four materials. The array is created once
        /// and shared by all instances through MaterialsNeeded.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityBrass, 8), new MaterialRequirement(ItemType.BladeTooth, 4), new MaterialRequirement(ItemType.Titanium, 1), new MaterialRequirement(ItemType.BurningBlood, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThick;}
        }
        public override int NameLocID {
            get { return 2013;}
        }
        public override int DescriptionLocID {
            get { return 2014;}
        }
        public override float RawDamage {
            get { return 1150;}
        }
        public override int KnifeAnim {
            get { return 92;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
