namespace Paris.Game.Menu.Control
{
    using Engine;
    using Engine.Audio;
    using Engine.Context;
    using Engine.Graphics;
    using Engine.Graphics.Animations;
    using Engine.System;
    using Game.Data;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;

    /// <summary>
    /// Menu control to select an element
    /// </summary>
    public class SelectionMenuControl : MenuObject
    {
        /// <summary>
        /// Item list
        /// </summary>
        private List<SelectionItem> m_selectionItems = new List<SelectionItem>();

        /// <summary>
        /// Selected element index
        /// </summary>
        private int m_iSelectedItem = 0;

        /// <summary>
        /// Is this control ready
        /// </summary>
        private bool m_bReady = true;

        /// <summary>
        /// Are the controls centered
        /// </summary>
        private bool m_bCentered = false;

        /// <summary>
        /// Cursor Offset from selection
        /// </summary>
        private Vector2 m_vCursorOffset = new Vector2(-13, -8);

        /// <summary>
        /// Line offset between items
        /// </summary>
        private Vector2 m_vOffset = new Vector2(0.0f, 16);

        /// <summary>
        /// Current menu selection cursor animation set
        /// </summary>
        private AnimatedObject2d m_cursorAnim = new AnimatedObject2d();

        /// <summary>
        /// Cursor change sound, if any
        /// </summary>
        private SndID m_moveSound = SndID.Custom;

        /// <summary>
        /// Number of maximum items shown
        /// </summary>
        private int m_iMaxShownItems = 0;

        /// <summary>
        /// Base position of the first visible item
        /// </summary>
        private int m_iBasePosition = 0;

        /// <summary>
        /// Changed
        /// </summary>
        private bool m_bChanged = false;

        /// <summary>
        /// Computed arrow positions
        /// </summary>
        private Vector2 m_vArrowUpPos = Vector2.Zero;
        private Vector2 m_vArrowDownPos = Vector2.Zero;

        /// <summary>
        /// Arrow offset from base position
        /// </summary>
        private Vector2 m_vArrowOffset = new Vector2(70.0f, -5.0f);

        /// <summary>
        /// Texture to use for the scroll arrow
        /// </summary>
        private Texture2D m_scrollArrow = null;

        /// <summary>
        /// Path to the scroll arrow texture
        /// </summary>
        private string m_sScrollArrowPath = "";

        /// <summary>
        /// Allow the selection of disabled items
        /// </summary>
        private bool m_bAllowSelectingDisabled = false;

        #region Constructor

        public SelectionMenuControl() : base()
        {
            m_cursorAnim.AlignScreen = true;
            m_cursorAnim.Visible = false;
        }

        #endregion

        #region Properties
        
        #region GetAndSet

        /// <summary>
        /// Item list
        /// </summary>
        public List<SelectionItem> Items
        {
            get { return m_selectionItems; }
            set { m_selectionItems = value; }
        }

        /// <summary>
        /// Number of elements to keep at the top/bottom of the sub menu when scrolling
        /// </summary>
        private int m_iOffsetList = 1;
        public int OffsetList
        {
            get { return m_iOffsetList; }
            set { m_iOffsetList = value; }
        }

        /// <summary>
        /// Is this control ready
        /// </summary>
        public bool Ready
        {
            get { return m_bReady; }
            set { m_bReady = value; }
        }

        /// <summary>
        /// Number of items shown at the same time. If set to 0, all items will be shown
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Number of items displayed in the menu(0 to show all)")]
        public int MaxShownItems
        {
            get { return m_iMaxShownItems; }
            set { m_iMaxShownItems = value; }
        }

        /// <summary>
        /// Are the items aligned on an imaginary vertical line
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Item alignement")]
        public bool Centered
        {
            get { return m_bCentered; }
            set { m_bCentered = value; }
        }

