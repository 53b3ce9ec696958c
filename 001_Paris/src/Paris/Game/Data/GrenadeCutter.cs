/*
 * Sets constant values for one KnifeInfo subtype: the thick attack sound, name and description
 * IDs, raw damage with Incendiary ELMDamage, an animation index and the material list.
 * RequiredRank comes from KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class GrenadeCutter : KnifeInfo
    {
        /// <summary>
        /// Static, so a single array serves every instance and MaterialsNeeded returns it by
        /// reference. The entries total 14 units (8 + 4 + 1 + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualitySteel, 8),
                new MaterialRequirement(ItemType.QualityBrass, 4),
                new MaterialRequirement(ItemType.ImperialAlloy, 1),
                new MaterialRequirement(ItemType.NapalmTank, 1)
            };

        public override SndID Sound
        {
            get
            {
                return SndID.KnifeAttackThick;
            }
        }

        public override int NameLocID
        {
            get
            {
                return 1895;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1896;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 630;
            }
        }

        public override float ELMDamage
        {
            get
            {
                return 530;
            }
        }

        /// <summary>
        /// Types the 530 ELMDamage. Incendiary is also returned by GearKnife and GoldenSkull.
        /// </summary>
        public override ElementalType ElmType
        {
            get
            {
                return ElementalType.Incendiary;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 37;
            }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get
            {
                return m_mats;
            }
        }
    }
}
