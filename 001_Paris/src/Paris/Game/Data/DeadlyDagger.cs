/*
 * Defines one KnifeInfo subtype by constant overrides. It sets the thin attack sound, the name and
 * description IDs, raw damage plus Caustic ELMDamage, an animation index and a four-entry material
 * list.
 */
using Paris;

namespace Paris.Game.Data
{
    public class DeadlyDagger : KnifeInfo
    {
        /// <summary>
        /// One array for all instances, since the field is static. Callers get this exact array
        /// from MaterialsNeeded. The entries add up to 14 units (6 + 6 + 1 + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.QualityTitanium, 6),
                new MaterialRequirement(ItemType.QualityPolymer, 6),
                new MaterialRequirement(ItemType.FetidPulp, 1),
                new MaterialRequirement(ItemType.IncisorThorn, 1)
            };

        /// <summary>
        /// Returns the same SndID that Epee and FreemanDagger use, so all three play one attack
        /// sound.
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
                return 1867;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1868;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 680;
            }
        }

        public override float ELMDamage
        {
            get
            {
                return 380;
            }
        }

        /// <summary>
        /// Pairs with the 380 ELMDamage. Changing the type here does not alter RawDamage, which
        /// stays at 680.
        /// </summary>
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
                return 23;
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
