
/*
 * Describes a craftable melee weapon with a thick attack sound and Incendiary elemental damage,
 * defined by constant KnifeInfo overrides that keep no per-instance state.
 */
namespace Paris.Game.Data
{
    public class WolfLance : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 8+2+1+1 = 12 units over four materials. The array is returned as it
        /// is, so every instance shares one recipe.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.QualitySteel, 8), new MaterialRequirement(ItemType.TitaniumBone, 2), new MaterialRequirement(ItemType.RubyRod, 1), new MaterialRequirement(ItemType.ImperialAlloy, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackThick;}
        }
        public override int NameLocID {
            get { return 2023;}
        }
        public override int DescriptionLocID {
            get { return 2024;}
        }
        public override float RawDamage {
            get { return 950;}
        }
        /// <summary>
        /// The elemental value of 350 is well below the raw 950, so raw damage dominates the listed
        /// values.
        /// </summary>
        public override float ELMDamage {
            get { return 350;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Incendiary;}
        }
        public override int KnifeAnim {
            get { return 97;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
