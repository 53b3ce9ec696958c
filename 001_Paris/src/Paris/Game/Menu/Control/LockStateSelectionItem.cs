/*
 * A menu item showing a localised name next to an animated icon that marks it as locked or newly
 * unlocked. Setting State chooses the icon animation and whether the item is disabled. Tick turns
 * JustUnlocked into Unlocked once the item is highlighted. The icon is drawn only while the item
 * is not selected, and the text's case follows the TextCase given at construction.
 */
using System;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.System.Localisation;
using Paris.Game.Data;
using Paris.Menu;

namespace Paris.Game.Menu.Control
{
    public class LockStateSelectionItem : SelectionItem
    {
        #region const
        /// <summary>
        /// The icon is drawn at the item position minus this offset, so positive values place it up
        /// and to the left of the text.
        /// </summary>
        static readonly Vector2 ITEM_ICON_OFFSET = new Vector2(12, 8);
        private const string STATE_ICON = "2d\\Animations\\Menu\\MenuItemIcon\\Menuitemicon";
        private const int ICON_ANIM_LOCKED = 0;
        private const int ICON_ANIM_UNLOCKED = 1;
        private const int ICON_ANIM_UNLOCKED_EXCLAIM = 6;
        #endregion
        #region members
        LocID m_name = LocID.Count;

        FontData.FontType m_font = FontData.FontType.Game;
        AnimatedObject2d m_stateIcon = new AnimatedObject2d();
        TextCase m_textCase = TextCase.Normal;
        Vector2 m_iconOffset = ITEM_ICON_OFFSET;

        bool m_autoResetState = true;

        Paris.Engine.LockState m_lockState = Paris.Engine.LockState.Unlocked;
        protected Color m_selectedColor = Color.White;
        protected Color m_unselectedColor = Color.White;
        protected Color m_disabledColor = Paris.Game.HUD.SubMenu.HUDSubMenu.TEXT_COLOR_GREYED;
        bool m_bShowExclamationOnUnlocked = false;
        #endregion
        #region properties
        public LocID Name { get { return m_name; } }
        #endregion

        #region constructor
        public LockStateSelectionItem(LocID i_text)
            : base()
        {
            m_name = i_text;
            // New items start Locked, so the lock animation shows and the item stays disabled
            // until State is set otherwise.
            State = Paris.Engine.LockState.Locked;
            m_stateIcon.AnimationSetPath = STATE_ICON;
        }

        /// <summary>
        /// Chains to the single-argument constructor first, so the Locked start and the icon path
        /// are applied before the font, colours and case are stored.
        /// </summary>
        public LockStateSelectionItem(LocID i_text, FontData.FontType i_font, Color l_selected, Color l_unselected, Color l_disabled, TextCase i_case) :
            this(i_text)
        {
            m_font = i_font;
            m_selectedColor = l_selected;
            m_unselectedColor = l_unselected;
            m_disabledColor = l_disabled;
            this.m_textCase = i_case;
        }

        #endregion

        public bool AutoResetState { get { return m_autoResetState; } set { m_autoResetState = value; } }
        public bool ShowExclaimOnUnlock { get { return m_bShowExclamationOnUnlocked; } set { m_bShowExclamationOnUnlocked = value; } }

        public Vector2 IconOffset { get { return m_iconOffset; } set { m_iconOffset = value; } }

        public Paris.Engine.LockState State
        {
            get { return m_lockState; }
            set
            {
                m_lockState = value;
                // Visibility and Disabled are reset before the switch, so no state keeps values
                // left by the previous one. Only Locked disables the item, and only Unlocked hides
                // the icon.
                m_stateIcon.Visible = true;
                Disabled = false;
                switch (m_lockState)
                {
                    case Paris.Engine.LockState.Unlocked:
                        m_stateIcon.Visible = false;
                        break;
                    case Paris.Engine.LockState.JustUnlocked:
                        // ShowExclaimOnUnlock is read only when the state is set, so change it
                        // before setting JustUnlocked.
                        m_stateIcon.CurrentAnimation = (ShowExclaimOnUnlock ? ICON_ANIM_UNLOCKED_EXCLAIM : ICON_ANIM_UNLOCKED);
                        break;
                    case Paris.Engine.LockState.Locked:
                        m_stateIcon.CurrentAnimation = ICON_ANIM_LOCKED;
                        Disabled = true;
                        break;
                }
            }
        }

        public override void Tick(bool i_bSelected, float i_fDeltaTime)
        {
            base.Tick(i_bSelected, i_fDeltaTime);
            // The first frame a JustUnlocked item is highlighted, it turns into Unlocked (seen) and
            // its icon goes away.
            if (AutoResetState && i_bSelected && State == Paris.Engine.LockState.JustUnlocked)
                State = Paris.Engine.LockState.Unlocked;
            m_stateIcon.Tick(i_fDeltaTime);
        }
        public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {
            base.Render(i_vPos, i_bSelected, i_bCentered);
            // Disabled takes priority over the selected colour.
            Color color = (Disabled) ? m_disabledColor : ((i_bSelected) ? m_selectedColor : m_unselectedColor);

            if (!i_bSelected && m_stateIcon.Visible)
            {
                m_stateIcon.SetPosition(i_vPos + Position2D - m_iconOffset);
                m_stateIcon.Render();
            }

            // The string is looked up on every render, so the current language is always used, and
            // the case conversion is applied after the lookup.
            String text = LocManager.Singleton.GetString((int)m_name);
            switch (m_textCase)
            {
                case TextCase.Lowercase:
                    text = text.ToLower();
                    break;
                case TextCase.Uppercase:
                    text = text.ToUpper();
                    break;
            }
            Renderer.Singleton.DrawTextAligned((int)m_font, i_vPos + Position2D, text, color,
                        (i_bCentered ? Renderer.Alignement.Centered : Renderer.Alignement.Left));
        }
    }
}
