
/*
 * Describes a craftable weapon that deals raw damage only, with constant KnifeInfo overrides.
 * Sound and elemental settings come from KnifeInfo.
 */
namespace Paris.Game.Data
{
    public class Warrior : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 6+4+2+1 = 12 units over four materials. It is held in one array that
        /// every instance shares.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualityTitanium, 6), new MaterialRequirement(ItemType.QualityLeather, 4), new MaterialRequirement(ItemType.QualitySteel, 2), new MaterialRequirement(ItemType.ImperialAlloy, 1)};

        public override int NameLocID {
            get { return 2017;}
        }
        public override int DescriptionLocID {
            get { return 2018;}
        }
        public override float RawDamage {
            get { return 1060;}
        }
        public override int KnifeAnim {
            get { return 94;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
