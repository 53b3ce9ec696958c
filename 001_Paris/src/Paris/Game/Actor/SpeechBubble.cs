/*
 * Shows a timed speech bubble over a player. The text is either an item name or an upper-cased
 * localised line, centred in the bubble, with an arrow that points at the player. Init loads the
 * bubble animation and arrow texture and must run before Show, SetPosition or Render. Show starts
 * a countdown that Tick runs down, and SetPosition fits the bubble into the safe zone. Render
 * draws only while time remains, and item bubbles draw only for the player's own camera.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.System.Localisation;
using Paris.Game.Data;

namespace Paris.Game.Actor
{
    public class SpeechBubble
    {
        const string PICKUP_BUBBLE = "2d\\Animations\\Menu\\BubbleMaterial\\Bubblematerial";

        static readonly Vector2 BUBBLE_OFFSET = new Vector2(68f, 80f);
        /// <summary>
        /// Display time in the same units as the delta passed to Tick.
        /// </summary>
        const float DURATION = 1.5f;


        const string PIKCUP_BUBBLE_ARROW = "Menu\\Generic\\BubbleArrow";
        static readonly Vector2 BUBBLE_ARROW_OFFSET = new Vector2(0f, 23f);

        Texture2D m_pickupBubbleArrow = null;
        Vector2 m_vBubbleArrowPos = Vector2.Zero; 
        
        static readonly Vector2 TEXT_OFFSET = new Vector2(64f, 16f);
        static readonly Vector2 DROPSHADOW_OFFSET = new Vector2(1f, 1f);

        AnimatedObject2d m_bubble = new AnimatedObject2d();
        float m_fDisplayTimer = 0f;
        string m_text = "";
        /// <summary>
        /// Set for item pickups so that the name appears only on the picking player's own camera,
        /// and cleared for localised lines, which every camera shows.
        /// </summary>
        bool m_bRequireSelfCamera = false;

        #region Public

        public void Init()
        {
            m_bubble.AnimationSetPath = PICKUP_BUBBLE;
            m_bubble.Init();

            m_pickupBubbleArrow = ContextManager.Singleton.LoadContent<Texture2D>(PIKCUP_BUBBLE_ARROW);
        }

        public void Uninit()
        {
            m_bubble.Uninit();
        }

        public void Show(ItemType i_newPickupType)
        {
            m_text = ItemData.GetItemInfo(i_newPickupType).Name;
            m_fDisplayTimer = DURATION;
            m_bRequireSelfCamera = true;
        }

        public void Show(LocID i_newLocLine)
        {
            m_text = LocManager.Singleton.GetString((int)i_newLocLine).ToUpper();
            m_fDisplayTimer = DURATION;
            m_bRequireSelfCamera = false;
        }

        /// <summary>
        /// Ends the display at once by zeroing the timer that Render checks.
        /// </summary>
        public void Hide()
        {
            m_fDisplayTimer = 0f;
        }

        public void Tick(float i_fDeltaTime)
        {
            if (m_fDisplayTimer > 0f)
            {
                m_fDisplayTimer -= (float)i_fDeltaTime;
            }
        }

        /// <summary>
        /// Places the bubble up and to the left of the player by BUBBLE_OFFSET. When a safe zone is
        /// given, it clamps the bubble so the whole current frame stays inside it. The arrow's X
        /// follows the player but stays 3 units from the bubble's left edge and 11 from its right
        /// edge. For example, with a player at (300, 200) and a frame 136 wide, the bubble sits at
        /// (232, 120) and the arrow X is clamped to 235..357.
        /// </summary>
        public void SetPosition(Vector2 i_vPlayerPos, Rectangle i_safeZone)
        {
            Vector2 fPos = i_vPlayerPos - BUBBLE_OFFSET;

            if (!i_safeZone.IsEmpty)
            {
                fPos.X = ParisMath.Clamp(fPos.X, i_safeZone.X, i_safeZone.Right - m_bubble.CurrentFrame.rect.Width);
                fPos.Y = ParisMath.Clamp(fPos.Y, i_safeZone.Y, i_safeZone.Bottom - m_bubble.CurrentFrame.rect.Height);
            }

            m_vBubbleArrowPos = fPos + BUBBLE_ARROW_OFFSET;
            m_vBubbleArrowPos.X = ParisMath.Clamp(i_vPlayerPos.X, fPos.X + 3f, fPos.X + m_bubble.CurrentFrame.rect.Width - 11f);

            m_bubble.SetPosition(fPos);
        }

        /// <summary>
        /// The text is centred on TEXT_OFFSET inside the bubble by subtracting half the measured
        /// width, cut to a whole number. A black copy offset by one pixel is drawn under the white
        /// text as a drop shadow. The two copies use slightly different render priorities.
        /// </summary>
        public void Render(bool i_bRendereringSelfCamera, float i_fRenderPriority)
        {
            if (m_fDisplayTimer > 0 && (i_bRendereringSelfCamera || !m_bRequireSelfCamera))
            {
                m_bubble.Render(i_fRenderPriority);
                Renderer renderer = Renderer.Singleton;
                renderer.DrawTexture(m_pickupBubbleArrow, Vector2.Zero, Vector2.Zero, m_vBubbleArrowPos, Vector2.Zero, 0, Vector2.Zero, SpriteEffects.None, Color.White, i_fRenderPriority);
                Vector2 fMeasureString = new Vector2((int)(renderer.MeasureString(0, m_text).X / 2f), 0f);
                Vector2 fTextPos = TEXT_OFFSET + m_bubble.Position2D - fMeasureString;

                renderer.DrawText(0, fTextPos + DROPSHADOW_OFFSET, this.m_text, Color.Black, 1, i_fRenderPriority - 0.0009999999f);
                renderer.DrawText(0, fTextPos, this.m_text, Color.White, 1, i_fRenderPriority - 0.02f);
            }
        }

        #endregion
    }
}
