/*
 * Gives one KnifeInfo subtype a fixed set of values: name and description IDs, raw damage, an
 * animation index and a material list. Each getter returns a constant, so every instance reports
 * the same data.
 */
using Paris;

namespace Paris.Game.Data
{
    public class Corvo : KnifeInfo
    {
        /// <summary>
        /// Built once for the type and shared by all instances. The four entries add up to 16 units
        /// (8 + 6 + 1 + 1).
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
            {
                new MaterialRequirement(ItemType.Steel, 8),
                new MaterialRequirement(ItemType.Wood, 6),
                new MaterialRequirement(ItemType.RustyPin, 1),
                new MaterialRequirement(ItemType.TitanPlate, 1)
            };

        public override int NameLocID
        {
            get
            {
                return 1857 ;
            }
        }

        public override int DescriptionLocID
        {
            get
            {
                return 1858;
            }
        }

        public override float RawDamage
        {
            get
            {
                return 630;
            }
        }

        public override int KnifeAnim
        {
            get
            {
                return 18;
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
