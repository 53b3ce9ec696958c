using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeV : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.QualityCeramic, 8), 
            new MaterialRequirement(ItemType.Adamantite, 8),
        };

        public override int NameLocID
        {
            get { return 179; }
        }

        public override int HP
        {
            get { return 160; }
        }

        public override float Price
        {
            get { return 9999.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
