
/*
 * Describes a craftable weapon that deals raw damage only, through constant KnifeInfo overrides.
 * Sound and elemental settings are inherited from KnifeInfo.
 */
namespace Paris.Game.Data
{
    public class WolfClaw : KnifeInfo
    {
        /// <summary>
        /// The recipe has four materials totalling 4+4+2+2 = 12 units, in one array shared by every
        /// instance through MaterialsNeeded.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] { new MaterialRequirement(ItemType.BlitzhoundFang, 4), new MaterialRequirement(ItemType.QualityTitanium, 4), new MaterialRequirement(ItemType.QualityPolymer, 2), new MaterialRequirement(ItemType.TitaniumBone, 2)};

        public override int NameLocID {
            get { return 2021;}
        }
        public override int DescriptionLocID {
            get { return 2022;}
        }
        public override float RawDamage {
            get { return 1205;}
        }
        public override int KnifeAnim {
            get { return 96;}
        }
        public override MaterialRequirement[] MaterialsNeeded {
            get { return m_mats;}
        }
    }
}
