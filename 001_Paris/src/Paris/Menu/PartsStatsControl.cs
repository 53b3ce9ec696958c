/*
 * Menu panel that lists weapon part statistics, each held as a FloatString indexed by PartStats.
 * It can show current values alone, or current values against new values with coloured arrows.
 * Init must run before any SetStats call or Render, because it creates every FloatString and sets
 * their formats. One SetStats overload fills the panel from two knife items and switches it to a
 * two-stat knife layout; the other takes raw stat arrays. Both end in UpdateChangeType, whose
 * results Render passes to RenderStat. NewDisplayMode adds a grid of per-element values filled by
 * SetElementalStats.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using Paris.Game.Data;
using Paris.Engine.Graphics;
using Paris.Engine.System.Localisation;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Types;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Game.HUD.SubMenu;


namespace Paris.Menu
{
    public class PartsStatsControl : MenuObject
    {
        private const string ARROW = "Menu\\Gunsmith\\Icon_Arrow";
        /// <summary>
        /// Pixel offsets. In the classic layout the second column starts 108 to the right and rows
        /// are 13 apart. Values sit 93 right of their label, and in RenderStat the old value sits
        /// 26 right of the given position.
        /// </summary>
        private static readonly Vector2 STATS_LIST_OFFSET = new Vector2(108,13);
        private static readonly Vector2 STATS_VALUE_OFFSET = new Vector2(93, 0);
        private static readonly Vector2 NEWSTATS_ORIGINALVALUE_OFFSET = new Vector2(26, 0);
        
        /// <summary>
        /// The three stat arrays share PartStats indices: current values, values after the change,
        /// and the comparison result between them.
        /// </summary>
        private FloatString[]   m_partStats     = new FloatString[(int)PartStats.Count];
		private FloatString[]	m_newStats		= new FloatString[(int)PartStats.Count];
		private ChangeType[]	m_changeType	= new ChangeType[(int)PartStats.Count];
        
        private FloatString[]   m_oldElmStats   = new FloatString[(int)ElementalType.Count];
        private FloatString[]   m_newElmStats   = new FloatString[(int)ElementalType.Count];
        /// <summary>
        /// ElementalType.Count marks that no element is active. Any other value is the index that
        /// picks the element colour in Render.
        /// </summary>
        private ElementalType   m_activeElmType = ElementalType.Count;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Will display if the stat is better or worse.")]
        public bool ShowStatChange
        {
            get { return m_bShowStatChange; }
            set { m_bShowStatChange = value; }
        }
        
        protected static readonly Color TEXT_COLOR_RED = new Color(255,0,0);
        protected static readonly Color TEXT_COLOR = new Color(255,255,255);
        protected static readonly Color TEXT_COLOR_GREEN = new Color(0,255,111);
        protected static readonly Color TEXT_COLOR_YELLOW = new Color(253,255,166);

        [GameObjectAttributes( GameObjectAttributes.PropertyScope.Instance)]
		[Category( "Instance" )]
		[Description("Will display the stats horizontally.")]
		public bool NewDisplayMode
		{
			get { return m_bNewDisplayMode; }
			set { m_bNewDisplayMode = value; }
		}

		private bool m_bShowStatChange = false;
        public bool m_bNewDisplayMode = false;
        private bool m_bKnifeDisplay = false;

        private Texture2D m_arrow = null;

        /// <summary>
        /// The arrow texture is loaded once here and drawn, flipped or not, by RenderStat.
        /// </summary>
        public PartsStatsControl()
        {
            m_arrow = ContextManager.Singleton.LoadContent<Texture2D>(ARROW);
        }

        public override void Init()
        {
            base.Init();

            // Construct strings
            for(int i = 0 ; i < (int)PartStats.Count ; i++)
            {
                m_partStats[i] = new FloatString();
				m_newStats[i] = new FloatString();
            }
            for(int i = 0 ; i < (int)ElementalType.Count ; i++)
            {
                m_oldElmStats[i] = new FloatString();
                m_newElmStats[i] = new FloatString();
            }
            
            // SPD, RLD and WT take localized formats. ACC shows up to two decimals with a percent
            // sign, so 87.5 appears as "87.5%". Other stats keep the format a new FloatString has.
            m_partStats[(int)PartStats.SPD].Format = LocManager.Singleton.GetString((int)LocID.mnuSPDValue);
            m_partStats[(int)PartStats.RLD].Format = LocManager.Singleton.GetString((int)LocID.mnuRLDValue);
            m_partStats[(int)PartStats.ACC].Format = "{0:0.##}%";
            m_partStats[(int)PartStats.WT].Format = LocManager.Singleton.GetString((int)LocID.mnuWTValue);
            
			m_newStats[(int)PartStats.SPD].Format = LocManager.Singleton.GetString((int)LocID.mnuSPDValue);
			m_newStats[(int)PartStats.RLD].Format = LocManager.Singleton.GetString((int)LocID.mnuRLDValue);
			m_newStats[(int)PartStats.ACC].Format = "{0:0.##}%";
			m_newStats[(int)PartStats.WT].Format = LocManager.Singleton.GetString((int)LocID.mnuWTValue);
        }

        /// <summary>
        /// Stores elemental values truncated to whole numbers, so 12.7 is stored as 12. A null
        /// array fills that side with zeros. Non-null arrays must hold at least ElementalType.Count
        /// entries.
        /// </summary>
        public void SetElementalStats( float[] i_oldStats, float[] i_newStats, ElementalType i_activatedElementalType )
        {
            for(int i = 0 ; i < (int)ElementalType.Count ; i++)
            {
                m_oldElmStats[i].Value = (float)(i_oldStats == null ? 0 : (int)i_oldStats[i]);
                m_newElmStats[i].Value = (float)(i_newStats == null ? 0 : (int)i_newStats[i]);
            }
            m_activeElmType = i_activatedElementalType;
        }
        
        /// <summary>
        /// Knife variant. Loads both items' KnifeInfo and fills only POW, with damage truncated to
        /// an integer, and WT. It also turns on the knife layout for this control.
        /// </summary>
        public void SetStats( ItemType i_baseKnife, ItemType i_newKnife )
        {
            m_bKnifeDisplay = true;

            KnifeInfo kBase = ItemData.GetItemInfo<KnifeInfo>( i_baseKnife);
            KnifeInfo kNew = ItemData.GetItemInfo<KnifeInfo>( i_newKnife);
       
            m_partStats[(int)PartStats.POW].Value = (int)kBase.RawDamage;
            m_partStats[(int)PartStats.WT].Value = kBase.Weight;
            m_newStats[(int)PartStats.POW].Value = (int)kNew.RawDamage;
            m_newStats[(int)PartStats.WT].Value = kNew.Weight;

            float[] oldElmStats = new float[(int)ElementalType.Count];
            float[] newElmStats = new float[(int)ElementalType.Count];

            // Each side puts its elemental damage only at its own element's index and zero
            // everywhere else. The new knife's element becomes the highlighted one.
            for(int i = 0 ; i < (int)ElementalType.Count ; i++)
            {
                oldElmStats[i] = (i == (int)kBase.ElmType ? kBase.ELMDamage : 0.0f);
                newElmStats[i] = (i == (int)kNew.ElmType ? kNew.ELMDamage : 0.0f);
            }

            SetElementalStats( oldElmStats, newElmStats, kNew.ElmType);
			
            UpdateChangeType();
        }
        
        /// <summary>
        /// Compares each stat's new value with its current one. Identical display strings give
        /// None, so values that format the same, or that both show "--", count as no change.
        /// Otherwise the result is Better when the direction of change matches StatBiggerIsBetter,
        /// and Worst otherwise. For a stat where smaller is better, going from 2 to 3 gives true
        /// against false, so it stays Worst.
        /// </summary>
        private void UpdateChangeType()
        {
			for(int i = 0 ; i < (int)PartStats.Count ; i++)
			{
                m_changeType[i] = ChangeType.Worst;

                if (m_newStats[i].StringValue == m_partStats[i].StringValue)
                    m_changeType[i] = ChangeType.None;
                else if( (m_newStats[i].Value > m_partStats[i].Value) == ItemData.StatBiggerIsBetter((PartStats)i))
                {
                    m_changeType[i] = ChangeType.Better;
                }
			}
        }
        
        /// <summary>
        /// Gun variant. Copies as many entries as both i_stats and the panel hold. When i_newStats
        /// is given it is read at the same indices, so it must be at least that long. With null
        /// i_stats every current string is blanked and no element is active, while the new values
        /// are left as they were.
        /// </summary>
        public void SetStats( float[] i_stats, ElementalType i_elmType, float[] i_newStats, bool i_bSemiAuto)
        {
            if (i_stats != null)
            {
                for (int i = 0; i < i_stats.Length && i < m_partStats.Length ; i++)
                {
                    m_partStats[i].Value = i_stats[i];
					
					if(i_newStats != null)
					{
                    	m_newStats[i].Value = i_newStats[i];
					}
                }

                // The range value is used as an index into the range abbreviation table and is
                // replaced on screen by that localized abbreviation.
                m_partStats[(int)PartStats.RNG].StringValue = LocManager.Singleton.GetString(ItemData.GUNRANGEABBR_LOC_ID[(int)m_partStats[(int)PartStats.RNG].Value]);
                
                // For semi-automatic weapons the speed value is zeroed and displayed as "--".
                if( i_bSemiAuto == true)
                {
                    m_partStats[(int)PartStats.SPD].Value = 0;
                    m_partStats[(int)PartStats.SPD].StringValue = "--";
                }

				if(i_newStats != null)
				{
                	m_newStats[(int)PartStats.RNG].StringValue = LocManager.Singleton.GetString(ItemData.GUNRANGEABBR_LOC_ID[(int)m_newStats[(int)PartStats.RNG].Value]);

					if( i_bSemiAuto == true )
					{
						m_newStats[(int)PartStats.SPD].Value = 0;
						m_newStats[(int)PartStats.SPD].StringValue = "--";
					}
				}

                // Only the current stats decide the elemental row. With an element given and an
                // ELM value above 1, both sides show the element symbol followed by " +" and the
                // value. Otherwise the current side shows "--", the new side does too when
                // i_newStats is given, and no element is highlighted.
                if (i_elmType != ElementalType.Count && i_stats != null && i_stats[(int)PartStats.ELM] > 1.0f)
                {
                    m_partStats[(int)PartStats.ELM].Format = ItemData.ELEMENT_SYMBOL[(int)i_elmType] + " +{0}";
                    m_newStats[(int)PartStats.ELM].Format = ItemData.ELEMENT_SYMBOL[(int)i_elmType] + " +{0}";
                    m_activeElmType = i_elmType;
                }
                else
                {
                    m_partStats[(int)PartStats.ELM].StringValue = "--";
                    if (i_newStats != null)
                        m_newStats[(int)PartStats.ELM].StringValue = "--";
                    m_activeElmType = ElementalType.Count;
                }
            }
            else
            {
                foreach (FloatString fs in m_partStats)
                {
                    fs.StringValue = "";
                }
                m_activeElmType = ElementalType.Count;
            }

			UpdateChangeType();
        }

        /// <summary>
        /// The box starts one text height above Position, measured using the sample "TEST". The
        /// horizontal layout uses a fixed 198 by 105 area. The classic layout is 93 + 108 = 201
        /// wide and four 13-pixel rows, so 52 high.
        /// </summary>
        public override Rectangle GetSelectionZone()
        {
            Vector2 v2Size = Renderer.Singleton.MeasureString("TEST");
            
            if(NewDisplayMode)
                return new Rectangle((int)Position.X, (int)(Position.Y - v2Size.Y), 198, 105);
            else return new Rectangle((int)Position.X, (int)(Position.Y - v2Size.Y), (int)STATS_VALUE_OFFSET.X + (int)STATS_LIST_OFFSET.X, (int)(4 * STATS_LIST_OFFSET.Y));
        }

        public override void Render()
        {
            base.Render();
			
            Renderer rend = Renderer.Singleton;

            // The knife layout shifts the list by (34,52), and the horizontal layout shifts it 78
            // to the right.
            Vector2 drawPos = Position2D;
            if (m_bKnifeDisplay)
            {
                drawPos.X += 34;
                drawPos.Y += 52;
            }
            else if (NewDisplayMode)
			    drawPos.X += 78;
			
        	int iRenderedStatIndex = 0;

            int count = (int)PartStats.Count;
			for (int i = 0 ; i < count ; i++)
			{	
			    // The horizontal layout skips ELM here because elements get their own grid below.
			    // The knife layout shows only POW and WT.
			    if (NewDisplayMode && i == (int)PartStats.ELM) // don't show elemental
					continue;
                if (m_bKnifeDisplay &&
                    (i != (int)PartStats.POW
                        && i != (int)PartStats.WT))
					continue;

				// In the classic layout, the fifth stat drawn starts a second column back at the
				// top, 108 pixels to the right.
				if( !NewDisplayMode && iRenderedStatIndex == 4)
				{
					drawPos = Position2D;
                    drawPos.X += STATS_LIST_OFFSET.X;
				}
				
				rend.DrawText( 0, drawPos, LocManager.Singleton.GetString(ItemData.STATS_LOC_ID[i]), TEXT_COLOR_YELLOW );

				if (ShowStatChange)
				{
					if (NewDisplayMode)
					{

						// In the editor, the comparison results are overwritten with an
						// alternating pattern, odd indices Better and even indices Worst, which
						// shows both arrow styles. This replaces the values from UpdateChangeType.
						if( ContextManager.Singleton.EditorMode )
						{
							m_changeType[i] = (i % 2 == 1) ? ChangeType.Better : ChangeType.Worst;
						}

						RenderStat(drawPos, m_partStats[i].ToString(), m_newStats[i].ToString(), m_changeType[i], 95);

					}
					else
					{
						// With ShowStatChange on, the classic layout draws only the new value,
						// right-aligned 93 to the right of the label, with no arrow.
						rend.DrawTextAligned( 0, drawPos + new Vector2( STATS_VALUE_OFFSET.X,0), m_newStats[i].ToString(), TEXT_COLOR, Renderer.Alignement.Right);
					}
				}
				else
				{
					Color valueTextColor = TEXT_COLOR;
					// The ELM value takes the active element's colour. All other values are white.
					if (i == (int)PartStats.ELM && m_activeElmType != ElementalType.Count)
						valueTextColor = ItemData.ELMDMG_COLOR[(int)m_activeElmType];

					rend.DrawTextAligned( 0, drawPos + STATS_VALUE_OFFSET, m_partStats[i].ToString(), valueTextColor, Renderer.Alignement.Right);
				}

				// Rows step 11 pixels in the horizontal layout and 13 in the classic one.
				drawPos.Y += NewDisplayMode ? 11 : STATS_LIST_OFFSET.Y;
				iRenderedStatIndex++;
			}

		    if (NewDisplayMode)
		    {
			    // Print elemental showcase

			    drawPos = Position2D;
			    // The element grid starts 86 below Position and places two entries per row. Index
			    // i goes to x = (i % 2) × 102 and y = (i / 2) × 11, so index 3 lands at (102, 11).
			    drawPos.Y += 86;

			    for (int i = 0 ; i < (int)ElementalType.Count ; i++)
			    {
                    ChangeType eChange = ChangeType.Worst;

				    // Differences under 0.1 count as no change. Since the stored values are whole
				    // numbers, this means equal values.
				    if( Math.Abs( m_newElmStats[i].Value - m_oldElmStats[i].Value ) < 0.1f )
				    {
					    eChange = ChangeType.None;
				    }
				    else if ( m_newElmStats[i].Value > m_oldElmStats[i].Value )
				    {
					    eChange = ChangeType.Better;
				    }

				    Vector2 resPos = new Vector2((i % 2) * 102, (i / 2) * 11);
				    // Only the active element's symbol is coloured; the rest are greyed.
				    rend.DrawText(0, drawPos + resPos, ItemData.ELEMENT_SYMBOL[i],
						    (i == (int)m_activeElmType ? ItemData.ELMDMG_COLOR[i] : HUDSubMenu.TEXT_COLOR_GREYED));

                    if (ContextManager.Singleton.EditorMode)
                    {
                        eChange = (i % 2 == 1) ? ChangeType.Better : ChangeType.Worst;
                    }

                    RenderStat(drawPos + resPos + new Vector2(-4, 0), m_oldElmStats[i].ToString(), m_newElmStats[i].ToString(), eChange, 74);
			    }
		    }
        }
		
		/// <summary>
		/// Draws one comparison: the old value greyed on the left and, unless there is no change,
		/// an arrow centred in the i_iWidth span and the new value right-aligned at its end. The
		/// arrow is drawn unflipped for Better and flipped vertically for Worst. Its colour is
		/// green or red, or the renderer's forced text colour when one is set. With width 95 and an
		/// arrow 16 wide, integer division places the arrow (95 - 16) / 2 = 39 pixels in, 7 above
		/// the text line.
		/// </summary>
		private void RenderStat( Vector2 i_vPos, string i_sOldStat, string i_sNewStat, ChangeType i_change, int i_iWidth )
		{
			Renderer r = Renderer.Singleton;
			r.DrawTextAligned(0, i_vPos + NEWSTATS_ORIGINALVALUE_OFFSET, i_sOldStat, HUDSubMenu.TEXT_COLOR_GREYED, Renderer.Alignement.Left);
			
			Color arrowColor = TEXT_COLOR_RED;
			if( i_change == ChangeType.None )
				arrowColor = TEXT_COLOR;
			else if( i_change == ChangeType.Better )
                arrowColor = TEXT_COLOR_GREEN;

			if(i_change != ChangeType.None)
			{
                if( r.ForcedTextColor.HasValue == true )
                    arrowColor = r.ForcedTextColor.Value;

                r.DrawTexture(m_arrow, Vector2.Zero, Vector2.Zero, i_vPos + NEWSTATS_ORIGINALVALUE_OFFSET + new Vector2((i_iWidth - m_arrow.Width) / 2, -7), Vector2.Zero, 0.0f, Vector2.Zero,
					(i_change == ChangeType.Better ? SpriteEffects.None : SpriteEffects.FlipVertically), arrowColor, 1.0f);
				
				r.DrawTextAligned(0, i_vPos + NEWSTATS_ORIGINALVALUE_OFFSET + new Vector2(i_iWidth,0), i_sNewStat, arrowColor, Renderer.Alignement.Right);
			}
		}

        public override void RenderEditor()
        {
            base.RenderEditor();
        }
    }
}
