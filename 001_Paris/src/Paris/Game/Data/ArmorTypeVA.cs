using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeVA : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.QualityAramid, 6), 
            new MaterialRequirement(ItemType.QualityCeramic, 6),
        };

        public override int NameLocID
        {
            get { return 178; }
        }

        public override int HP
        {
            get { return 152; }
        }

        public override float Price
        {
            get { return 6999.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
