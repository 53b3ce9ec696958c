/*
 * Draws a gamepad button glyph followed by an optional localized label on one line, with
 * editor-exposed settings for font, color, case, shadow and alignment. GetWidth adds the label
 * width, the glyph width and a fixed 2-pixel gap. Render and GetSelectionZone use that width to
 * shift the start left for centered or right alignment. Render draws the label first and then the
 * glyph at the line's start, moved vertically so the two are centered against each other.
 */
using System;
using Paris.Engine;
using Paris.Engine.Graphics;
using static Paris.Engine.Graphics.ButtonRender;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;

using Paris.Game.Data;
using Paris.Menu;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
namespace Paris.Game.Menu.Control
{
	public class ButtonControl : MenuObject
	{
		public const int BUTTON_TEXT_OFFSET = 2;
		FontData.FontType m_font = FontData.FontType.Game;
		Color m_color = Color.White;
		/// <summary>
		/// LocID.Count works as "no text": the label is skipped and only the button counts toward
		/// the width.
		/// </summary>
		LocID m_locId = LocID.Count;
		Renderer.Alignement m_alignement = Renderer.Alignement.Left;
		/// <summary>
		/// Vector2.Zero disables the black drop shadow.
		/// </summary>
		Vector2 m_vDropShadow = Vector2.Zero;
		TextCase m_textCase = TextCase.Normal;
		BRButtons m_button = BRButtons.XBOX_A;
		GamePadButtonType m_buttonType = GamePadButtonType.Xbox360;

