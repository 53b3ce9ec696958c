using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeIIIB : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Ceramic, 8), 
            new MaterialRequirement(ItemType.RegularPin, 4),
        };

        public override int NameLocID
        {
            get { return 169; }
        }

        public override int HP
        {
            get { return 116; }
        }

        public override float Price
        {
            get { return 999.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
