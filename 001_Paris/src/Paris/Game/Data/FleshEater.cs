
/*
 * Describes one craftable melee weapon by overriding KnifeInfo properties with constants. The
 * weapon deals Caustic elemental damage, and the class keeps no per-instance state.
 */
namespace Paris.Game.Data
{
    public class FleshEater : KnifeInfo
    {
        /// <summary>
        /// One static array serves every instance, and MaterialsNeeded returns it directly, so
        /// changing an element changes the recipe everywhere. The recipe asks for 8+8+2+1 = 19
        /// units in total.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualitySteel, 8), new MaterialRequirement(ItemType.Aramid, 8), new MaterialRequirement(ItemType.AcidTank, 2), new MaterialRequirement(ItemType.ImperialAlloy, 1)};

        public override int NameLocID {
            get { return 2029;}
        }
        public override int DescriptionLocID {
            get { return 2030;}
        }
        public override float RawDamage {
            get { return 580;}
        }
        public override float ELMDamage {
            get { return 460;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Caustic;}
        }
        public override int KnifeAnim {
            get { return 104;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
