using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeVB : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.QualityPolymer, 6), 
            new MaterialRequirement(ItemType.QualityAramid, 6),
        };

        public override int NameLocID
        {
            get { return 177; }
        }

        public override int HP
        {
            get { return 148; }
        }

        public override float Price
        {
            get { return 5499.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
