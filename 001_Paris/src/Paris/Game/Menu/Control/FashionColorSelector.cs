/*
 * Shows a grid of colour swatches, at most MaxWidth per row and MaxHeight rows, and moves a cursor
 * over it with the directional inputs, skipping cells whose LockState is Locked. SetColors fills
 * the grid from a player palette, and SetLockState supplies the per-cell lock states. Init loads
 * the two selector textures, whose size sets the cell size and spacing in Render and
 * GetSelectionZone. When NeedToAcceptToSelect is true, moving only shifts the cursor and Accept
 * commits the colour, which is drawn with a second marker; otherwise every move onto a new cell
 * raises Changed, which each Tick clears.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Game.Data;
using Paris.Engine.Types;

namespace Paris.Game.Menu.Control
{
    public class FashionColorSelector : Paris.Engine.MenuObject
    {
        #region Const

        private const string PREVIOUS_SELECTOR = "Menu\\FashionDesigner\\ColorSelector";
        private const string CURRENT_SELECTOR = "Menu\\FashionDesigner\\CurrentColorSelection";

        #endregion

        #region Members

        private bool m_bNeedToAcceptToSelect = true;

        private int m_iMaxWidth = 8;
        private int m_iMaxHeight = 2;
        private int m_iOffset = 8;
        List<Microsoft.Xna.Framework.Color> m_colors = new List<Microsoft.Xna.Framework.Color>();
        private Microsoft.Xna.Framework.Vector2 m_vColorPadding = Microsoft.Xna.Framework.Vector2.Zero;
        /// <summary>
        /// Cursor cell and last committed cell, both row-major indexes into m_colors. The committed
        /// cell changes only through SetPickedColor.
        /// </summary>
        private int m_iCurrentSelection = 0;
        private int m_iPreviousSelection = 1;

        private Microsoft.Xna.Framework.Graphics.Texture2D m_selectorTxt = null;
        private Microsoft.Xna.Framework.Graphics.Texture2D m_previousSelectorTxt = null;

        /// <summary>
        /// Indexed like m_colors; when it is null or shorter than the colour list, cells without an
        /// entry count as unlocked.
        /// </summary>
        private LockState[] m_lockStates = null;

        /// <summary>
        /// Set by a move or by SetPickedColor and cleared again in Tick, so Changed reports a
        /// change only until the next Tick.
        /// </summary>
        private bool m_bChanged = false;
        #endregion
        #region Properties

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Maximum number of colors on a row.")]
        public int MaxWidth
        {
            get { return m_iMaxWidth; }
            set { m_iMaxWidth = value; UpdateDebugColors(); }
        }
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Require pressing a button to select.")]
        public bool NeedToAcceptToSelect
        {
            get { return m_bNeedToAcceptToSelect; }
            set { m_bNeedToAcceptToSelect = value; }
        }

        public bool Changed { get { return m_bChanged; } }
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Maximum number of colors per column.")]
        public int MaxHeight
        {
            get { return m_iMaxHeight; }
            set { m_iMaxHeight = value; UpdateDebugColors(); }
        }
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Padding inside selector")]
        public Microsoft.Xna.Framework.Vector2 ColorPadding
        {
            get { return m_vColorPadding; }
            set { m_vColorPadding = value; }
        }
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Offset between colors")]

        public int ColorOffset
        {
            get { return m_iOffset; }
            set { m_iOffset = value; }
        }
        public int CurrentSelection { get { return m_iCurrentSelection; } }
        #endregion



        #region Methods
        public override void Init()
        {
            base.Init();
            ContextManager ctxtM = ContextManager.Singleton;
            // UpdateDebugColors acts only in editor mode, so in game the grid stays empty until
            // SetColors is called.
            UpdateDebugColors();
            // Both textures must be loaded before Render or GetSelectionZone run, because both
            // read their Width and Height.
            m_previousSelectorTxt = ctxtM.LoadContent<Microsoft.Xna.Framework.Graphics.Texture2D>(PREVIOUS_SELECTOR);
            m_selectorTxt = ctxtM.LoadContent<Microsoft.Xna.Framework.Graphics.Texture2D>(CURRENT_SELECTOR);
        }
        public override void Accept()
        {
            base.Accept();
            SetPickedColor(m_iCurrentSelection);
        }

        public void SetLockState(LockState[] i_lockStates) { m_lockStates = i_lockStates; }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            m_bChanged = false;
        }

        public override void PressedDown()
        {
            base.PressedDown();
            int oldPos = m_iCurrentSelection;
            // Moves one row down. Past the last colour it wraps to the top by subtracting the
            // colour count, and locked cells are skipped by stepping another row. For example,
            // with 8 columns and 16 colours, 11 steps to 19, which wraps to 3.
            m_iCurrentSelection += MaxWidth;

            while (m_iCurrentSelection >= m_colors.Count ||
                (m_lockStates != null && m_iCurrentSelection < m_lockStates.Length && m_lockStates[m_iCurrentSelection] == LockState.Locked))
            {
                if (m_iCurrentSelection >= m_colors.Count)
                    m_iCurrentSelection -= m_colors.Count;
                else m_iCurrentSelection += MaxWidth;
            }
            if (!NeedToAcceptToSelect && oldPos != m_iCurrentSelection)
                m_bChanged = true;
        }

        public override void PressedUp()
        {
            base.PressedUp();
            int oldPos = m_iCurrentSelection;
            // Above row 0 it jumps to the same column in the last row the grid size allows, then
            // climbs row by row while that cell is past the last colour or locked. For example,
            // with an 8x2 grid holding 12 colours, from cell 5 the jump gives 13, which is past
            // the end, so the cursor settles on 5.
            m_iCurrentSelection -= MaxWidth;

            while (m_iCurrentSelection < 0 || m_iCurrentSelection >= m_colors.Count ||
                (m_lockStates != null && m_iCurrentSelection < m_lockStates.Length && m_lockStates[m_iCurrentSelection] == LockState.Locked))
            {
                if (m_iCurrentSelection < 0)
                    m_iCurrentSelection = (oldPos % MaxWidth) + (MaxWidth * (MaxHeight - 1));
                else m_iCurrentSelection -= MaxWidth;
            }
            if (!NeedToAcceptToSelect && oldPos != m_iCurrentSelection)
                m_bChanged = true;
        }

        public override void PressedLeft()
        {
            base.PressedLeft();
            int oldPos = m_iCurrentSelection;
            bool bReadyToContinue = false;
            while (!bReadyToContinue)
            {
                // Steps left within the current row and wraps to that row's last cell. Integer
                // division truncates toward zero, so -1 / 8 is 0 and the row test misses a step
                // left from cell 0; the negative check covers that case. For example, from cell 8
                // the step gives 7, which lies in row 0, so the cursor wraps to 15.
                int oldY = m_iCurrentSelection / MaxWidth;
                m_iCurrentSelection--;
                int curY = m_iCurrentSelection / MaxWidth;
                if (m_iCurrentSelection < 0)
                    m_iCurrentSelection = MaxWidth - 1;
                else if (oldY != curY)
                    m_iCurrentSelection = ((oldY + 1) * MaxWidth) - 1;

                // A wrap into a short last row can land beyond the colours, so it is clamped to
                // the last one. For example, with 12 colours, left from 8 gives 15, which is
                // clamped to 11.
                if (m_iCurrentSelection >= m_colors.Count)
                    m_iCurrentSelection = m_colors.Count - 1;

                bReadyToContinue = m_iCurrentSelection < m_colors.Count && m_iCurrentSelection >= 0 &&
                    (m_lockStates == null || m_iCurrentSelection >= m_lockStates.Length
                    || m_lockStates[m_iCurrentSelection] != LockState.Locked);

            }
            if (!NeedToAcceptToSelect && oldPos != m_iCurrentSelection)
                m_bChanged = true;
        }

        public override void PressedRight()
        {
            base.PressedRight();
            int oldPos = m_iCurrentSelection;

            bool bReadyToContinue = false;
            while (!bReadyToContinue)
            {
                int oldY = m_iCurrentSelection / MaxWidth;
                m_iCurrentSelection++;
                int curY = m_iCurrentSelection / MaxWidth;
                // Steps right and wraps to the first cell of the same row when it leaves the row
                // or passes the last colour. For example, with 8 columns, 7 goes to 0; with 12
                // colours, 11 goes to 8.
                if (oldY != curY || (m_iCurrentSelection >= m_colors.Count))
                    m_iCurrentSelection = oldY * MaxWidth;

                bReadyToContinue = m_iCurrentSelection < m_colors.Count && m_iCurrentSelection >= 0 &&
                    (m_lockStates == null || m_iCurrentSelection >= m_lockStates.Length
                    || m_lockStates[m_iCurrentSelection] != LockState.Locked);

            }
            if (!NeedToAcceptToSelect && oldPos != m_iCurrentSelection)
                m_bChanged = true;
        }

        private void UpdateDebugColors()
        {
            if (ContextManager.Singleton.EditorMode)
            {
                m_colors.Clear();
                // Fills every grid cell with red, so the layout is visible in the editor before
                // any palette is set.
                for (int iCurrent = 0; iCurrent < m_iMaxHeight * m_iMaxWidth; ++iCurrent)
                    m_colors.Add(Microsoft.Xna.Framework.Color.Red);
            }
        }

        public void SetColors(PlayerType i_playerType)
        {
            m_colors.Clear();
            // Copies palette DisplayColors up to whichever is smaller, the palette length or the
            // grid capacity. For example, a 20-entry palette in an 8x2 grid yields 16 colours.
            for (int iCurrent = 0; iCurrent < PlayerPalettes.PALETTES[(int)i_playerType].Length && iCurrent < MaxHeight * MaxWidth; ++iCurrent)
            {
                m_colors.Add(PlayerPalettes.PALETTES[(int)i_playerType][iCurrent].DisplayColor);
            }
        }

        public void SetPickedColor(int i_newColor)
        {
            m_iCurrentSelection = i_newColor;
            m_iPreviousSelection = i_newColor;
            // Changed is raised even when the index is unchanged.
            m_bChanged = true;
        }
        public override void Render()
        {
            base.Render();
            Renderer render = Renderer.Singleton;

            // Each swatch is the selector texture's size shrunk by ColorPadding on every side and
            // shifted inward by the same amount. For example, a 16x16 texture with padding (2, 2)
            // draws 12x12 boxes starting 2 pixels in.
            Microsoft.Xna.Framework.Rectangle myRect = new Microsoft.Xna.Framework.Rectangle(
                (int)(Position2D.X + ColorPadding.X),
                (int)(Position2D.Y + ColorPadding.Y),
                m_selectorTxt.Width - (int)(ColorPadding.X * 2),
                m_selectorTxt.Height - (int)(ColorPadding.Y * 2));

            for (int iCurrent = 0; iCurrent < m_colors.Count; ++iCurrent)
            {
                // When locked, don't draw the color!
                if (m_lockStates == null || iCurrent >= m_lockStates.Length || m_lockStates[iCurrent] != LockState.Locked)
                {
                    render.DrawBox(myRect, m_colors[iCurrent]);
                }
                // Locked cells are skipped only for drawing, and the layout still advances past
                // them, so the other swatches keep their grid positions. After every MaxWidth
                // swatches, X returns to the first column and Y moves down one stride.
                if ((iCurrent + 1) % MaxWidth != 0)
                    myRect.X += ColorOffset + m_selectorTxt.Width;
                else
                {
                    myRect.X = (int)(Position2D.X + ColorPadding.X);
                    myRect.Y += ColorOffset + m_selectorTxt.Height;
                }
            }

            if (NeedToAcceptToSelect)
                render.DrawTexture(m_previousSelectorTxt, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Vector2.Zero,
                    GetSelectorPos(m_iPreviousSelection), Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Color.White);

            render.DrawTexture(m_selectorTxt, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Vector2.Zero,
                GetSelectorPos(m_iCurrentSelection), Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Color.White);

        }
        private Microsoft.Xna.Framework.Vector2 GetSelectorPos(int i_iPos)
        {
            Microsoft.Xna.Framework.Vector2 vPos = Position2D;
            // Turns a row-major index into a cell corner, using a stride of ColorOffset plus the
            // texture size. For example, index 11 with 8 columns, an offset of 8 and a 16-pixel
            // texture is column 3, row 1, so the corner is at (+72, +24).
            vPos.X += (ColorOffset + m_selectorTxt.Width) * (i_iPos % MaxWidth);
            vPos.Y += (ColorOffset + m_selectorTxt.Height) * (i_iPos / MaxWidth);

            return vPos;

        }
        public override Microsoft.Xna.Framework.Rectangle GetSelectionZone()
        {
            // Covers the full MaxWidth by MaxHeight grid, however many colours are filled,
            // including one trailing ColorOffset in each direction.
            return new Microsoft.Xna.Framework.Rectangle(
                        (int)((GameObject2d)this).Position.X,
                        (int)((GameObject2d)this).Position.Y,
                        MaxWidth * (ColorOffset + m_selectorTxt.Width),
                        MaxHeight * (ColorOffset + m_selectorTxt.Height));
        }
        #endregion
    }
}
