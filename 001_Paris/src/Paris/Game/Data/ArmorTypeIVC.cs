using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeIVC : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Titanium, 8), 
            new MaterialRequirement(ItemType.Ceramic, 2),
        };

        public override int NameLocID
        {
            get { return 172; }
        }

        public override int HP
        {
            get { return 128; }
        }

        public override float Price
        {
            get { return 1499.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