        /// <summary>
        /// Animation set for the cursor
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Animation set for the cursor"), FilePath("2d\\Animations\\", "JSON (.json)|*.json")]
        public string CursorAnim 
        { 
            get { return m_cursorAnim.AnimationSetPath; }
            // The cursor is shown only when an animation set is given; an empty path hides it.
            set { m_cursorAnim.AnimationSetPath = value; m_cursorAnim.Visible = value != ""; }
        }

        /// <summary>
        /// Get the associated cursor
        /// </summary>
        public AnimatedObject2d Cursor
        {
            get { return m_cursorAnim; }
        }

        /// <summary>
        /// Line offset between items
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Line offset between items.")]
        public Vector2 Offset
        {
            get { return m_vOffset; }
            set { m_vOffset = value; }
        }

        /// <summary>
        /// Cursor Offset from selection
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Cursor Offset from selection.")]
        public Vector2 CursorOffset
        {
            get { return m_vCursorOffset; }
            set { m_vCursorOffset = value; }
        }

        /// <summary>
        /// Get the selected item
        /// </summary>
        public SelectionItem SelectedItem
        {
            // Returns null when nothing can be selected, so callers must check before using the
            // item.
            get { if (Items.Count > 0 && Selection < Items.Count && !AllHiddenOrDisabled())  return Items[Selection]; else return null; }
        }

        /// <summary>
        /// Get or Set the item index selected
        /// </summary>
        public int Selection
        {
            get
            {
                return m_iSelectedItem;
            }
            set
            {
                // The setter recurses when it lands on a hidden or disabled item, stepping by the
                // same sign until it reaches a selectable one; jumps larger than one and zero are
                // treated as a step of +1.
                int previousVal = Selection;
                int move = value - m_iSelectedItem;
                if (Math.Abs(move) > 1 || move == 0)
                    move = 1;
                m_iSelectedItem = value;
                // Out-of-range values wrap: -1 becomes the last index, Items.Count becomes 0. With
                // an empty list this leaves -1, which SelectedItem and Render guard against.
                if (m_iSelectedItem < 0)
                    m_iSelectedItem = Items.Count - 1;
                else if (m_iSelectedItem >= Items.Count)
                    m_iSelectedItem = 0;

                if (Items.Count > 0 && !AllHiddenOrDisabled())
                {
                    if (Items[m_iSelectedItem].Hidden || (!AllowSelectingDisabled && Items[m_iSelectedItem].Disabled))
                    {
                        // Recursion ends because AllHiddenOrDisabled was checked first, so at
                        // least one selectable item exists; wrap-around at both ends guarantees it
                        // is reached.
                        Selection += move;
                    }
                }

                UpdateBasePosition();                
            }
        }

        /// <summary>
        /// Scroll texture file path
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Scroll texture file path"), FilePath("", "PNG (.png)|*.png")]
        public string ScrollArrowPath
        {
            get { return m_sScrollArrowPath; }
            set
            {
                m_sScrollArrowPath = value; 
                
                // A null path is normalised to an empty string and drops the texture; an empty
                // path keeps the previously loaded texture.
                if (value == null)
                {
                    m_scrollArrow = null;
                    m_sScrollArrowPath = "";
                }
                else
                {
                    if (m_sScrollArrowPath != "")
                        m_scrollArrow = ContextManager.Singleton.LoadContent<Texture2D>(m_sScrollArrowPath);
                }
            }
        }

        /// <summary>
        /// Arrow offset
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Arrow offset from base position")]
        public Vector2 ArrowOffset
        {
            get { return m_vArrowOffset; }
            set { m_vArrowOffset = value; }
        }

        /// <summary>
        /// Allow the selecting of disabled elements
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Allow selecting disabled items.")]
        public bool AllowSelectingDisabled
        {
            get { return m_bAllowSelectingDisabled; }
            set { m_bAllowSelectingDisabled = value; }
        }

        /// <summary>
        /// Sound played when the cursor moves
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Draw text with this font.")]
        public SndID MoveSound
        {
            get { return m_moveSound; }
            set { m_moveSound = value; }
        }

