/*
 * Menu element that scrolls a looping row of strings from right to left. Tick moves a shared
 * scroll position left by Speed times the delta time. Render draws messages one after another from
 * that position until the screen or camera width is filled, wrapping back to the first message.
 * Render also updates state: once a message has fully left the left edge, the start index advances
 * and the position moves right by that message's width plus the gap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Paris.Game.Data;
using Paris.Engine.Graphics;
using Paris.Engine.System.Localisation;
using Paris.Engine;
using Paris.Engine.Scene;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Paris.Menu
{
    public class TickerControl : MenuObject
    {
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Offset between messages.")]
        public float OffsetBetweenMessages
        {
            get { return m_fOffsetBetweenMessages; }
            set { m_fOffsetBetweenMessages = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Scroll speed of the text.")]
        public float Speed
        {
            get { return m_fSpeed; }
            set { m_fSpeed = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Text color.")]
        public Color TextColor
        {
            get { return m_color; }
            set { m_color = value; }
        }


        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Draw text with this font.")]
        public FontData.FontType TextFont
        {
            get { return m_font; }
            set { m_font = value; }
        }


        /// <summary>
        /// The list is used by reference, and Render indexes it directly, so it must not be null.
        /// An empty list stops both scrolling and drawing.
        /// </summary>
        public List<string> Items
        {
            get { return m_messages; }
            set { m_messages = value; }
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            if (m_messages.Count > 0)
            {
                m_fCurrentPos -= i_fDeltaTime * Speed;
                // Keeps the start index in range if the list was shortened since the last frame.
                if (m_iStartMessage >= m_messages.Count)
                    m_iStartMessage = 0;
            }
        }

        public override void Render()
        {
            base.Render();

            if (m_messages.Count > 0)
            {
                Renderer rend = Renderer.Singleton;
                // The visible width is the active scene's camera width, or the renderer's screen
                // width when no scene is active.
                float screenWidth = Scene2d.Active == null ? rend.ScreenSize.X : Scene2d.Active.CurrentCamera.Size.X;

		        Vector2 drawPos = Position2D;
		        // Only X follows the scroll position, rounded to whole pixels. Y stays at the
		        // control's own position.
		        drawPos.X = (float)Math.Round(m_fCurrentPos);

		        int curIndex = m_iStartMessage;

                while (drawPos.X < screenWidth)
                {
                    string testStr = m_messages[curIndex];
                    if (m_textCase == TextCase.Uppercase)
                        testStr = testStr.ToUpper();
                    else if( m_textCase == TextCase.Lowercase)
                        testStr = testStr.ToLower();

                    float offsetToAdd = rend.MeasureString((int)TextFont, testStr).X + OffsetBetweenMessages;

                    // Check if scrolled out of view
                    if (offsetToAdd + drawPos.X <= 0)
                    {
                        m_fCurrentPos += offsetToAdd;
                        ++m_iStartMessage;
                        if (m_iStartMessage >= m_messages.Count)
				            m_iStartMessage = 0;
                    }
                    else
                    {
                        rend.DrawText((int)TextFont, drawPos, testStr, TextColor);
                    }

		            drawPos.X += offsetToAdd;

		            ++curIndex;
		            if (curIndex >= m_messages.Count)
		            {
				        curIndex = 0;
		            }
                }
            }
        }

        /// <summary>
        /// Editor preview: repeats the placeholder text across the full width from X 0, without
        /// scrolling, using the current font, colour, case and gap.
        /// </summary>
        public override void RenderEditor()
        {
            base.RenderEditor();

            Renderer rend = Renderer.Singleton;

		    Vector2 drawPos = Position2D;
            drawPos.X = 0;

            float screenWidth = (Scene2d.Active == null ? rend.ScreenSize.X : Scene2d.Active.CurrentCamera.Size.X);

            string strInterrior = "Ticker Control";
            if (m_textCase == TextCase.Uppercase)
                strInterrior = strInterrior.ToUpper();
            else if (m_textCase == TextCase.Lowercase)
                strInterrior = strInterrior.ToLower();

		    while (drawPos.X < screenWidth)
		    {
			    rend.DrawText((int)TextFont, drawPos, strInterrior, TextColor);
			    drawPos.X += rend.MeasureString((int)TextFont, strInterrior).X + OffsetBetweenMessages;
		    }
        }

        private FontData.FontType m_font = FontData.FontType.Game;
        private float m_fSpeed = 10;
        private float m_fOffsetBetweenMessages = 12.5f;
        private Color m_color = Color.White;
        private TextCase m_textCase = TextCase.Normal;

        private List<string> m_messages = new List<string>();

        private int m_iStartMessage = 0;

        /// <summary>
        /// Left X of the message at m_iStartMessage. It becomes negative as the text scrolls and is
        /// pulled back by Render as messages leave.
        /// </summary>
        private float m_fCurrentPos = 0;
    }
}
