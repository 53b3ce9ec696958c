/*
 * Draws one menu row for a weapon part slot: the slot's uppercased abbreviation and the name of
 * the part equipped there. The abbreviation is fixed when the row is built, but the name is read
 * from the inventory again on every Refresh.
 */
using Paris.Game.Data;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Menu;
using Paris.Game.Menu.Control;
using Paris.Engine.Graphics;
using Microsoft.Xna.Framework;
using Paris.System.FSM;
using System;
using System.Text;
using Paris.Engine;

namespace Paris.Game.HUD.SubMenu
{
    public class CustomizePartSelectionItem : SelectionItem
    {
        public CustomizePartSelectionItem(WeaponParts i_weaponPart, Inventory i_inventory, Vector2 i_vPartNameOffset)
        {
            m_weaponPart = i_weaponPart;
            m_inventory = i_inventory;
            m_vPartNameOffset = i_vPartNameOffset;

            m_sPartType = LocManager.Singleton.GetString(ItemData.WEAPON_PARTS_ABBREV_LOC_ID[(int)i_weaponPart]).ToUpper();
            RefreshWeaponPartName();
        }

        public override void Refresh()
        {
            base.Refresh();
            RefreshWeaponPartName();
        }

        private void RefreshWeaponPartName()
        {
            // EquippedWeapon is indexed by the part slot.
            ItemType itemWeaponPartType = m_inventory.EquippedWeapon[(int)m_weaponPart];

            // An empty slot shows "--" instead of an item name.
            if (itemWeaponPartType == ItemType.None) m_sPartName = "--";
            else m_sPartName = ItemData.GetItemInfo(itemWeaponPartType).Name;
        }

        public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {
            base.Render(i_vPos, i_bSelected, i_bCentered);

            Renderer renderer = Renderer.Singleton;
            renderer.DrawText((int)FontData.FontType.Game, i_vPos + Position2D, m_sPartType, TEXT_COLOR_YELLOW);
            // The name is centered at the given offset from the row position, while the
            // abbreviation starts at the row position itself.
            renderer.DrawTextAligned((int)FontData.FontType.Game, i_vPos + Position2D + m_vPartNameOffset, m_sPartName, TEXT_COLOR, Renderer.Alignement.Centered);
        }

        private WeaponParts m_weaponPart = WeaponParts.Count;
        private Inventory m_inventory = null;
        private Vector2 m_vPartNameOffset = Vector2.Zero;
        private string m_sPartName = "";
        private string m_sPartType = "";

        private static readonly Color TEXT_COLOR = new Color(255, 255, 255);
        private static readonly Color TEXT_COLOR_YELLOW = new Color(253, 255, 166);
    }
}
