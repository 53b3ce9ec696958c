using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#if NFX
using Microsoft.Xna.Framework.Input;
#endif

namespace Paris.Game.Data
{
    public class ArmorTypeIII : BodyArmorInfo
    {
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.QualityFabric, 8), 
            new MaterialRequirement(ItemType.RegularBolt, 6),
        };

        public override int NameLocID
        {
            get { return 171; }
        }

        public override int HP
        {
            get { return 124; }
        }

        public override float Price
        {
            get { return 1349.95f; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }
    }
}