        /// <summary>
        /// Get or set the base position
        /// </summary>
        public int BasePosition
        {
            get { return m_iBasePosition; }
            set { m_iBasePosition = value; RefreshPositioning(); }
        }

        /// <summary>
        /// Has the selection changed this frame
        /// </summary>
        public bool Changed
        {
            get { return m_bChanged; }
            set { m_bChanged = value; }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Are all the items hidden or disabled
        /// </summary>
        /// <returns></returns>
        public bool AllHiddenOrDisabled()
        {
            for (int i = 0; i < Items.Count; ++i )
            {
                if ((AllowSelectingDisabled || !Items[i].Disabled) && !Items[i].Hidden)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Add an element at the end of the list
        /// </summary>
        public void Add(SelectionItem i_selectionItem)
        {
            m_selectionItems.Add(i_selectionItem);
            RefreshPositioning();
        }

        /// <summary>
        /// Clear the elements
        /// </summary>
        public void Clear()
        {
            m_selectionItems.Clear();
            Reset();
        }

        /// <summary>
        /// Refresh all items
        /// </summary>
        public void Refresh()
        {
            foreach (var item in Items)
            {
                item.Refresh();
            }
            UpdateBasePosition();
        }

        /// <summary>
        /// Remove the element specified
        /// </summary>
        /// <param name="i_selectionItem"></param>
        public void Remove(SelectionItem i_selectionItem)
        {
            m_selectionItems.Remove(i_selectionItem);
            RefreshPositioning();
        }

        /// <summary>
        /// Execute the current selection's action
        /// </summary>
        public void Select()
        {
            if (m_iSelectedItem >= 0 && m_iSelectedItem < m_selectionItems.Count)
            {
                m_selectionItems[m_iSelectedItem].Select();
            }
        }

        /// <summary>
        /// Go up one in the menu
        /// </summary>
        public void MoveUp()
        {
            if (Items.Count > 0)
            {
                var sel = Selection;
                Selection--;
                if (sel != Selection)
                {
                    PlaySound();
                    m_bChanged = true;
                }
            }
        }

        /// <summary>
        /// Go down one in the menu
        /// </summary>
        public void MoveDown()
        {
            if (Items.Count > 0)
            {
                var sel = Selection;
                Selection++;
                if (sel != Selection)
                {
                    PlaySound();
                    m_bChanged = true;
                }
            }
        }

        /// <summary>
        /// Retrieve the direction in wich to move so you'd be going LEFT/RIGHT/UP/DOWN without having to write the specific code for each axis
        /// </summary>
        /// <param name="i_bGoUp">true if starting from top, false if starting from the bottom of the list</param>
        /// <returns></returns>
        private Vector2 GetDirection(bool i_bGoUp)
        {
            Vector2 dir = Vector2.Zero;
            SelectionItem item = SelectedItem;
            if (item != null && m_selectionItems.Count > 1)
            {
                bool bHadToLoop;
                SelectionItem nextItem = GetNextItem(i_bGoUp, out bHadToLoop);
                if (nextItem != null && nextItem != item)
                {
                    // The dominant axis of the offset between current and next item decides
                    // whether the move is horizontal or vertical, so one handler serves lists laid
                    // out in rows or columns.
                    if (Math.Abs(item.Position2D.X - nextItem.Position2D.X) > Math.Abs(item.Position2D.Y - nextItem.Position2D.Y))
                        dir.X = item.Position2D.X > nextItem.Position2D.X ? 1 : -1;
                    else
                        dir.Y = item.Position2D.Y > nextItem.Position2D.Y ? 1 : -1;

                    // After a wrap the next item lies on the far side of the list, so the sign is
                    // flipped to keep the direction matching the step taken. Example: last item at
                    // Y=48 wrapping to the first at Y=0 gives Y=+1, flipped to -1.
                    if (bHadToLoop)
                        dir *= -1;
                }
            }
            return dir;
        }

        /// <summary>
        /// Retrieve the next element in the chosen direction
        /// </summary>
        /// <param name="i_bGoUp">Direction in which to search</param>
        /// <param name="i_bHadToLoop">true if we had to reach the end of the list</param>
        /// <returns></returns>
        private SelectionItem GetNextItem(bool i_bGoUp, out bool i_bHadToLoop)
        {
            i_bHadToLoop = false;
            SelectionItem item = SelectedItem;
            if (item != null)
            {
                int index = Selection;
                index += i_bGoUp ? -1 : 1;
                // Walks the list in one direction, wrapping at either end, and stops after a full
                // lap back at the current index, returning null if no other item is selectable.
                while (index != Selection)
                {
                    if (index < 0)
                    {
                        index = m_selectionItems.Count - 1;
                        i_bHadToLoop = true;
                    }
                    else if (index >= m_selectionItems.Count)
                    {
                        index = 0;
                        i_bHadToLoop = true;
                    }

                    if ((AllowSelectingDisabled || !m_selectionItems[index].Disabled) && !m_selectionItems[index].Hidden)
                        return m_selectionItems[index];

                    index += i_bGoUp ? -1 : 1;
                }
            }
            return null;
        }

        /// <summary>
        /// Pressed DOWN
        /// </summary>
        public override void PressedDown()
        {
            base.PressedDown();

            // Tries moving up first, then down, and picks whichever step lands on an item in the
            // pressed direction; neither moves if the list lies on the other axis.
            if (GetDirection(true).Y < 0)
                MoveUp();
            else if (GetDirection(false).Y < 0)
                MoveDown();
        }

        /// <summary>
        /// Pressed UP
        /// </summary>
        public override void PressedUp()
        {
            base.PressedUp();

            if (GetDirection(true).Y > 0)
                MoveUp();
            else if (GetDirection(false).Y > 0)
                MoveDown();
        }

        /// <summary>
        /// Pressed LEFT
        /// </summary>
        public override void PressedLeft()
        {
            base.PressedLeft();

            if (GetDirection(true).X < 0)
                MoveUp();
            else if (GetDirection(false).X < 0)
                MoveDown();

            if (SelectedItem != null)
                SelectedItem.PressedLeft();
        }

        /// <summary>
        /// Pressed RIGHT
        /// </summary>
        public override void PressedRight()
        {
            base.PressedRight();

            if (GetDirection(true).X > 0)
                MoveUp();
            else if (GetDirection(false).X > 0)
                MoveDown();

            if (SelectedItem != null)
                SelectedItem.PressedRight();
        }

        /// <summary>
        /// Pressed ACCEPT
        /// </summary>
        public override void Accept()
        {
            base.Accept();

            if (SelectedItem != null)
            {
                SelectedItem.Select();
            }
        }


        /// <summary>
        /// Update the base position according to the selection
        /// </summary>
        private void UpdateBasePosition()
        {
            if (MaxShownItems > 0 && Items.Count > 0)
            {
                // Count how many items we can display(SHOWN - AlreadyShown)
                int AlreadyDisplayed = 0;
                int ShownCount = 0;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (!Items[i].Hidden)
                    {
                        ShownCount++;
                        // Only non-hidden items between the base and the selection count, matching
                        // what Render actually draws.
                        if (i >= BasePosition && i < Selection)
                            AlreadyDisplayed++;
                    }
                }

                // effectiveOffset caps the margin at the item count so a short list still triggers
                // a base reset when the selection sits near the top.
                int effectiveOffset = Math.Min(Items.Count, OffsetList);
                // wentDown is true once the selection is within OffsetList visible items of the
                // bottom of the window. Example: MaxShownItems=5, OffsetList=1, 4 items displayed
                // above the selection scrolls down.
                bool wentDown = AlreadyDisplayed >= MaxShownItems - OffsetList;
                bool setBasePos = AlreadyDisplayed < effectiveOffset || wentDown;

                if (setBasePos)
                {
                    int baseIndex = Selection;
                    AlreadyDisplayed = 0;
                    // Scrolling down keeps OffsetList visible items below the selection; otherwise
                    // the selection is placed OffsetList from the top, leaving
                    // MaxShownItems-OffsetList-1 items below it.
                    int forward = wentDown ? OffsetList : MaxShownItems - OffsetList - 1;
                    int lastOffsetIndex = Selection;
                    for (int i = Selection + 1 ; i < Items.Count && forward > 0 ; ++i)
                    {
                        if (!Items[i].Hidden)
                        {
                            forward--;
                            lastOffsetIndex = i;
                        }
                    }
                    // Counts back MaxShownItems visible items from the last one that must be on
                    // screen; the first one reached becomes the new base.
                    for (int i = lastOffsetIndex; i >= 0 && AlreadyDisplayed < MaxShownItems; i--)
                    {
                        if (!Items[i].Hidden)
                        {
                            baseIndex = i;
                            AlreadyDisplayed++;
                        }
                    }

                    BasePosition = baseIndex;
                }
                else if (Selection < BasePosition + OffsetList)
                {
                    var realBasePosition = Selection;
                    int backward = OffsetList;
                    for (int i = realBasePosition - 1 ; i >= 0 && backward > 0 ; --i)
                    {
                        if (!Items[i].Hidden)
                        {
                            backward--;
                            realBasePosition = i;
                        }
                    }
                    BasePosition = realBasePosition;
                }
            }
        }

        /// <summary>
        /// Play the sound for changing cursor positions
        /// </summary>
        private void PlaySound()
        {
            if (MoveSound != SndID.Custom)
            {
                // SndID.Custom means no move sound.
                AudioManager.Singleton.PlaySound((int)(SndID)MoveSound);
            }
        }

        /// <summary>
        /// Check if the mouse overlaps any of the items
        /// </summary>
        /// <returns></returns>
        public bool IsMouseOverAnItem()
        {
            for (int i = 0; i < Items.Count; ++i)
            {
                if (Items[i].IsMouseOver(Position2D, Centered))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reset is called when we re-activate the menu control
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            ResetSelection();
        }

        /// <summary>
        /// Reset the selection at the top of the list
        /// </summary>
        public void ResetSelection()
        {
            BasePosition = 0;
            // Assigned directly first so the Selection setter computes a move of 0 (stepping +1)
            // instead of a jump from the old index.
            m_iSelectedItem = 0;
            Selection = 0;
            m_bChanged = false;
        }

        /// <summary>
        /// Render the MenuControl in game
        /// </summary>
        public override void Render()
        {
            base.Render();

            if (Visible)
            {
                // Update cursor position and render it
                if (Items.Count > 0 && Selection < Items.Count)
                    m_cursorAnim.SetPosition(CursorOffset + Position2D + Items[Selection].Position2D);

                // In editor mode the arrows are drawn even when every item fits, so they can be
                // positioned.
                if (m_scrollArrow != null && MaxShownItems > 0 && (MaxShownItems < Items.Count || ContextManager.Singleton.EditorMode))
                {
                    Renderer renderer = Renderer.Singleton;
                    Color color = renderer.ForcedTextColor.HasValue ? renderer.ForcedTextColor.Value : Color.White;
                    renderer.DrawTexture(m_scrollArrow, Vector2.Zero, Vector2.Zero, Position2D + m_vArrowUpPos, Vector2.Zero, color);
                    renderer.DrawTexture(m_scrollArrow, Vector2.Zero, Vector2.Zero, Position2D + m_vArrowDownPos, Vector2.Zero, 0, Vector2.Zero, SpriteEffects.FlipVertically, color, 0);
                }

                int numShownLoop = MaxShownItems > 0 ? MaxShownItems : Items.Count;
                int shown = 0;
                for (int i = BasePosition; shown < numShownLoop && i < Items.Count; i++)
                {
                    if (!Items[i].Hidden)
                    {
                        // Only the selected item, while the control is ready, focused and the item
                        // selectable, is drawn as highlighted.
                        Items[i].Render(Position2D, i == Selection && Ready && (AllowSelectingDisabled || !Items[i].Disabled) && IsMenuFocus, Centered);
                        shown++;
                    }
                }
                // Don't display the cursor if there's no item
                if (Ready && Items.Count > 0 && !AllHiddenOrDisabled() && IsMenuFocus)
                    m_cursorAnim.Render();
            }
        }

        /// <summary>
        /// Render the elements of the control in the editor
        /// </summary>
        public override void RenderEditor()
        {
            base.RenderEditor();

            // With no limit the editor preview shows two placeholder rows.
            int basePosition = MaxShownItems > 0 ? MaxShownItems : 2;
            Vector2 position = Position2D;
            m_cursorAnim.SetPosition(CursorOffset + Position2D);
            m_cursorAnim.Render();

            for (int i = 0; i < basePosition; ++i)
            {
                Renderer.Singleton.DrawTextAligned(0, position, "Item " + (i+1).ToString(), Color.White, Centered ? Renderer.Alignement.Centered : Renderer.Alignement.Left);
                position += Offset;
            }
            if (m_scrollArrow != null)
            {
                Vector2 size = new Vector2(m_scrollArrow.Width, m_scrollArrow.Height);
                position -= Position2D;
                m_vArrowDownPos = basePosition * Offset + new Vector2(m_vArrowOffset.X, -m_vArrowOffset.Y - size.Y);
                m_vArrowUpPos = m_vArrowOffset - Offset + new Vector2(0, -size.Y);
            }
        }

        public override Rectangle GetSelectionZone()
        {
            Vector2 size = Renderer.Singleton.MeasureString("TEST");
            Rectangle rect = new Rectangle((int)Position.X, (int)(Position.Y - size.Y), (int)Math.Max(40, MaxShownItems * Offset.X), (int)Math.Max(16, MaxShownItems * Offset.Y));

            return rect;
        }

        /// <summary>
        /// Refresh the positions of the elements in the list
        /// </summary>
        public void RefreshPositioning()
        {
            // Items are laid out relative to the first visible one, so items before the base get
            // negative offsets and are drawn off the window. Hidden items do not advance the
            // position after the base, but do before it, keeping the base at offset zero.
            Vector2 position = -(BasePosition * Offset);

            int numShownLoop = MaxShownItems > 0 ? MaxShownItems : Items.Count;
            int shown = 0;
            for (int i = 0; i < Items.Count; ++i)
            {
                Items[i].Position2D = position;
                if (!Items[i].Hidden)
                {
                    shown++;
                    position += Offset;
                }
                else if (i < BasePosition)
                    position += Offset;
            }

            if (m_scrollArrow != null)
            {
                Vector2 size = new Vector2(m_scrollArrow.Width, m_scrollArrow.Height);
                position -= Position2D;
                // The down arrow goes below the last shown row and the up arrow one row above the
                // first, both shifted by ArrowOffset and the texture height.
                m_vArrowDownPos = numShownLoop * Offset + new Vector2(m_vArrowOffset.X, -m_vArrowOffset.Y - size.Y);
                m_vArrowUpPos = m_vArrowOffset - Offset + new Vector2(0, -size.Y);
            }

            if (Items.Count > 0 && Selection < Items.Count)
                m_cursorAnim.SetPosition(CursorOffset + Position2D + Items[Selection].Position2D);
        }

        #endregion

        #region Events

        /// <summary>
        /// Tick the control
        /// </summary>
        /// <param name="i_fDeltaTime">Time since last Tick</param>
        public override void Tick(float i_fDeltaTime)
        {
            // Cleared before anything else, so Changed only reports moves made during this frame.
            m_bChanged = false;

            base.Tick(i_fDeltaTime);

			m_cursorAnim.Tick(i_fDeltaTime);

            // Make sure the current selection is not disabled
            if (IsMenuFocus && SelectedItem != null && !AllowSelectingDisabled && SelectedItem.Disabled && !AllHiddenOrDisabled())
                this.Selection++;

            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].Tick(Selection == i, i_fDeltaTime);
            }
        }
        #endregion
    }
}
