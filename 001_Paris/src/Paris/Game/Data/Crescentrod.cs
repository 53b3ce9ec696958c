/*
 * Supplies constant stats for one KnifeInfo subtype. It overrides the attack sound, the name and
 * description IDs, raw and ELMDamage values, a Cryogenic ElmType, an animation index and the
 * material list.
 */
using Paris;

namespace Paris.Game.Data
{
    public class Crescentrod : KnifeInfo
    {
        /// <summary>
        /// Static and readonly, so one array serves every instance. readonly only fixes the field
        /// reference. MaterialsNeeded returns this same array, so anything a caller writes into its
        /// elements is seen by every instance.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Feather, 8),
                new MaterialRequirement(ItemType.QualityPolymer, 8),
                new MaterialRequirement(ItemType.KinglyStone, 1),
                new MaterialRequirement(ItemType.CPUCooler, 1)
            };

        public override SndID Sound
        {
            get
            {
                return SndID.KnifeAttackCrescentRod;
            }
        }

        public override int NameLocID
        {
            get
            {
                return 1859;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1860;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 540;
            }
        }

        /// <summary>
        /// Kept separate from RawDamage, so this type carries 540 raw and 680 here. How the two are
        /// combined is left to whoever reads KnifeInfo.
        /// </summary>
        public override float ELMDamage
        {
            get
            {
                return 680;
            }
        }

        public override ElementalType ElmType
        {
            get
            {
                return ElementalType.Cryogenic;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 19;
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
