/*
 * Gives one KnifeInfo subtype fixed values: its own attack sound, name and description IDs, a rank
 * requirement, raw damage, an animation index and materials. ELMDamage and ElmType are not
 * overridden, so KnifeInfo supplies them.
 */
using Paris;

namespace Paris.Game.Data
{
    public class DiamondDrill : KnifeInfo
    {
        /// <summary>
        /// Built once and shared by every instance. The entries total 18 units (8 + 7 + 2 + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualityBrass, 8),
                new MaterialRequirement(ItemType.QualityAluminum, 7),
                new MaterialRequirement(ItemType.Diamond, 2),
                new MaterialRequirement(ItemType.MegaRotor, 1)
            };

        public override SndID Sound
        {
            get
            {
                return SndID.KnifeAttackDiamondDrill;
            }
        }

        public override int NameLocID
        {
            get
            {
                return 1869;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1870;
            }
        }

        /// <summary>
        /// Sets the rank tied to this type. Only DiamondDrill, ExpertKnife, FreemanDagger and
        /// Guitar here override RequiredRank; the rest keep the KnifeInfo value.
        /// </summary>
        public override Ranks RequiredRank
        {
            get
            {
                return Ranks.Lieutenant;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 1000;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 24;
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
