
/*
 * Describes a craftable weapon that deals raw damage only, with every KnifeInfo override returning
 * a constant. Sound and elemental settings are left to KnifeInfo.
 */
namespace Paris.Game.Data
{
    public class TacticalKnife : KnifeInfo
    {
        /// <summary>
        /// The recipe has four materials totalling 8+3+2+1 = 14 units. It is a static array, so
        /// every instance reads the same recipe.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.StainlessSteel, 8), new MaterialRequirement(ItemType.Rubber, 3), new MaterialRequirement(ItemType.Chromium, 2), new MaterialRequirement(ItemType.TitanPlate, 1)};

        public override int NameLocID {
            get { return 1987;}
        }
        public override int DescriptionLocID {
            get { return 1988;}
        }
        public override float RawDamage {
            get { return 585;}
        }
        public override int KnifeAnim {
            get { return 80;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
