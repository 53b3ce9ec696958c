/*
 * Sets constant stats for one KnifeInfo subtype: name and description IDs, equal raw and Caustic
 * ELMDamage, an animation index and its materials. Sound and RequiredRank fall back to KnifeInfo
 * because they are not overridden.
 */
using Paris;

namespace Paris.Game.Data
{
    public class DeathScythe : KnifeInfo
    {
        /// <summary>
        /// Static and shared, returned by reference from MaterialsNeeded. The four entries total 16
        /// units (8 + 6 + 1 + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualityWood, 8),
                new MaterialRequirement(ItemType.StainlessSteel, 6),
                new MaterialRequirement(ItemType.BladeCatalyst, 1),
                new MaterialRequirement(ItemType.DoomsdayPlate, 1)
            };

        public override int NameLocID
        {
            get
            {
                return 3987;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 3988;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 450;
            }
        }

        /// <summary>
        /// Matches RawDamage at 450 each. Editing one of them does not change the other.
        /// </summary>
        public override float ELMDamage
        {
            get
            {
                return 450;
            }
        }

        public override ElementalType ElmType
        {
            get
            {
                return ElementalType.Caustic;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 111;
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
