using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeIVA : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.QualityLeather, 8), 
            new MaterialRequirement(ItemType.QualityPin, 4),
        };

        public override int NameLocID
        {
            get { return 174; }
        }

        public override int HP
        {
            get { return 136; }
        }

        public override float Price
        {
            get { return 2799.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
