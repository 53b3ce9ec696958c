/*
 * A menu entry for one voice-chat participant, identified by a network id byte. Selecting it
 * toggles that participant's mute in the audio manager, and Tick switches the icon between two
 * animations depending on whether they are speaking. Render greys both the icon and the text when
 * the participant is muted or the entry is disabled.
 */
using Microsoft.Xna.Framework;

using Paris;
using Paris.Game;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;
using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Audio;
using Paris.Engine.System.Localisation;


namespace Paris.Game.Menu.Control
{
	/// <summary>
	/// Player voice chat mute selection item
	/// </summary>
    public class PlayerMuteSelectionItem : SelectionItem
    {
        /// <summary>
        /// The negative x places the icon 120 px to the right of the text origin and 8 px above it.
        /// </summary>
        static readonly Vector2 ITEM_ICON_OFFSET = new Vector2(-120, 8);
        const string STATE_ICON = "2d\\Animations\\Menu\\VoiceChatIcon\\Voicechaticon";

        string m_name = "";
        AnimatedObject2d m_stateIcon = new AnimatedObject2d();

        protected Color m_selectedColor  = HUDSubMenu.TEXT_COLOR_YELLOW;
        protected Color m_disabledColor = HUDSubMenu.TEXT_COLOR_GREYED;
        FontData.FontType m_font = FontData.FontType.Game;
        Vector2 m_iconOffset = ITEM_ICON_OFFSET;

        /// <summary>
        /// Id 255 makes Render draw a fixed localized string instead of the name.
        /// </summary>
        byte m_netId = 255;

        public PlayerMuteSelectionItem(string i_text, byte i_netID)
            : base()
        {
            m_name = i_text;
            m_netId = i_netID;
            m_stateIcon.AnimationSetPath = STATE_ICON;
        }

        public Vector2 IconOffset
        {
            get { return m_iconOffset; }
            set { m_iconOffset = value; }
        }

        /// <summary>
        /// The base call runs any selection callback first, so the callback sees the mute state
        /// from before the toggle.
        /// </summary>
        public override void Select()
        {
            base.Select();
            AudioManager.Singleton.SetMuted(m_netId, !AudioManager.Singleton.IsMuted(m_netId));
                
        }

        public override void Tick(bool i_bSelected, float i_fDeltaTime)
        {
            base.Tick(i_bSelected, i_fDeltaTime);

            // Re-evaluated every tick: animation 1 while the participant is speaking, 0 otherwise.
            m_stateIcon.CurrentAnimation = AudioManager.Singleton.IsSpeaking(m_netId) ? 1 : 0;

            m_stateIcon.Tick(i_fDeltaTime);
        }


        public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {
            base.Render(i_vPos, i_bSelected, i_bCentered);

            // When active, the icon is yellow and the text white; muting or disabling greys both.
            bool isMuted = Disabled || AudioManager.Singleton.IsMuted(m_netId);

            Color currentColor = isMuted ? m_disabledColor : m_selectedColor;
            Color currentTextColor = isMuted ? m_disabledColor : Color.White;
            if( m_stateIcon.Visible )
            {
				m_stateIcon.SetPosition( i_vPos + Position2D - m_iconOffset );
				m_stateIcon.AnimColor = currentColor;
                m_stateIcon.Render();
            }

            if (m_netId == 255)
                Renderer.Singleton.DrawTextAligned((int)m_font, i_vPos + Position2D, LocManager.Singleton.GetString(3883), currentTextColor, i_bCentered ? Renderer.Alignement.Centered : Renderer.Alignement.Left);
            else
                Renderer.Singleton.DrawTextAligned((int)m_font, i_vPos + Position2D, m_name, currentTextColor, i_bCentered ? Renderer.Alignement.Centered : Renderer.Alignement.Left);
        }
    }
}
