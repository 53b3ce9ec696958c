
/*
 * Describes a craftable weapon that deals raw damage only, with constant KnifeInfo overrides.
 * Sound and elemental settings come from KnifeInfo.
 */
namespace Paris.Game.Data
{
    public class Trejo : KnifeInfo
    {
        /// <summary>
        /// The recipe has two inputs totalling 10+2 = 12 units, held in one array shared by every
        /// instance.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.StainlessSteel, 10), new MaterialRequirement(ItemType.DoomsdayPlate, 2)};

        public override int NameLocID {
            get { return 1997;}
        }
        public override int DescriptionLocID {
            get { return 1998;}
        }
        public override float RawDamage {
            get { return 745;}
        }
        public override int KnifeAnim {
            get { return 84;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
