
/*
 * Describes a craftable weapon with no elemental or sound override, built from constant KnifeInfo
 * overrides.
 */
namespace Paris.Game.Data
{
    public class TrenchKnife : KnifeInfo
    {
        /// <summary>
        /// The recipe has three inputs totalling 6+2+2 = 10 units. MaterialsNeeded returns this
        /// same array to each caller, so all instances read one recipe.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Steel, 6), new MaterialRequirement(ItemType.Wood, 2), new MaterialRequirement(ItemType.Brass, 2)};

        public override int NameLocID {
            get { return 1999;}
        }
        public override int DescriptionLocID {
            get { return 2000;}
        }
        public override float RawDamage {
            get { return 280;}
        }
        public override int KnifeAnim {
            get { return 85;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
