
/*
 * Describes a craftable weapon with a thick attack sound that deals raw damage only, built from
 * constant KnifeInfo overrides with no instance state.
 */
namespace Paris.Game.Data
{
    public class ViolenceBlade : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 8+2+2+1 = 13 units over four materials. It is one static array that
        /// MaterialsNeeded returns to every caller.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.StainlessSteel, 8), new MaterialRequirement(ItemType.Titanium, 2), new MaterialRequirement(ItemType.DoomsdayPlate, 2), new MaterialRequirement(ItemType.BurningBlood, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThick;}
        }
        public override int NameLocID {
            get { return 2011;}
        }
        public override int DescriptionLocID {
            get { return 2012;}
        }
        public override float RawDamage {
            get { return 915;}
        }
        public override int KnifeAnim {
            get { return 91;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
