using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeVC : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.QualityPolymer, 8), 
            new MaterialRequirement(ItemType.QualityBolt, 4),
        };

        public override int NameLocID
        {
            get { return 176; }
        }

        public override int HP
        {
            get { return 144; }
        }

        public override float Price
        {
            get { return 4999.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
