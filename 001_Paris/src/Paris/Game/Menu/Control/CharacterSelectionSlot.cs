/*
 * Draws one save-game slot in the character selection menu: a window texture, a slot number, the
 * player name, and, for existing games, a rank icon, rank name and play time. Assigning Save fills
 * the cached rank and play-time text from the save's state. Render draws from these cached values
 * every frame and shows a twin cursor when the slot is selected. Corrupt saves show a corrupt
 * label in place of the name and refuse selection. Disabled slots are drawn in greyed text.
 */
using System;

using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Context;
using Paris.Engine.Save;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Engine.Types;
using Paris.Engine.Menu.Control;

using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Paris.Game.Menu.Control
{
	public class CharacterSelectionSlot: SelectionItem
	{
		public const string BOX_TEXTURE = @"Menu\CharacterSelection\CharacterSlotWindow";
		public const string SELECTION_CURSOR = @"2d\Animations\Menu\CursorSaveGames\Cursorsavegames";

		private const string RANKICON = @"2d\Animations\Menu\RankIcon\Rankicon";

		public static readonly Vector2 SIZE = new Vector2(172, 64 );

		static readonly Vector2 NAMEEDIT_OFFSET = new Vector2(20, 18);
		static readonly Vector2 RANKNAME_OFFSET = new Vector2(20, 30);
		static readonly Vector2 PLAYTIME_OFFSET = new Vector2(20, 42);
		static readonly Vector2 VALUE_OFFSET = new Vector2(140, 0);
		static readonly Vector2 RANK_OFFSET = new Vector2(154,24);

		static readonly Vector2 SLOTNB_OFFSET = new Vector2(8, 18);
		static readonly Vector2 CURSOR_1_OFFSET = new Vector2(74 , 0);
		static readonly Vector2 CURSOR_2_OFFSET = new Vector2(74 , 44);


		AnimatedObject2d m_cursor = new AnimatedObject2d();
		Texture2D m_box = null;

		AnimatedObjectControl m_rank = new AnimatedObjectControl();

		SaveGame m_currentSave = null;


		string m_sTimePlayed = "";
		bool m_bNewGame = false;

		IntString m_slotID = new IntString();

		public CharacterSelectionSlot( int i_playerID, int i_slotID)
		{
			ContextManager manager = ContextManager.Singleton;

			m_box = manager.LoadContent<Texture2D>(BOX_TEXTURE);
			m_cursor.AnimationSetPath = SELECTION_CURSOR;

			m_rank.AnimationPath = RANKICON;

			// Each player gets three slots, numbered from 1: player 1, slot 2 gives 1*3 + 2 + 1 =
			// 6.
			m_slotID.Value = i_playerID*3 + i_slotID + 1;
		}

		public SaveGame Save
		{
			get{ return m_currentSave; }
			set
			{
				// For a loaded save, the rank icon is shown with the rank derived from its points
				// and the play time is formatted once. For a save that is only Ready, the name is
				// overwritten with the uppercased "new" text and the icon is hidden. A null save,
				// or one in neither state, leaves the previous icon visibility and time text
				// unchanged.
				m_currentSave = value;
				if( m_currentSave != null )
				{
					if(Save.Loaded )
					{

						m_rank.Visible = true;
						m_rank.Animator.CurrentAnimation = (int)PlayerSettings.GetRank( Save.m_iRankPoints );

						m_sTimePlayed = Paris.Game.Data.MissionInfo.ConvertTimeToString( Save.TimePlayed );
					}else if( Save.Ready )
					{


						m_currentSave.PlayerName = LocManager.Singleton.GetString( (int)LocID.mnuNew ).ToUpper();
						m_rank.Visible = false;
					}
				}
			}
		}

		public PlayerType PlayerType
		{
			// PlayerType, PlayerPalette and Name read and write the save directly, so they require
			// Save to be non-null.
			get{ return Save.m_playerType; }
			set{ Save.m_playerType = value; }
		}


		public byte PlayerPalette
		{
			get{ return Save.m_playerPalette; }
			set{ Save.m_playerPalette = value; }
		}


		public string Name
		{
			get { return Save.PlayerName; }
			set { Save.PlayerName = value; }
		}

		public bool NewGame
		{
			get { return m_bNewGame; }
			set { m_bNewGame = value; }
		}

		public override void Tick( bool i_bSelected, float i_fDeltaTime )
		{
			base.Tick (i_bSelected, i_fDeltaTime);


			m_rank.Tick( i_fDeltaTime );


			m_cursor.Tick(i_fDeltaTime);
		}


		public override void Select()
		{
			// A corrupt save cannot be selected; the base selection is skipped entirely.
			if( m_currentSave != null && Save.Corrupt ) return;
			base.Select ();
		}

		public override void Render( Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
		{
			Renderer r = Renderer.Singleton;
			// A forced color overrides the text colors below. At the end of Render it is reset to
			// null rather than to any earlier value.
			if( Disabled ) r.ForcedTextColor = HUDSubMenu.TEXT_COLOR_GREYED;


			base.Render (i_vPos, i_bSelected,i_bCentered);
			Vector2 vPos = i_vPos + this.Position2D;

			Rectangle clipRegion = new Rectangle((int)vPos.X, (int)vPos.Y,(int)SIZE.X , (int)SIZE.Y );

			r.DrawTexture(m_box, Vector2.Zero,Vector2.Zero,
				vPos,new Vector2(0),
				Color.White);


			r.DrawTextAligned( 0, vPos+SLOTNB_OFFSET, m_slotID.StringValue, HUDSubMenu.TEXT_COLOR_ORANGE, Renderer.Alignement.Left );

			// A new-game slot omits the rank icon, rank text and play time, and shows only the
			// number, the name and the cursor.
			if( !NewGame )
			{
				m_rank.Position2D = vPos + RANK_OFFSET;
				m_rank.Render();



				r.DrawTextAligned( 0, vPos + PLAYTIME_OFFSET + VALUE_OFFSET, m_sTimePlayed, HUDSubMenu.TEXT_COLOR, Renderer.Alignement.Right );
				r.DrawTextAligned( 0,vPos + PLAYTIME_OFFSET, LocUtils.GetText( LocID.mnuPlayTime ).ToUpper(), HUDSubMenu.TEXT_COLOR_YELLOW, Renderer.Alignement.Left );



				r.DrawTextAligned(0, vPos + RANKNAME_OFFSET, LocUtils.GetText(LocID.mnuRank).ToUpper(),
				                  HUDSubMenu.TEXT_COLOR_YELLOW, Renderer.Alignement.Left );


				// The rank name is looked up by the icon's current animation index, so animation
				// indices must line up with RANK_LOC_ID entries.
				r.DrawTextAligned(0, vPos + RANKNAME_OFFSET + new Vector2(124, 0), LocManager.Singleton.GetString( PlayerSettings.RANK_LOC_ID[m_rank.Animator.CurrentAnimation] ),
				                  HUDSubMenu.TEXT_COLOR, Renderer.Alignement.Right );
			}



			if( i_bSelected )
			{
				// The same cursor animation is drawn twice, at the top and bottom of the slot.
				m_cursor.SetPosition( vPos + CURSOR_1_OFFSET);

				m_cursor.Render();	

				m_cursor.SetPosition( vPos +  CURSOR_2_OFFSET);

				m_cursor.Render();
			}

			// Corrupt saves show the corrupt label where the player name would go; with no save
			// assigned, no name is drawn.
			if( m_currentSave != null && Save.Corrupt )
			{
				r.DrawTextAligned( 0, vPos + NAMEEDIT_OFFSET, LocManager.Singleton.GetString( (int)LocID.mnuCorrupt ), HUDSubMenu.TEXT_COLOR_YELLOW, Renderer.Alignement.Left );
			}else if( m_currentSave != null )
				r.DrawTextAligned( 0, vPos + NAMEEDIT_OFFSET, Save.PlayerName, HUDSubMenu.TEXT_COLOR_YELLOW, Renderer.Alignement.Left );

			if( Disabled ) r.ForcedTextColor = null;

		}


	}
}
