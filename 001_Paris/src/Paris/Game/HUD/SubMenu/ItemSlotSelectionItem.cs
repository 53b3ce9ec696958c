/*
 * Draws one row of an equipped-item list. A yellow slot label comes from applying localised format
 * string 118 to the slot number, and the equipped item's name is centred at the value offset.
 * Empty slots show "--" instead of a name.
 */
using System.Text;

using Microsoft.Xna.Framework;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Game.Menu.Control;
using Paris.Engine.Types;
using Paris.Engine.Graphics;
using Paris.Game.Data;
using Paris.Game.Menu;

namespace Paris.Game.HUD.SubMenu
{
    public class ItemSlotSelectionItem : SelectionItem
    {
        private static readonly Color TEXT_COLOR        = new Color( 255, 255, 255 );
        private static readonly Color TEXT_COLOR_YELLOW = new Color( 253, 255, 166 );

        private ItemType        m_itemType   = ItemType.None;
        private Vector2			m_vValueOffset = Vector2.Zero;
        /// <summary>
        /// Holds the slot number. Its Format is set from localisation in the constructor, so the
        /// label's wording comes from the language table.
        /// </summary>
        private IntString		m_slotID = new IntString();

        public ItemSlotSelectionItem(int i_slotID, ItemType i_itemType, Vector2 i_vValueOffset)
	    {
            m_itemType   = i_itemType;
            m_vValueOffset   = i_vValueOffset;
            
            m_slotID.Format = LocManager.Singleton.GetString( 118 );
            m_slotID.Value = i_slotID;
        }

        /// <summary>
        /// Looked up on each access, so a changed ItmType changes the shown name at once.
        /// </summary>
        public ItemInfo ItemInfo
        {
            get
            {
                return ItemData.GetItemInfo( m_itemType );
            }
        }

        public ItemType ItmType
        {
            get
            {
                return m_itemType;
            }

            set
            {
                m_itemType = value;
            }
        }

        public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {
            base.Render(i_vPos, i_bSelected, i_bCentered);
            Renderer renderer = Renderer.Singleton;
            ItemInfo text = ItemInfo;

            // Hack for Mission Display, display the slot number attached to the equiped item
            renderer.DrawText( 0, i_vPos + Position2D, "" + m_slotID, TEXT_COLOR_YELLOW );
            // The item's name is read only when a real item is set; ItemType.None draws "--"
            // instead.
            if( m_itemType == ItemType.None )
                renderer.DrawTextAligned( 0, i_vPos + Position2D + m_vValueOffset, "--", TEXT_COLOR, Renderer.Alignement.Centered );
            else
                renderer.DrawTextAligned( 0, i_vPos + Position2D + m_vValueOffset, text.Name, TEXT_COLOR, Renderer.Alignement.Centered );
        }
    }
}
