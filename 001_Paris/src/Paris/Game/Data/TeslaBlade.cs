
/*
 * Describes a craftable melee weapon with an electric attack sound and Electrical elemental
 * damage. Its constant KnifeInfo overrides never change at runtime.
 */
namespace Paris.Game.Data
{
    public class TeslaBlade : KnifeInfo
    {
        /// <summary>
        /// The recipe totals 5+2+2+1 = 10 units across four materials. Every instance shares this
        /// one array through MaterialsNeeded, so editing it edits the recipe for all of them.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.Titanium, 5), new MaterialRequirement(ItemType.ImperialAlloy, 2), new MaterialRequirement(ItemType.BladeCapacitor, 2), new MaterialRequirement(ItemType.ElectronTank, 1)};

        public override SndID Sound {
            get { return SndID.KnifeAttackElectric;}
        }
        public override int NameLocID {
            get { return 1989;}
        }
        public override int DescriptionLocID {
            get { return 1990;}
        }
        public override float RawDamage {
            get { return 560;}
        }
        /// <summary>
        /// The elemental value of 500 sits just below the raw 560.
        /// </summary>
        public override float ELMDamage {
            get { return 500;}
        }
        public override ElementalType ElmType {
            get { return ElementalType.Electrical;}
        }
        public override int KnifeAnim {
            get { return 81;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
