/*
 * Defines one KnifeInfo subtype through constant getters: name and description IDs, its own attack
 * sound, the Private rank, raw damage with Electrical ELMDamage, an animation index and three
 * materials. The order in which these overrides are declared has no effect in C#.
 */
using Paris;

namespace Paris.Game.Data
{
    public class Guitar : KnifeInfo
    {
        /// <summary>
        /// Three entries totalling 24 units (12 + 6 + 6). Static, so all instances share this one
        /// array via MaterialsNeeded.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Wood, 12),
                new MaterialRequirement(ItemType.Steel, 6),
                new MaterialRequirement(ItemType.Polymer, 6)
            };

        public override int NameLocID
        {
            get
            {
                return 4020;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 4021;
            }
        }

        public override SndID Sound
        {
            get
            {
                return SndID.KnifeAttackGuitar;
            }
        }

        /// <summary>
        /// RequiredRank is set explicitly here, so this type reports Private whatever KnifeInfo
        /// returns by default.
        /// </summary>
        public override Ranks RequiredRank
        {
            get
            {
                return Ranks.Private;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 240;
            }
        }

        public override float ELMDamage
        {
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Types the 100 ELMDamage above. The 240 raw value stays separate.
        /// </summary>
        public override ElementalType ElmType
        {
            get
            {
                return ElementalType.Electrical;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 123;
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
