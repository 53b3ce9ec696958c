/*
 * Fixes the stats of one KnifeInfo subtype as constant getters: name and description IDs, raw and
 * Cryogenic ELMDamage, an animation index and its materials. Sound and RequiredRank are left to
 * KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class CrystalBlade : KnifeInfo
    {
        /// <summary>
        /// Shared by every instance through MaterialsNeeded, which returns the array itself rather
        /// than a copy. The entries total 15 units (8 + 4 + 2 + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualitySteel, 8),
                new MaterialRequirement(ItemType.QualityAluminum, 4),
                new MaterialRequirement(ItemType.BladeCryocooler, 2),
                new MaterialRequirement(ItemType.KinglyStone, 1)
            };

        public override int NameLocID
        {
            get
            {
                return 1863;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1864;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 425;
            }
        }

        public override float ELMDamage
        {
            get
            {
                return 575;
            }
        }

        /// <summary>
        /// Names the kind of the 575 ELMDamage. The same Cryogenic type is returned by Crescentrod
        /// and Icicle.
        /// </summary>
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
                return 21;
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
