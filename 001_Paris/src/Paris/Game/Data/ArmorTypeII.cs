using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeII : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Fiberglass, 8), 
            new MaterialRequirement(ItemType.Aramid, 4),
        };

        public override int NameLocID
        {
            get { return 167; }
        }

        public override int HP
        {
            get { return 108; }
        }

        public override float Price
        {
            get { return 749.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
