using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeIV : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.QualityLeather, 8), 
            new MaterialRequirement(ItemType.TurtleShell, 2),
        };

        public override int NameLocID
        {
            get { return 175; }
        }

        public override int HP
        {
            get { return 140; }
        }

        public override float Price
        {
            get { return 3899.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
