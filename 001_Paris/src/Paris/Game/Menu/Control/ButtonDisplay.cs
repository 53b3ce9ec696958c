/*
 * Draws a row of button prompts, each a gamepad glyph with an uppercased localized label. The row
 * is built right to left from a fixed screen point. ActiveButtons is a bit mask with one bit per
 * prompt. SetLocID stores each prompt's label under the index of its flag's bit, and Render walks
 * bits 0 to 21 in that order. Each active bit draws its label and glyph, then moves the cursor
 * left for the next prompt.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using Paris.Engine;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Engine.Graphics;
using static Paris.Engine.Graphics.ButtonRender;
using Paris.Game.Data;

namespace Paris.Game.Menu.Control
{
	public class ButtonDisplay
	{
		private const int MENU_BUTTON_OFFSET = 10;
		private static readonly Vector2 MENU_BUTTON_TEXT_OFFSET = new Vector2(ButtonControl.BUTTON_TEXT_OFFSET, 0.0f);
		private static readonly Vector2 MENU_BUTTON_TEXT_OFFSET_Y = new Vector2(0.0f, -12.0f);
		private static readonly Vector2 MENU_BUTTON_START = new Vector2(430.0f, 252.0f);


		int[] m_buttonLocID = null;

		GamePadButtonType m_buttonType = GamePadButtonType.Xbox360;
		public ButtonDisplay()
		{
			// One label slot per bit index 0 to 21; unset slots keep loc ID 0.
			m_buttonLocID = new int[22];
			for(int i=0;i<22;i++) m_buttonLocID[i] = 0;
		}
		public GamePadButtonType ButtonType
		{
			get { return m_buttonType; }
			set { m_buttonType = value; }
		}
		private MenuButtons m_activeButtons = 0;
		public MenuButtons ActiveButtons
		{
			get { return m_activeButtons; }
			set { m_activeButtons = value; }
		}
		public void SetLocID( MenuButtons i_button, LocID i_locID )
		{
			int i=(int)i_button;
			int j = 0;
			// The loop computes the index of the flag's highest set bit, e.g. flag 8 halves to 4,
			// 2, 1 and gives index 3. Flags 0 and 1 both map to index 0.
			while(i>1)
			{
				i /= 2;
				j++;
			}
			m_buttonLocID[(int)j] = (int)i_locID;
		}

		public void Render( )
		{
			Renderer renderer = Renderer.Singleton;

			Vector2 vCurPos = MENU_BUTTON_START;
			const int FONT_ID = 2;
			for(int i=0;i<22; i++)
			{
				// Bit i is drawn with glyph (BRButtons)i, so bit positions must match BRButtons
				// values. Lower bits are drawn first and therefore sit furthest right.
				if( ( (int)ActiveButtons & ( 1<<i) ) != 0 )
				{
					string sText = LocManager.Singleton.GetString( m_buttonLocID[i] ).ToUpper();
					// The label is right-aligned at the cursor, so its right edge sits at the
					// cursor; the cursor then moves left past the label, the gap and the glyph.
					renderer.DrawTextAligned(FONT_ID, vCurPos, sText, Color.White, Renderer.Alignement.Right );
					Vector2 vTextSize = renderer.MeasureString(FONT_ID, sText);
					vCurPos.X -= vTextSize.X;

					Vector2 vSize = renderer.ButtonRender.MeasureButton( ButtonType, (BRButtons)i, FONT_ID );
					vCurPos.X -= vSize.X + MENU_BUTTON_TEXT_OFFSET.X;

					// This centers the glyph against the label with truncation: text 12 high and
					// glyph 15 high gives (int)(-1.5) = -1, so the glyph is drawn 1 pixel lower.
					Vector2 vOffset = new Vector2(0, (int)((vTextSize.Y - vSize.Y)/2.0f));

					renderer.ButtonRender.Render( ButtonType, (BRButtons)i, FONT_ID, vCurPos - vOffset, Renderer.Alignement.Left, Color.White );

					vCurPos.X -= MENU_BUTTON_OFFSET;

				}
			}
		}
	}
}
