using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeIIIC : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Aramid, 8), 
            new MaterialRequirement(ItemType.TitanPlate, 4),
        };

        public override int NameLocID
        {
            get { return 168; }
        }

        public override int HP
        {
            get { return 112; }
        }

        public override float Price
        {
            get { return 849.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
