using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeIIA : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Rubber, 6), 
            new MaterialRequirement(ItemType.Fiberglass, 4),
        };

        public override int NameLocID
        {
            get { return 166; }
        }

        public override int HP
        {
            get { return 104; }
        }

        public override float Price
        {
            get { return 599.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
