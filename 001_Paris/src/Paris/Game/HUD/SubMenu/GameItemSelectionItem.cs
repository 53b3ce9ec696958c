/*
 * Drives one row of the game's item menus: it shows an item's name, a value column chosen by
 * DisplayType and a state icon, and greys the text when the linked inventory falls short of the
 * item's price or materials. The constructor fills the value once for its display type. Refresh
 * and Refresh(int) recompute the value later and end in VerifyRequirements, so the colour follows
 * the new value. Tick reads and clears the inventory's lock states to pick the icon animation.
 * Render then draws the name, the value and the icon from these shared fields.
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
using Paris.Engine.Graphics.Animations;
using Paris.Engine;

namespace Paris.Game.HUD.SubMenu
{
    public class GameItemSelectionItem : SelectionItem
    {
        /// <summary>
        /// Selects what the value column holds: Price is the shop price, Owned the inventory
        /// quantity, OwnedAndUnequipped the quantity left after the equipped slots, and
        /// ForcedQuantity a fixed number given at construction; None draws no value column.
        /// </summary>
        public enum DisplayType
        {
            Price = 0,
            Owned,
            OwnedAndUnequipped,
            ForcedQuantity,
            None
        }

        private static readonly Vector2 ITEM_ICON_OFFSET = new Vector2(12, 8);
        private const string ITEM_STATE_ICON = "2d\\Animations\\Menu\\MenuItemIcon\\Menuitemicon";
        private static readonly Color HAS_REQUIREMENTS_COLOR		= new Color( 255, 255, 255 );
        private static readonly Color MISSING_REQUIREMENTS_COLOR	= new Color( 115, 115, 115 );

        private ItemType		m_itemType   = ItemType.Count;
        private Vector2			m_vValueOffset = Vector2.Zero;
        /// <summary>
        /// Holds either a number shown through Format or a literal string such as "--" set by the
        /// price logic.
        /// </summary>
        private FloatString		m_value		 = new FloatString();
        /// <summary>
        /// Decides the text colour in Render, and starts true so rows whose checks never run stay
        /// bright.
        /// </summary>
        private bool            m_bHasRequirements = true;

        private DisplayType m_displayType = DisplayType.None;

        private Inventory       m_inventory = null;
        private AnimatedObject2d m_itemStateIcon = new AnimatedObject2d();
        private bool            m_bEquipped       = false;
        private bool            m_bDisplayCategory = false;
        /// <summary>
        /// Builds a ForcedQuantity row with no linked inventory. The switch has no case for this
        /// type, so the quantity is written here after chaining, and requirements stay met.
        /// </summary>
        public GameItemSelectionItem(ItemType i_itemType, Vector2 i_vValueOffset, int i_iForcedQty)
            : this( i_itemType, i_vValueOffset, null, DisplayType.ForcedQuantity )
        {
            m_value.Value = i_iForcedQty;
        }

        public GameItemSelectionItem(ItemType i_itemType, Vector2 i_vValueOffset, Inventory i_inventory, DisplayType i_displayType)
	    {
            m_inventory      = i_inventory;
            m_itemType       = i_itemType;
            m_vValueOffset   = i_vValueOffset;
            m_displayType    = i_displayType;

            m_itemStateIcon.Visible = false;
            m_itemStateIcon.AnimationSetPath = ITEM_STATE_ICON;

            // Owned and OwnedAndUnequipped read the inventory directly, so they need a non-null
            // inventory for any item other than None.
            switch( i_displayType )
            {
                case DisplayType.Price:
                    {
                        if( i_inventory != null && i_itemType != ItemType.None )
                        {
                            // Animation 1 is the "new" icon and 0 the plain one; the icon only
                            // shows while the shop lock state is JustUnlocked.
                            m_itemStateIcon.CurrentAnimation = i_inventory.ItemLockState[ (int)i_itemType ] == LockState.JustUnlocked ? 1 : 0;
                            m_itemStateIcon.Visible = i_inventory.ItemLockState[ (int)i_itemType ] == LockState.JustUnlocked;
                        }
                        else
                        {
                            m_itemStateIcon.Visible = false;
                        }

                        // Because && binds tighter than ||, this means "a gun part, banner,
                        // ornament or knife that is already owned, or no item info at all". For
                        // example, an owned knife shows "--" and an unowned one shows its price.
                        if( ( ItemData.GetItemInfo<GunPartInfo>( i_itemType ) != null ||
                            ItemData.GetItemInfo<BannerInfo>( m_itemType ) != null ||
                            ItemData.GetItemInfo<OrnamentInfo>( m_itemType ) != null ||
                            ItemData.GetItemInfo<KnifeInfo>( i_itemType ) != null ) && m_inventory.ItemQty[ (int)i_itemType ] != 0 || ItemInfo == null )
                        {
                            m_value.StringValue = "--";
                        }
                        else
                        {
                            // The format string puts a dollar sign before the price and gives it
                            // two decimals.
                            m_value.Format = "${0:0.00}";
                            m_value.Value = ItemInfo.Price;
                        }

                        // Price is the only constructor case that checks requirements; the other
                        // types keep the initial true until a Refresh.
                        VerifyRequirements();
                        break;
                    }
                case DisplayType.Owned:
                    {
                        if( ItmType != ItemType.None )
                        {
                            m_value.Format = "{0}";
                            m_value.Value = m_inventory.ItemQty[ (int)i_itemType ];
                        }
                        break;
                    }

                case DisplayType.OwnedAndUnequipped:
                    {
                        m_value.Format = "{0}";
                        // int.MaxValue matches no slot index, so no slot is skipped and every
                        // equipped copy is subtracted.
                        m_value.Value = (float)GetOwnedAndUnequippedCount( int.MaxValue );
                        // Rows with nothing left to equip are hidden.
                        Hidden = m_value.Value == 0;
                        break;
                    }
            }
        }

        public ItemInfo ItemInfo { get { return ItemData.GetItemInfo( m_itemType ); } }

        public bool DisplayCategoryName
        {
            get { return m_bDisplayCategory; }
            set { m_bDisplayCategory = value; }
        }

        public bool Equipped
        {
            get { return m_bEquipped; }
            set { m_bEquipped = value; }
        }

        public Inventory LinkedInventory
        {
            get { return m_inventory; }
            set { m_inventory = value; }
        }
        public ItemType ItmType
        {
            get { return m_itemType; }
            set { m_itemType = value; }
        }

        public bool HasRequirements
        {
            get { return m_bHasRequirements; }
            set { m_bHasRequirements = value; }
        }

        public float Value
        {
            get { return m_value.Value; }
            set { m_value.Value = value; }
        }

        /// <summary>
        /// Recomputes the price column by the same rule as the constructor, since ownership may
        /// have changed, then refreshes the requirement flag for every display type.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            if( m_displayType == DisplayType.Price )
            {
                if( ( ItemData.GetItemInfo<GunPartInfo>( m_itemType ) != null ||
                    ItemData.GetItemInfo<KnifeInfo>( m_itemType ) != null ||
                    ItemData.GetItemInfo<BannerInfo>( m_itemType ) != null ||
                    ItemData.GetItemInfo<OrnamentInfo>( m_itemType ) != null) && m_inventory.ItemQty[ (int)m_itemType ] != 0 || ItemInfo == null )
                {
                    m_value.StringValue = "--";
                }
                else
                {
                    m_value.Format = "${0:0.00}";
                    m_value.Value = ItemInfo.Price;
                }
            }
            VerifyRequirements();
        }

        /// <summary>
        /// Updates the unequipped count before calling Refresh so that VerifyRequirements judges
        /// the new value.
        /// </summary>
        public void Refresh( int i_iSkipSlot )
        {
            if( m_displayType == DisplayType.OwnedAndUnequipped )
            {
                m_value.Value = (float)GetOwnedAndUnequippedCount( i_iSkipSlot );
                Hidden = m_value.Value == 0;
            }

            Refresh();
        }

        /// <summary>
        /// Starts from the owned quantity and subtracts the quantity in each of the two equipped
        /// slots holding this item type, except i_iSkipSlot. For example, with 5 owned, slot 0
        /// holding 2 and slot 1 holding 1, the result is 2, or 4 when slot 0 is skipped;
        /// ItemType.None gives 0.
        /// </summary>
        public int GetOwnedAndUnequippedCount( int i_iSkipSlot )
        {
            int iCount = 0;
            if( ItmType != ItemType.None )
            {
                iCount = m_inventory.ItemQty[ (int)ItmType ];
                // Reads only the first two entries of EquippedItems, so it needs at least two.
                for( int i = 0; i < 2; i++ )
                {
                    if( i == i_iSkipSlot )
                    {
                        continue;
                    }

                    if( ItmType == m_inventory.EquippedItems[ i ].ItmType )
                        iCount -= m_inventory.EquippedItems[ i ].QTY;
                }
            }

            return iCount;
        }

        /// <summary>
        /// Sets the colour flag. None is always met and OwnedAndUnequipped needs a positive count.
        /// Any other type with an inventory is checked against money and materials, and with no
        /// inventory the flag keeps its previous value.
        /// </summary>
        private void VerifyRequirements()
        {
            if( m_displayType == DisplayType.None )
                m_bHasRequirements = true;
            else if( m_displayType == DisplayType.OwnedAndUnequipped )
            {
                m_bHasRequirements = m_value.Value > 0;
            }
            else if( m_inventory != null )
            {
                // True for any owned gun part, knife, banner or ornament in a Price row; such a
                // row already shows "--" and is not checked.
                bool bIsGunPart = m_displayType == DisplayType.Price &&
                                    ( ItemData.GetItemInfo<GunPartInfo>( m_itemType ) != null ||
                                    ItemData.GetItemInfo<KnifeInfo>( m_itemType ) != null ||
                                    ItemData.GetItemInfo<BannerInfo>( m_itemType ) != null ||
                                    ItemData.GetItemInfo<OrnamentInfo>( m_itemType ) != null ) &&
                                    m_inventory.ItemQty[ (int)m_itemType ] > 0;

                // Rows of other display types that have an inventory are checked against price and
                // materials too, not just Price rows.
                if( !m_inventory.IsIgnoringRequirement && !bIsGunPart && ItemInfo != null )
                {
                    // For example, a price of 100 with 80 money fails here.
                    m_bHasRequirements = ItemInfo.Price <= m_inventory.Money;

                    if( ItemInfo.MaterialsNeeded != null )
                    {
                        for( int i = 0; i < ItemInfo.MaterialsNeeded.Length; i++ )
                        {
                            // A material with a Count of 0 or less is not required. Any single
                            // shortfall fails the row, for example needing 3 of a material while
                            // owning 2.
                            if( ItemInfo.MaterialsNeeded[ i ].Count > 0 && ItemInfo.MaterialsNeeded[ i ].Count > m_inventory.ItemQty[ (int)ItemInfo.MaterialsNeeded[ i ].MaterialType ] )
                            {
                                m_bHasRequirements = false;
                            }
                        }
                    }
                }
                else
                    m_bHasRequirements = true;
            }
        }

        /// <summary>
        /// Price entries track the shop's ItemLockState and the other types track
        /// ItemInventoryState. Selecting a JustUnlocked entry clears it to Unlocked, which hides the icon on
        /// the same tick.
        /// </summary>
        public override void Tick( bool i_bSelected, float i_fDeltaTime )
        {
            base.Tick( i_bSelected, i_fDeltaTime );

            if( LinkedInventory != null && ItmType != ItemType.None )
            {
                m_itemStateIcon.Tick( i_fDeltaTime );

                LockState state = m_displayType == DisplayType.Price ? LinkedInventory.ItemLockState[ (int)ItmType ] : LinkedInventory.ItemInventoryState[ (int)ItmType ];

                // In inventory lists, an item still Locked is promoted to JustUnlocked the first time it is
                // shown, so newly acquired items get flagged.
                if( m_displayType != DisplayType.Price && state == LockState.Locked )
                    state = LinkedInventory.ItemInventoryState[(int)ItmType ] = LockState.JustUnlocked;

                if( i_bSelected && state == LockState.JustUnlocked )
                {
                    state = LockState.Unlocked;

                    if( m_displayType == DisplayType.Price )
                        LinkedInventory.ItemLockState[ (int)ItmType ] = LockState.Unlocked;
                    else
                        LinkedInventory.ItemInventoryState[ (int)ItmType ] = LockState.Unlocked;
                }

                // Sets animation 0 for Locked or 1 for JustUnlocked, only when the current one
                // differs. An Unlocked state hides the icon, and nothing here makes it visible
                // again.
                if( m_itemStateIcon.CurrentAnimation != 0 && state == LockState.Locked )
                {
                    m_itemStateIcon.CurrentAnimation = 0;
                }
                else if( m_itemStateIcon.CurrentAnimation != 1 && state == LockState.JustUnlocked )
                {
                    m_itemStateIcon.CurrentAnimation = 1;
                }
                else if( state == LockState.Unlocked )
                {
                    m_itemStateIcon.Visible = false;
                }
            }
        }

        public override void Render( Vector2 i_vPos, bool i_bSelected, bool i_bCentered )
        {
            base.Render( i_vPos, i_bSelected, i_bCentered );
            // Disabled rows are greyed even when their requirements are met.
            Color textColor = m_bHasRequirements && !Disabled ? HAS_REQUIREMENTS_COLOR : MISSING_REQUIREMENTS_COLOR;
            Renderer renderer = Renderer.Singleton;
            // A row of ItemType.None draws only localised string 104 as its name, with no value or
            // icon.
            if( m_itemType != ItemType.None )
            {
                // With DisplayCategoryName set, the info is cast to GunPartInfo and its PartType
                // picks the category text, so the flag only suits gun part items.
                ItemInfo text = ItemInfo;

                // Determine what the item's name text should be
                // If the item is a gun part, then we're drawing the name of the item's category, otherwise we draw the item's name
                if( DisplayCategoryName )
                    renderer.DrawText( 0, i_vPos + Position2D, LocManager.Singleton.GetString( (int)ItemData.WEAPON_PARTS_LOC_ID[ (int)( (GunPartInfo)text ).PartType ] ), textColor );
                else
                    renderer.DrawText( 0, i_vPos + Position2D, text.Name, textColor );

                // An equipped item shows a localised label in orange, centred on the value offset,
                // instead of its value.
                if( m_displayType != DisplayType.None )
                {
                    if( Equipped )
                        renderer.DrawTextAligned( 0, i_vPos + Position2D + m_vValueOffset, LocManager.Singleton.GetString( 1300 ), HUDSubMenu.TEXT_COLOR_ORANGE, Renderer.Alignement.Centered );
                    else
                        renderer.DrawTextAligned( 0, i_vPos + Position2D + m_vValueOffset, "" + m_value, textColor, Renderer.Alignement.Centered );
                }

                // Determine whether or not to draw "new" label
                if( LinkedInventory != null )
                {
                    // Subtracting the offset places the icon 12 units left of and 8 units above
                    // the name's position.
                    m_itemStateIcon.SetPosition( i_vPos + Position2D - ITEM_ICON_OFFSET );
                    m_itemStateIcon.Render();
                }
            }
            else
                renderer.DrawText( 0, i_vPos + Position2D, LocManager.Singleton.GetString( 104 ), textColor );
        }
    }
}
