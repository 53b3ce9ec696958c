/*
 * Draws a two-column grid of ammunition-type percentages, each with its icon, for a menu. The
 * caller fills it in one of two ways: SetAmmoType loads current and, optionally, new values for
 * comparison, or SetAmmoTypeUpgrade(array) clears and loads upgrade values by type.
 * SetAmmoTypeUpgrade(primary, secondary) is then called to mark which types to highlight. Because
 * Clear and SetAmmoType both reset that highlight flag, the overload has to come after them.
 * Render reads the two value arrays, the compare flag and the highlight types to choose colours,
 * arrows and positions.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Types;
using Paris.Game.Data;
using Paris.Menu;

namespace Paris.Game.HUD.SubMenu
{

	/// <summary>
	/// This class is used to specify the ammonition display
	/// </summary>
	public class AmmunitionTypeControl : MenuObject
	{
		/// <summary>
		/// Sets a value indicating whether we are going to display zero values
		/// </summary>
		/// <value><c>false</c> will only draw ammo types with over 0% on screen.</value>
		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
		[global::System.ComponentModel.Category("Instance")]
		[global::System.ComponentModel.Description("Will only draw ammo types with over 0% on screen if false.")]
		public bool ShowZeroValues
		{
			get { return m_bShowZeroValues; }
			set { m_bShowZeroValues = value; }
		}

		/// <summary>
		/// Right edge for right-aligned values, relative to a row's top-left; its Y of 12 drops
		/// text below the icon.
		/// </summary>
		private static readonly Vector2 AMMUUPGRADE_VALUE_OFFSET = new Vector2( 96, 12 );
		/// <summary>
		/// X is the column width, used for the second-column shift and the selection width. Y is
		/// the row pitch of 12.
		/// </summary>
		private static readonly Vector2 AMMUUPGRADE_ITEM_OFFSET = new Vector2( 102, 12 );
		private static readonly Vector2 AMMUUPGRADE_ITEM_LIST_OFFSET = new Vector2( 0, 14 );
		
		/// <summary>
		/// Icon i here belongs to value slot i + 1, because Render skips slot 0 and reads
		/// m_ammunitionTexture[i-1].
		/// </summary>
		private static readonly String[] AMMU_TEXTURES =
		{
			"Menu\\Gunsmith\\Icon_AmmoType_Pierce",
			"Menu\\Gunsmith\\Icon_AmmoType_Bounce",
			"Menu\\Gunsmith\\Icon_AmmoType_Fragment",
			"Menu\\Gunsmith\\Icon_AmmoType_Large",
			"Menu\\Gunsmith\\Icon_AmmoType_Lead",
			"Menu\\Gunsmith\\Icon_AmmoType_Homing",
		};

		private const String ARROW = "Menu\\Gunsmith\\Icon_Arrow";

		/// <summary>
		/// Indexed by (int)AmmunitionType, seven slots. Slot 0 can be stored but Render never draws
		/// it.
		/// </summary>
		private IntString[]		m_ammunitionTypeValues		= new IntString[7] ;
		/// <summary>
		/// Candidate values used only when m_bCompare is set, to colour the change and draw the
		/// arrow.
		/// </summary>
		private IntString[]		m_newAmmunitionTypeValues	= new IntString[7] ;

		/// <summary>
		/// Constructor loads one icon per drawable slot, 1 to 6.
		/// </summary>
		private Texture2D[]		m_ammunitionTexture			= new Texture2D[6] ;

		private Texture2D		m_arrow						= null ;

		/// <summary>
		/// True only after SetAmmoType gets a non-null second array; Clear resets it.
		/// </summary>
		private bool			m_bCompare					= false ;
		private bool			m_bShowZeroValues			= true ;

		/// <summary>
		/// When false, the compare branch tints every icon yellow. The non-compare branch always
		/// tests primary and secondary, whatever this flag says.
		/// </summary>
		private bool			m_bShowAmmoType				= false ;
		private AmmunitionType	m_primaryAmmoType			= AmmunitionType.Standard ;
		private AmmunitionType	m_secondaryAmmoType			= AmmunitionType.Standard ;

		public AmmunitionTypeControl()
		{
			// get icons for stats
			ContextManager contextManager = ContextManager.Singleton;

			m_arrow = contextManager.LoadContent<Texture2D>( ARROW ) ;

			for( int i = 0 ; i < 6 ; ++i )
			{
				m_ammunitionTexture[i] = contextManager.LoadContent<Texture2D>( AMMU_TEXTURES[i] ) ;
			}
		}

		public override void Init()
		{
			base.Init();
			for( int i = 0 ; i < 7 ; ++i )
			{
				// Init must run before any setter or Render, since they dereference these
				// IntString objects. Both arrays use the "{0}%" format, so 40 shows as "40%".
				m_ammunitionTypeValues[i] = new IntString();
				m_ammunitionTypeValues[i].Format = "{0}%";
				m_newAmmunitionTypeValues[i] = new IntString();
				m_newAmmunitionTypeValues[i].Format = "{0}%";
			}
		}

		/// <summary>
		/// Each non-null array must hold at least 7 entries. A null i_stats leaves the current
		/// values as they were; a null l_newStats turns compare mode off.
		/// </summary>
		public void SetAmmoType( Int32[] i_stats, Int32[] l_newStats )
		{
			m_bCompare = (l_newStats != null);
			// A new stat set drops any earlier primary/secondary highlight, so
			// SetAmmoTypeUpgrade(primary, secondary) must follow if one is wanted.
			m_bShowAmmoType = false;
			for( int i = 0 ; i < 7 ; ++i )
			{
				if(i_stats!=null)	m_ammunitionTypeValues[i].Value = i_stats[i];
				if( m_bCompare )	m_newAmmunitionTypeValues[i].Value = l_newStats[i];
			}
		}

		public void SetAmmoTypeUpgrade( AmmunitionTypeUpgrade[] i_stats)
		{
			// Clear zeroes every slot first, so types missing from i_stats show 0%.
			Clear() ;

			if(i_stats!=null)
			{
				for(Int32 i=0; i< i_stats.Length; ++i)
				{
					// Each entry's type must cast below 7. If a type repeats, the last entry's
					// value wins.
					m_ammunitionTypeValues[(int)i_stats[i].AmmunitionType].Value = i_stats[i].UpgradeValue;
				}
			}
		}

		/// <summary>
		/// Sets only the highlight and leaves the values untouched.
		/// </summary>
		public void SetAmmoTypeUpgrade( AmmunitionType i_primaryAmmo, AmmunitionType i_secondaryAmmo )
		{
			m_bShowAmmoType = true;
			m_primaryAmmoType = i_primaryAmmo;
			m_secondaryAmmoType = i_secondaryAmmo;
		}

		public override Rectangle GetSelectionZone()
		{
			// With zero values shown the zone is 102+96 = 198 wide and 12*3 = 36 tall; otherwise
			// it is 96 by 24.
			return
				new Microsoft.Xna.Framework.Rectangle( (int)Position.X, (int)Position.Y,
													   (int)((ShowZeroValues ? AMMUUPGRADE_ITEM_OFFSET.X : 0.0f ) + AMMUUPGRADE_VALUE_OFFSET.X),
													   (int)AMMUUPGRADE_ITEM_OFFSET.Y * (ShowZeroValues ? 3 : 2 ) );
		}

		public void Clear()
		{
			m_bShowAmmoType = false;
			m_bCompare = false;
			for( int i = 0 ; i < 7 ; ++i )
			{
				m_ammunitionTypeValues[i].Value = 0;
				m_newAmmunitionTypeValues[i].Value = 0;
			}
			// Count is used as a highlight type after clearing, in place of any listed type.
			m_primaryAmmoType = AmmunitionType.Count;
			m_secondaryAmmoType = AmmunitionType.Count;
		}

		public override void Render()
		{
			base.Render();

			Renderer rendererSingleton = Renderer.Singleton;

			// Draw ammo Values
			Vector2 vStats = Position2D;
			int iNbValuesDrawn = 0;
			bool bColumnWrapped = false;
			for( int i = 1 ; i < 7 ; ++i )
			{				
				// After three drawn rows the cursor moves once to a second column, 102+2 = 104 to
				// the right, and back to the top. Rows that are skipped don't count toward the
				// three.
				if( iNbValuesDrawn == 3 && !bColumnWrapped )
				{
					bColumnWrapped = true;
					vStats.Y = Position.Y;	
					vStats.X += ( AMMUUPGRADE_ITEM_OFFSET.X + 2 ) ;
				}
					
				bool bWhiteText = false ;

				// && binds tighter than ||, so in editor mode zero values still draw, but only
				// while fewer than two rows have been drawn.
				if( ShowZeroValues == true || m_ammunitionTypeValues[i].Value != 0 || ContextManager.Singleton.EditorMode && iNbValuesDrawn < 2 ) 
				{	
					// In compare mode the current value turns white once the new value reaches
					// 100, even if the current value is lower.
					bWhiteText = ( m_newAmmunitionTypeValues[i].Value >= 100.0f ) ;

					if( m_bCompare || ContextManager.Singleton.EditorMode ) 
					{
						// display a compare value
						Color eTextColor = HUDSubMenu.TEXT_COLOR_RED ;
						ChangeType eChange = ChangeType.Worst ;
						// Example: current 50, new 75 gives green, Better and an upward arrow.
						// Equal values give the plain colour and no arrow. Anything else stays red
						// and Worst.
						if( m_ammunitionTypeValues[i].Value == m_newAmmunitionTypeValues[i].Value )
						{
							eTextColor = HUDSubMenu.TEXT_COLOR ;
							eChange = ChangeType.None ;
						}
						else if( m_ammunitionTypeValues[i].Value < m_newAmmunitionTypeValues[i].Value )
						{
							eTextColor = HUDSubMenu.TEXT_COLOR_GREEN ;
							eChange = ChangeType.Better ;
						}

						if( ContextManager.Singleton.EditorMode )
							eChange = (i%2)==1 ? ChangeType.Worst : ChangeType.Better;

						if( eChange != ChangeType.None )
						{
							// Override the text color if necessary
							if( rendererSingleton.ForcedTextColor.HasValue )
								eTextColor = rendererSingleton.ForcedTextColor.Value;

							// The same arrow texture serves both directions, flipped vertically
							// for Worst.
							rendererSingleton.DrawTexture( m_arrow, Vector2.Zero, Vector2.Zero, vStats + new Vector2( 56, 5 ), Vector2.Zero, 0.0f, Vector2.Zero, (eChange == ChangeType.Better ? SpriteEffects.None : SpriteEffects.FlipVertically), eTextColor, 1.0f );
							rendererSingleton.DrawTextAligned(0, vStats+AMMUUPGRADE_VALUE_OFFSET, m_newAmmunitionTypeValues[i].ToString(), eTextColor, Renderer.Alignement.Right);
						}
						// The current value is drawn in every compare case, left-aligned after the
						// icon. The forced colour does not apply to it.
						rendererSingleton.DrawTextAligned(0, vStats + new Vector2( 22, 12 ), m_ammunitionTypeValues[i].ToString(), bWhiteText ? HUDSubMenu.TEXT_COLOR : HUDSubMenu.TEXT_COLOR_GREYED, Renderer.Alignement.Left);

						Color m_imgColor = HUDSubMenu.TEXT_COLOR_YELLOW;
						if( m_bShowAmmoType )
							m_imgColor = ( i == (int)m_primaryAmmoType || i == (int)m_secondaryAmmoType ) ? HUDSubMenu.TEXT_COLOR_YELLOW : HUDSubMenu.TEXT_COLOR_GREYED ;

						// Override the text color if necessary
						if( rendererSingleton.ForcedTextColor.HasValue )
							m_imgColor = rendererSingleton.ForcedTextColor.Value;

						rendererSingleton.DrawTexture(m_ammunitionTexture[i-1], Vector2.Zero, Vector2.Zero, vStats + new Vector2(0, 2), Vector2.Zero, m_imgColor);
					}
					else
					{
						// Outside compare mode the white threshold uses the current value itself,
						// drawn right-aligned where the new value would go.
						bWhiteText = (m_ammunitionTypeValues[i].Value >= 100.0f);
						rendererSingleton.DrawTextAligned(0, vStats + AMMUUPGRADE_VALUE_OFFSET, m_ammunitionTypeValues[i].ToString(), bWhiteText ? HUDSubMenu.TEXT_COLOR : HUDSubMenu.TEXT_COLOR_GREYED, Renderer.Alignement.Right);

				 		Color m_imgColor = ( i == (int)m_primaryAmmoType || i == (int)m_secondaryAmmoType ) ? HUDSubMenu.TEXT_COLOR_YELLOW : HUDSubMenu.TEXT_COLOR_GREYED ;

						// Override the text color if necessary
						if( rendererSingleton.ForcedTextColor.HasValue )
							m_imgColor = rendererSingleton.ForcedTextColor.Value;

						rendererSingleton.DrawTexture(m_ammunitionTexture[i-1], Vector2.Zero, Vector2.Zero, vStats + new Vector2(0, 2), Vector2.Zero, m_imgColor);
					}
					
					iNbValuesDrawn++;
					// Only drawn rows move the cursor, so hidden zero rows leave no gaps.
					vStats.Y += AMMUUPGRADE_ITEM_OFFSET.Y;
				}
			}
		}
	}
}
