using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeIIIA : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.QualityFabric, 8), 
            new MaterialRequirement(ItemType.Ceramic, 4),
        };

        public override int NameLocID
        {
            get { return 170; }
        }

        public override int HP
        {
            get { return 120; }
        }

        public override float Price
        {
            get { return 1199.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
