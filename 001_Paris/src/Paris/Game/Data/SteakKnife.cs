
/*
 * Constant KnifeInfo overrides describe a craftable weapon that deals raw damage only, because no
 * elemental type or value is overridden.
 */
namespace Paris.Game.Data
{
    public class SteakKnife : KnifeInfo
    {
        /// <summary>
        /// The recipe has two inputs totalling 8+4 = 12 units, held in one array shared across all
        /// instances.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.StainlessSteel, 8), new MaterialRequirement(ItemType.Fiberglass, 4)};

        public override int NameLocID {
            get { return 1977;}
        }
        public override int DescriptionLocID {
            get { return 1978;}
        }
        public override float RawDamage {
            get { return 550;}
        }
        public override int KnifeAnim {
            get { return 75;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
