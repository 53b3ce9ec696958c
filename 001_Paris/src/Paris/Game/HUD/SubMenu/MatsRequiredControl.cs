/*
 * Lists up to four material requirements for an item, each with its localised name, the amount
 * owned and the amount needed. SetRequirements copies the non-zero requirements and the inventory
 * quantities into fixed slots; Render then draws them under a "materials" header. Clear only hides
 * rows by resetting the count, so the slot values are kept until the next SetRequirements.
 * RenderEditor draws four placeholder rows for layout.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.Engine.System.Localisation;
using Paris.Engine.Types;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.System.FSM;

namespace Paris.Game.HUD.SubMenu
{
	public class MatsRequiredControl : MenuObject
	{
		/// <summary>
		/// X positions of the right edges of the needed and owned numbers; owned ends 18 pixels
		/// before needed.
		/// </summary>
		private static readonly Vector2 MATERIALS_LIST_NEEDED_OFFSET = new Vector2(158, 0);
		private static readonly Vector2 MATERIALS_LIST_OWNED_OFFSET = new Vector2(140, 0);
		private static readonly Vector2 MATERIALS_LIST_START_OFFSET = new Vector2( 0, 18 );
		private static readonly Vector2 MATERIALS_LIST_ITEM_OFFSET = new Vector2(0, 12);

		protected static readonly Color TEXT_COLOR = new Color( 255, 255, 255 );
		protected static readonly Color TEXT_COLOR_GREYED = new Color( 115, 115, 115 );
		protected static readonly Color TEXT_COLOR_GREEN = new Color( 0, 255, 111 );	
		protected static readonly Color TEXT_COLOR_RED = new Color( 255, 0, 0 );			
		protected static readonly Color TEXT_COLOR_ORANGE = new Color( 255, 166, 0 );			

		/// <summary>
		/// Owned values use the "{0}/" format, so with needed drawn after them a row reads like
		/// "1/" then "3".
		/// </summary>
		private IntString[] m_requiredMatsOwned = new IntString[4] ;
		private IntString[] m_requiredMatsNeeded = new IntString[4] ;
		private ItemType[] m_matType = new ItemType[4];

		private Vector2 m_vPosition = Vector2.Zero;
		/// <summary>
		/// Number of filled slots, 0 to 4; only these rows are drawn.
		/// </summary>
		private Int32 m_iRequiredMatsCount = 0;

		#region Core Methods
		public MatsRequiredControl()
		{
			
		}

		public override void Init()
		{
			base.Init();
			for( int i = 0 ; i < 4 ; ++i )
			{
				m_requiredMatsNeeded[i] = new IntString() ;
				m_requiredMatsOwned[i] = new IntString() ;
				m_requiredMatsOwned[i].Format = "{0}/";
			}
		}

		public void Clear()
		{
			m_iRequiredMatsCount = 0;
		}

		public override Rectangle GetSelectionZone()
		{
			// Covers the owned column, 140 wide, by four 12-pixel rows, 48 tall.
			return new Microsoft.Xna.Framework.Rectangle( (int)Position.X, (int)Position.Y, (int)MATERIALS_LIST_OWNED_OFFSET.X, (int)MATERIALS_LIST_ITEM_OFFSET.Y * 4 ) ;
		}

		public void SetRequirements(MaterialRequirement[] i_mats, Inventory i_inventory)
		{
			m_iRequiredMatsCount = 0;
			if (i_mats != null)
			{
				// The slot count caps the loop, so requirements past the fourth non-zero one are
				// dropped. Example: counts [2,0,3] fill slot 0 with 2 and slot 1 with 3, a count
				// of 2.
				for (int i = 0; m_iRequiredMatsCount < 4 && i < i_mats.Length; ++i)
				{
					// Entries with a zero count are skipped and later ones are packed into the
					// next free slot.
					if (i_mats[i].Count > 0)
					{
						int iSlot = m_iRequiredMatsCount;
						m_matType[iSlot] = i_mats[i].MaterialType ;
						m_requiredMatsNeeded[iSlot].Value = i_mats[i].Count;
						// i_inventory is dereferenced only here, so it may be null only when no
						// entry has a positive count. The material type indexes ItemQty directly.
						m_requiredMatsOwned[iSlot].Value = (i_inventory.ItemQty[(int)i_mats[i].MaterialType]);
						m_iRequiredMatsCount++;
					}
				}
			}
		}

		public override void Render()
		{
			base.Render();
			
			Renderer rendererSingleton = Renderer.Singleton;

			// the material list
			rendererSingleton.DrawText(0, Position2D, LocManager.Singleton.GetString((int)LocID.mnuMaterials), TEXT_COLOR_ORANGE);	
			// Draw Material Requirement
			Vector2 vPosMats = Position2D + MATERIALS_LIST_START_OFFSET;
			for (int i=0; i<m_iRequiredMatsCount; ++i)
			{
				Color vTextCol = TEXT_COLOR ;
				// A row is greyed when owned is below needed. Example: owned 1 and needed 3 grey
				// the name and "1/", while the needed value stays white.
				if( m_requiredMatsNeeded[i].Value > m_requiredMatsOwned[i].Value )
				{
					vTextCol = TEXT_COLOR_GREYED ;
				}

				ItemInfo infos = ItemData.GetItemInfo(m_matType[i]) ;

				rendererSingleton.DrawText( 0, vPosMats, LocManager.Singleton.GetString(infos.NameLocID), vTextCol);
				rendererSingleton.DrawTextAligned( 0, vPosMats + MATERIALS_LIST_OWNED_OFFSET, m_requiredMatsOwned[i].ToString(), vTextCol, Renderer.Alignement.Right);
				rendererSingleton.DrawTextAligned(0, vPosMats + MATERIALS_LIST_NEEDED_OFFSET, m_requiredMatsNeeded[i].ToString(), TEXT_COLOR, Renderer.Alignement.Right);
				vPosMats.Y += MATERIALS_LIST_ITEM_OFFSET.Y;
			}
		}

		public override void RenderEditor()
		{
			base.RenderEditor();

			Renderer rendererSingleton = Renderer.Singleton;

			// Draw Material Requirement
			Vector2 vPosMats = Position2D + MATERIALS_LIST_START_OFFSET;
			// Draws all four slots with placeholder text, whatever m_iRequiredMatsCount holds, so
			// the editor shows the full footprint.
			for (int i = 0; i < 4; ++i)
			{
				Color vTextCol = TEXT_COLOR;
				rendererSingleton.DrawText(0, vPosMats, LocManager.Singleton.GetString((int)LocID.mnuNone), vTextCol);
				rendererSingleton.DrawTextAligned(0, vPosMats + MATERIALS_LIST_NEEDED_OFFSET, "0", vTextCol, Renderer.Alignement.Right);
				rendererSingleton.DrawTextAligned( 0, vPosMats + MATERIALS_LIST_OWNED_OFFSET, "0/", vTextCol, Renderer.Alignement.Right);
				vPosMats.Y += MATERIALS_LIST_ITEM_OFFSET.Y;
			}
		}

		#endregion
	}
}
