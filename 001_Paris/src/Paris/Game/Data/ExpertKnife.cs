/*
 * Returns fixed values for one KnifeInfo subtype: name and description IDs, a rank requirement,
 * raw damage, an animation index and three materials. Sound and elemental values come from
 * KnifeInfo.
 */
using Paris;

namespace Paris.Game.Data
{
    public class ExpertKnife : KnifeInfo
    {
        /// <summary>
        /// Only three entries, totalling 15 units (8 + 6 + 1). Compared with Corvo it uses
        /// StainlessSteel in place of Steel and has no RustyPin.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.StainlessSteel, 8),
                new MaterialRequirement(ItemType.Wood, 6),
                new MaterialRequirement(ItemType.TitanPlate, 1)
            };

        public override int NameLocID
        {
            get
            {
                return 1877;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1878;
            }
        }

        /// <summary>
        /// Ties this type to the Sergeant rank. Leaving the override out would hand the choice back
        /// to KnifeInfo.
        /// </summary>
        public override Ranks RequiredRank
        {
            get
            {
                return Ranks.Sergeant;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 580;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 28;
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