		public ButtonControl()
		{
		}
		[Engine.GameObjectAttributes( Engine.GameObjectAttributes.PropertyScope.Instance )]
		[global::System.ComponentModel.Category( "Instance" )]
		[global::System.ComponentModel.Description( "Draw text with this font." )]
		public FontData.FontType TextFont
		{
			get { return m_font; }
			set { m_font = value; }
		}
		[Engine.GameObjectAttributes( Engine.GameObjectAttributes.PropertyScope.Instance )]
		[global::System.ComponentModel.Category( "Instance" )]
		[global::System.ComponentModel.Description( "Offset of drop shadow. (0,0 to have none" )]
		public Vector2 DropShadowOffset
		{
			get { return m_vDropShadow; }
			set { m_vDropShadow = value; }
		}
		[Engine.GameObjectAttributes( Engine.GameObjectAttributes.PropertyScope.Instance )]
		[global::System.ComponentModel.Category( "Instance" )]
		[global::System.ComponentModel.Description( "Button to display." )]
		public BRButtons Button
		{
			get { return m_button; }
			set { m_button = value; }
		}
		[Engine.GameObjectAttributes( Engine.GameObjectAttributes.PropertyScope.Instance )]
		[global::System.ComponentModel.Category( "Instance" )]
		[global::System.ComponentModel.Description( "Affects rendering of text" )]
		public TextCase Case
		{
			get { return m_textCase; }
			set { m_textCase = value; }
		}
		[Engine.GameObjectAttributes( Engine.GameObjectAttributes.PropertyScope.Instance )]
		[global::System.ComponentModel.Category( "Instance" )]
		[global::System.ComponentModel.Description( "Text color." )]
		public Color TextColor
		{
			get { return m_color; }
			set { m_color = value; }
		}
		[Engine.GameObjectAttributes( Engine.GameObjectAttributes.PropertyScope.Instance )]
		[global::System.ComponentModel.Category( "Instance" )]
		[global::System.ComponentModel.Description( "Text to draw." )]
		public LocID Text
		{
			get { return m_locId; }
			set { m_locId = value; }
		}
		[Engine.GameObjectAttributes( Engine.GameObjectAttributes.PropertyScope.Instance )]
		[global::System.ComponentModel.Category( "Instance" )]
		[global::System.ComponentModel.Description( "Alignement of text." )]
		public Renderer.Alignement Alignement
		{
			get { return m_alignement; }
			set { m_alignement = value;	}
		}
		public GamePadButtonType ButtonType
		{
			get { return m_buttonType; }
			set { m_buttonType = value; }
		}
		public override void Render()
		{
			base.Render();


			Renderer r = Renderer.Singleton;
			float fWidth = GetWidth();

			Vector2 vPos = Position2D;
			
			switch(Alignement)
			{
				case Renderer.Alignement.Centered:
				{
					// Centered moves the start left by half the total width and Right by the whole
					// width, so the label and button always lay out left to right from vPos.
					vPos.X -= fWidth * 0.5f;
				}break;
				case Renderer.Alignement.Right:
				{
					vPos.X -= fWidth;
				}break;
			}

			Vector2 vButtonSize = r.ButtonRender.MeasureButton( r.ButtonRender.CurrentPadType, Button, (int)TextFont );

			Vector2 vButtonPos = vPos ;


			// The label starts after the glyph plus a BUTTON_TEXT_OFFSET gap; vButtonPos keeps the
			// line's start for the glyph.
			vPos.X += vButtonSize.X + BUTTON_TEXT_OFFSET ;

			Vector2 vTextSize = Vector2.Zero;




			if( Text != LocID.Count )
			{
				string sText = LocManager.Singleton.GetString( (int)Text );

				switch(Case)
				{
					case TextCase.Lowercase:
					{	sText = sText.ToLower(); break;	}
					case TextCase.Uppercase:
					{	sText = sText.ToUpper(); break; }
				}

				vTextSize = r.MeasureString(sText);
				if( DropShadowOffset != Vector2.Zero )
				{
					// The forced color is cleared only while the shadow is drawn, so the shadow
					// stays black even if a forced color is set, and it is restored afterwards for
					// the main text.
					Color? forcedColor = r.ForcedTextColor;
					r.ForcedTextColor = null;
					r.DrawTextAligned( (int)TextFont, vPos + DropShadowOffset, sText, Color.Black, Renderer.Alignement.Left );
					r.ForcedTextColor = forcedColor;
				}
				r.DrawTextAligned( (int)TextFont, vPos, sText, TextColor, Renderer.Alignement.Left );
	
			}

			

			// This centers the glyph vertically against the label, rounding up: text 12 high and
			// button 15 high gives ceil(-1.5) = -1, so the button is drawn 1 pixel lower. With no
			// label the text height is 0, which moves the glyph down by half its own height.
			Vector2 vButtonOffset = new Vector2(0, (int)global::System.Math.Ceiling((vTextSize.Y - vButtonSize.Y)/2.0f));

			r.ButtonRender.Render( r.ButtonRender.CurrentPadType, Button, (int)TextFont, vButtonPos - vButtonOffset, Renderer.Alignement.Left, TextColor );
		}
		/// <summary>
		/// Total width is label width plus glyph width plus the gap, e.g. 40 + 16 + 2 = 58. This
		/// measures the glyph with ButtonType, while Render measures it with the renderer's current
		/// pad type.
		/// </summary>
		public float GetWidth()
		{
			float fWidth = 0;
			if( m_locId != LocID.Count )
				fWidth = Renderer.Singleton.MeasureString( (int)TextFont,LocManager.Singleton.GetString( (int)Text) ).X;
			fWidth += Renderer.Singleton.ButtonRender.MeasureButton( ButtonType, Button, (int)TextFont).X + BUTTON_TEXT_OFFSET;
			return fWidth;
		}
		public override Rectangle GetSelectionZone()
		{
			float fWidth = GetWidth();

			Vector2 vTextSize = Vector2.Zero;
			if( m_locId != LocID.Count )
				vTextSize = Renderer.Singleton.MeasureString( (int)TextFont,LocManager.Singleton.GetString( (int)Text) );

			// The zone's top is Position.Y minus the label height, its height is the glyph height
			// and its width is GetWidth; a centered 58-wide control is then shifted left by
			// (int)29.0 = 29.
			Rectangle region = new Rectangle( (int)Position.X, (int)(Position.Y - vTextSize.Y), (int)fWidth, (int)Renderer.Singleton.ButtonRender.MeasureButton( ButtonType, Button, (int)TextFont).Y);
			switch(Alignement)
			{
				case Renderer.Alignement.Centered:
				{
					region.X -= (int)(fWidth * 0.5f);
				}break;
				case Renderer.Alignement.Right:
				{
					region.X -= (int)fWidth ;
				}break;
			}
			return region;
		}
	}
}
