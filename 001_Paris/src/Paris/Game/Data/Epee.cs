/*
 * Describes one KnifeInfo subtype with constant overrides: the thin attack sound, name and
 * description IDs, raw damage, an animation index and materials. It has no elemental override, so
 * ELMDamage and ElmType come from KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class Epee : KnifeInfo
    {
        /// <summary>
        /// Static and readonly, shared by all instances. The entries add up to 17 units (10 + 4 + 2
        /// + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualitySteel, 10),
                new MaterialRequirement(ItemType.QualityLeather, 4),
                new MaterialRequirement(ItemType.ImperialAlloy, 2),
                new MaterialRequirement(ItemType.TitaniumBone, 1)
            };

        /// <summary>
        /// Same SndID as DeadlyDagger and FreemanDagger.
        /// </summary>
        public override SndID Sound
        {
            get
            {
                return SndID.KnifeAttackThin;
            }
        }

        public override int NameLocID
        {
            get
            {
                return 1875;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1876;
            }
        }

        /// <summary>
        /// Same raw value as Dundee.
        /// </summary>
        public override float RawDamage
        {
            get
            {
                return 1090;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 27;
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
