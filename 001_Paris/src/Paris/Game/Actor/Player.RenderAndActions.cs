/*
 * Runs the player's per-frame presentation and action rules: liquid splash effects, drawing of the
 * body, gun, knife and wounded countdown, and the minimap icon. It also handles hurt reactions,
 * shooting with recoil and muzzle flash, melee start, sight aiming, pickups and backpack slots,
 * and ladder snapping. Digging and placing blocks edit the collision layer's tile ids in 2x2
 * groups, then refresh a 4x4 area of one visual tile layer. That refresh matches each solid cell
 * against a pattern table to choose the tile and its horizontal flip. Several fields are shared
 * between the update-style methods and Render, such as m_currentAnim, m_splashFX and
 * m_fGunFlashDuration.
 */
using System;
using System.Linq;
using Paris.Engine;
using Paris.Game.Data;
using Paris.Engine.Scene;
using Paris.Engine.Physic;
using Paris.System.Input;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Effects;
using Paris.Engine.Audio;
using Paris.AnimationData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using NLog;
using Paris.Engine.Types;
using System.Xml.Serialization;
using Paris.Game.Effects;
using Paris.Engine.Context;
using Paris.Engine.System.Achievements;
using Paris.Engine.System;
using Paris.Damage;
using Paris.Engine.Save;

namespace Paris.Game.Actor
{
	public partial class Player : Character
	{
		/// <summary>
		/// Detects if the character is in a liquid tile, and spawns any splash effect needed.
		/// </summary>
		private void UpdateSplashDetection()
		{
            TileLayer collisionLayer = Scene2d.Active.Playfield.CollisionLayer;
			
            Rectangle bodyCollisionArea = BodyComponent.GetCollisionAtWorldPos();
			
            // Converts the top-left corner of the body's world collision box to tile coordinates;
            // the column and row counts below are rounded up so a partly covered tile is still
            // scanned, e.g. a 20-wide box over 16-unit tiles scans 2 columns.
            Vector2 vTilePos = collisionLayer.ConvertCoordToTile( new Vector2( bodyCollisionArea.Left, bodyCollisionArea.Top ), Vector2.Zero, false );
			
            int iHorizontalTilesNumber 	= ( int )Math.Ceiling( ( float )bodyCollisionArea.Width / collisionLayer.TileScale );
			int iVerticalTilesNumber 	= ( int )Math.Ceiling( ( float )bodyCollisionArea.Height / collisionLayer.TileScale );

            // The bounds checks sit in the loop condition, so a negative starting column or row
            // ends the scan at once instead of skipping to the first valid tile.
            for( int i = ( int )vTilePos.X; i < vTilePos.X + iHorizontalTilesNumber && i >= 0 && i < collisionLayer.Width; ++i )
            {
                for( int j = ( int )vTilePos.Y; j < vTilePos.Y + iVerticalTilesNumber && j >= 0 && j < collisionLayer.Height; ++j )
                {
                    PlayfieldMask mask = collisionLayer.TileMap[ i ][ j ].Mask;

                    if ( ( mask & PlayfieldMask.LIQUID ) != 0 )
                    {
                        // Entry is detected by the looping effect still being hidden; while it
                        // stays visible, only its position is refreshed below.
                        if ( m_splashFX.Visible == false )
                        {
                            SplasheffectsAnimList eSplashAnim = SplasheffectsAnimList.EnterWater;

                            if ( ( mask & PlayfieldMask.SLUDGE ) != 0  ) 
                            {
                                eSplashAnim = SplasheffectsAnimList.EnterWaterGreen;
                            }
                            else if ( ( mask & PlayfieldMask.LAVA ) != 0 )
                            {
                                eSplashAnim = SplasheffectsAnimList.EnterLava;
                            }

                            // Add splash
                            if( BodyComponent.Displacement.Speed.Y > 0 )
                            {
                                // The splash sits 5 units below the top of the liquid row, e.g.
                                // row 10 with 16-unit tiles gives y = 165.
                                FX go = GameObjectPoolManager.Singleton.SpawnObject( "FX\\SplashFX", new Vector3( Position.X, j * collisionLayer.TileScale + 5, 0.0f ), false, false ) as FX;

                                if( go != null )
                                {
                                    go.Animator.CurrentAnimation = ( int )eSplashAnim;
                                }
                            }

                            // The looping surface effect uses the animation right after the chosen
                            // entry animation, so the enum order of each liquid's animations
                            // matters.
                            m_splashFX.CurrentAnimation = ( int )eSplashAnim + 1;
                                
                            m_splashFX.Visible = true;
                        }

                        m_splashFX.SetPosition( new Vector2( Position.X, j * collisionLayer.TileScale + 5 ) );

                        // Stops at the first liquid tile found, scanning column by column from the
                        // top; reaching the code after the loops means no covered tile is liquid.
                        return;
                    }
                }
            }

            if ( m_splashFX.Visible == true )
            {
                m_splashFX.Visible = false;

                // The exit splash uses the animation after the looping one, that is two past the
                // entry animation chosen above.
                if ( BodyComponent.Displacement.Speed.Y < 0 )
                {
                    // Add splash
                    FX go = GameObjectPoolManager.Singleton.SpawnObject( "FX\\SplashFX", new Vector3( Position.X, m_splashFX.Position2D.Y, 0.0f ) , false, false ) as FX;

                    if( go != null )
                    {
                        go.Animator.CurrentAnimation = m_splashFX.CurrentAnimation + 1;
                    }
                }
            }
		}

		/// <summary>
		/// Picks the gun's position offset from the body for the current animation: the crouch
		/// transitions use per-frame tables clamped to their last entry, other animations use one
		/// offset from PLAYER_ANIM_INFO, and an animation past that table gives zero.
		/// </summary>
		private Vector3 GetWeaponOffset()
		{
            if ( m_currentAnim == Anims.Crouch_B )
            {
                return GUN_OFFSET_CROUCH_BEGIN[ Math.Min( GUN_OFFSET_CROUCH_BEGIN.Length - 1, Animator.CurrentFrameID ) ];
            }
            else if ( m_currentAnim == Anims.Crouch_E )
            {
                return GUN_OFFSET_CROUCH_END[ Math.Min( GUN_OFFSET_CROUCH_END.Length - 1, Animator.CurrentFrameID ) ];
            }
            else if ( ( int )m_currentAnim < PLAYER_ANIM_INFO.Length )
            {
 				return PLAYER_ANIM_INFO[ ( int )m_currentAnim ].m_vWeaponOffset;
            }

            return Vector3.Zero;
		}

		private Vector3 GetMeleeOffset()
		{
            // Melee animations are indexed from Melee, and offset frames start at animation frame
            // 3, which matches the first frame the melee weapon is drawn in Render.
            int iAnimId     = ( int )m_currentAnim - ( int )Anims.Melee;
            int iFrameId    = Animator.CurrentFrameID - 3;

            // An animation or frame outside the table falls back to index 0, e.g. animation Melee
            // + 1 at frame 5 reads MELEE_OFFSET[1][2], while frame 1 reads MELEE_OFFSET[1][0].
            if ( iAnimId < 0 || !( iAnimId < MELEE_OFFSET.Length ) )
            {
                iAnimId = 0;
            }

            if ( iFrameId < 0 || !( iFrameId < MELEE_OFFSET[ iAnimId ].Length ) )
            {
                iFrameId = 0;
            }

            return MELEE_OFFSET[ iAnimId ][ iFrameId ];
		}

		public override void Render()
		{
			// Draws only in editor mode, or when PlayerInfo exists and the player is not a network
			// player whose save exists but has not finished loading.
			if ( !( ContextManager.Singleton.EditorMode || ( ( PlayerInfo == null || ( PlayerInfo.IsNetworkPlayer && CurrentSave != null && CurrentSave.Loaded == false ) ) == false ) ) )
			{
				return;
			}

			float fPriority = GetRenderPriority();

            m_parachute.Render( fPriority );

			base.Render();

			if ( Animator.Visible == true && ( int )m_currentAnim < PLAYER_ANIM_INFO.Length )
			{
				if ( !GunHolstered && PLAYER_ANIM_INFO[ ( int )m_currentAnim ].m_bGunVisible )
				{
					// Gun Hand
					
					{
						// The gun arm is the animation right after the body's, drawn at the same
						// frame and a hair below the body's priority so it sorts beside the body
						// as its own layer.
						Animator.Render( fPriority - 0.0009999999f, Animator.CurrentAnimation + 1, Animator.CurrentFrameID );

						Weapon.Render(	Position,
										GetWeaponOffset(),
										Animator.HorizontalFlipped,
										PLAYER_ANIM_INFO[ ( int )m_currentAnim ].m_fGunRotation,
										fPriority );
					}
					
				}
				else
				{
					// No Gun Hand
					if ( IsMeleeAttacking )
					{
						const int iFlashBeginAtFrame	= 3;
				
						const int iFlashEndAtFrame	    = 6;

						// The knife is drawn only on frames 3 through 6 of the attack, the same
						// window GetMeleeOffset assumes.
						if ( Animator.CurrentFrameID >= iFlashBeginAtFrame && Animator.CurrentFrameID <= iFlashEndAtFrame )
						{
							MeleeWeap.Render(	Position,
								 				GetWeaponOffset() + GetMeleeOffset(),
									 			Animator.HorizontalFlipped,
									 			PLAYER_ANIM_INFO[ ( int )m_currentAnim ].m_fGunRotation,
									 			fPriority );
						}
					}
				}
			}

			m_dialogBubble.Render( fPriority );

            // Splash and knife-hit effects use a fixed FX priority instead of the player's, so
            // they sort with other effects rather than with this actor.
            float fFXPriority = PrioritySettings.GetRenderPriority( PrioritySettings.Priority.Default ) + GameRenderPriority.GetRenderPriority( GameRenderPriority.GamePriority.FX );

            m_splashFX.Render( fFXPriority );

            m_knifeHit.Render( fFXPriority );

            RenderWoundedTimer();
		}

		private void RenderWoundedTimer()
		{
            // The countdown is hidden while the player is being defibrillated.
            if ( m_fWoundedTimer > 0f && !m_bGettingDefibrilated )
            {
                // Clearing the length lets the same builder be reused every frame.
                m_sWoundedTimerText.Length = 0;
                m_sWoundedTimerText.Append( ( int )Math.Ceiling( ( double )m_fWoundedTimer ) );
                // With a fractional part f, alpha is 255*f and the drift is EXTRA*(1-f); e.g. 2.25
                // seconds shows "3" at alpha 63 with three quarters of the extra offset, so each
                // number fades and drifts as its second runs out.
                float fDecimals = ParisMath.GetDecimals( m_fWoundedTimer );
                Vector2 vExtra = Player.WOUNDED_TIMER_OFFSET_EXTRA * ( 1f - fDecimals );
                Color color = new Color( 255, 255, 255, ( int )( 255.0f * fDecimals ) );
                Renderer.Singleton.DrawTextAligned( ( int )Paris.Game.HUD.SubMenu.HUDSubMenu.FONT_ID,
                    Position2D + WOUNDED_TIMER_OFFSET + vExtra,
                    m_sWoundedTimerText.ToString(),
                    color,
                    Renderer.Alignement.Centered );
            }
		}

		public override void RenderMinimap( Rectangle i_zone, float i_fScale )
        {
			base.RenderMinimap( i_zone, i_fScale );
			
            Vector2 pos = GetMinimapConvertedPos( i_fScale );
            
            // The icon is drawn only when its scaled position falls inside the minimap zone.
            if( i_zone.Contains( ( int )pos.X, ( int )pos.Y ) )
            {
                MinimapIcon.SetPosition( pos );
                MinimapIcon.Render();
            }
        }

        protected override void DoHurt( DamageInfo i_dmg )
        {
            base.DoHurt( i_dmg );

			// The mission flag stays set once hurt; the hurt flag and 1.5 second timer drive the
			// short hurt state, which the exosuit variant never enters.
			m_bWasHurtDuringMission = true;
			m_bHurt = !( this is ExosuitPlayer );
            m_fHurtTimer = 1.5f;

            if ( Controller != null )
            {
                InputManager.Singleton.SetRumble( Controller.GetControllerType(), 0.15f, 0.4f );
            }
        }

        public override void RenderDebug()
        {
			base.RenderDebug();
			
			// Show the weight
			Renderer r = Renderer.Singleton;
			
			// The weight name is shown above the player except for controller type 6.
			if ( Controller != null && ( ( int )Controller.GetControllerType() != 6 ) )
			{
				r.DrawText( Position2D - new Vector2( 0, 20 ), Enum.GetName( typeof( PlayerSettings.Weight ), CurrentWeight ), Color.White );
			}
			
			// Show ladder information
			if ( m_fsm.IsInState( ( byte ) PlayerStates.Climb ) && m_nearLadder != null )
			{
				// Draws the ladder's centre line from bottom to top, then the player's ladder and
				// loop positions.
				Vector2 v1 = new Vector2( m_nearLadder.Center, m_nearLadder.Bottom );
				
				Vector2 v2 = new Vector2( v1.X, m_nearLadder.Top );
				
				r.DrawLine( v1, v2, Color.Aqua );
				
				r.DrawText( Position2D, "LadderPos: " + m_nearLadder.GetActorPosition( this ).ToString(), Color.White );
				
				r.DrawText( Position2D + new Vector2( 0, 12 ), "LoopPos: " + m_nearLadder.GetLoopPosition( this ).ToString(), Color.White );
			}

            if( Weapon != null )
            {
                Weapon.RenderDebug();
            }
        }

		private void Cheat()
		{
		}

        /// <summary>
        /// Digs a 2x2 block of collision tiles next to the player, clears the same cells in every
        /// layer from iLayer onward, drops a dirt pickup if any cleared cell was solid, then
        /// refreshes the visuals around the hole.
        /// </summary>
        private void DestroyBlock()
        {
			if ( Controller != null )
			{
				Vector2 v = Controller.GetDirection(false);
				
				// Aims from 10 units above the player's position.
				Vector2 vpos = Position2D - new Vector2( 0, 10 ); 
                
				Vector2 vMcPos = Scene2d.Active.Playfield.CollisionLayer.ConvertCoordToTile( vpos, Vector2.Zero, false );
	
				int iLayer = -1;
				
				// Every later match overwrites iLayer, so it ends as the index right after the
				// last object layer that still has a layer following it; -1 means no layers are
				// touched besides the collision one.
				for( int i = 0; i < Scene2d.Active.Playfield.LayerList.Count; ++i )
				{
					if( Scene2d.Active.Playfield.LayerList[ i ] is GameObjectLayer &&
						( i + 1 ) < Scene2d.Active.Playfield.LayerList.Count )
					{
						iLayer = i + 1;
					}
				}
				
				// Aiming up targets the column ahead of the player and the row below the aim
				// point; otherwise the block is one column further ahead when facing right and two
				// behind when facing left, one row up. The Y clamp uses the column chosen by the X
				// clamp.
				if( v.Y < 0 )
				{
					vMcPos.X = ParisMath.Clamp( vMcPos.X + ( IsFacingRight ? 0 : -1 ), 
				                                    0.0f, ( Scene2d.Active.Playfield.CollisionLayer.TileMap.Length - 1 ) );
					
					vMcPos.Y = ParisMath.Clamp( vMcPos.Y + 1, 
				                                    0.0f, ( Scene2d.Active.Playfield.CollisionLayer.TileMap[ ( int )vMcPos.X ].Length - 1 ) );
				}
				else
				{
					vMcPos.X = ParisMath.Clamp( vMcPos.X + ( IsFacingRight ? 1 : -2 ), 
				                                    0.0f, ( Scene2d.Active.Playfield.CollisionLayer.TileMap.Length - 1 ) );
					
					vMcPos.Y = ParisMath.Clamp( vMcPos.Y - 1, 
				                                    0.0f, ( Scene2d.Active.Playfield.CollisionLayer.TileMap[ ( int )vMcPos.X ].Length - 1 ) );
				}
                
				bool bIsDirt = false;
				
				// The 2x2 loops stop at the map edge, so a block at the last column or row is
				// clipped to one cell wide or tall.
				for( int i = 0; i < 2 && ( vMcPos.X + i ) < Scene2d.Active.Playfield.CollisionLayer.TileMap.Length; ++i )
				{
					for( int j = 0; j < 2 && ( vMcPos.Y + j ) < Scene2d.Active.Playfield.CollisionLayer.TileMap[ ( int )vMcPos.X + i ].Length; ++j )
					{
						if( Scene2d.Active.Playfield.CollisionLayer.TileMap[ ( int )vMcPos.X + i ][ ( int )vMcPos.Y + j ].tileId != 0 )
							bIsDirt = true;
						
						Scene2d.Active.Playfield.CollisionLayer.TileMap[ ( int )vMcPos.X + i ][ ( int )vMcPos.Y + j ].tileId = 0;
						
						if( ! ( iLayer < 0 ) )
						{
							for( int k = iLayer; k < Scene2d.Active.Playfield.LayerList.Count; ++k )
							{
								( Scene2d.Active.Playfield.LayerList[ k ] as TileLayer ).TileMap[ ( int )vMcPos.X + i ][ ( int )vMcPos.Y + j ].tileId = 0;
							}
						}
					}
				}
				
				// The pickup spawns at the world position of the block's top-left tile.
				if( bIsDirt )
				{
					Vector2 dirtPos = Scene2d.Active.Playfield.CollisionLayer.ConvertTileToCoord( vMcPos, Vector2.Zero, false );
					
					Pickup go = GameObjectPoolManager.Singleton.SpawnObject( "Pickup\\Pickup", new Vector3( dirtPos, 0.0f ), false, false ) as Pickup ;
					
					if( go != null )
					{
						( go as Pickup ).SetItem( new ItemType[] { ItemType.DirtCubeItem } ); 
					}
				}
                
                if( ! ( iLayer < 0 ) )
                {
                    // A 4x4 refresh starting one tile up and left of the block also re-tiles each
                    // neighbour whose look depends on the dug cells, e.g. a block at (10,5)
                    // refreshes columns 9 to 12 and rows 4 to 7.
                    UpdateTilesRenderMinecraft( vMcPos, 4, 4, iLayer );
                }
			}
        }
        
        /// <summary>
        /// Fills a 2x2 block of collision tiles with id 1 near the player and refreshes the visual
        /// layer around it; unlike digging, no other layer is written directly.
        /// </summary>
        private void PlaceBlock()
        {
            Vector2 v = Controller.GetDirection(false);
				
            Vector2 vpos = Position2D - new Vector2( 0, 10 ); 
            
            Vector2 vMcPos = Scene2d.Active.Playfield.CollisionLayer.ConvertCoordToTile( vpos, Vector2.Zero, false );

		    
		    int iLayer = -1;
		    
		    for( int i = 0; i < Scene2d.Active.Playfield.LayerList.Count; ++i )
		    {
		        if( Scene2d.Active.Playfield.LayerList[ i ] is GameObjectLayer &&
		            ( i + 1 ) < Scene2d.Active.Playfield.LayerList.Count )
		        {
		            iLayer = i + 1;
		        }
		    }
		    
            // Aiming down places the block one column behind and four rows above the aim tile,
            // aiming up one column ahead (two behind when facing left) and one row down, and
            // otherwise two columns ahead (three behind) and one row up.
            if( v.Y > 0 )
            {
                vMcPos.X = ParisMath.Clamp( vMcPos.X - 1, 
                                            0.0f, ( Scene2d.Active.Playfield.CollisionLayer.TileMap.Length - 1 ) );

                vMcPos.Y = ParisMath.Clamp( vMcPos.Y - 4, 
                                            0.0f, ( Scene2d.Active.Playfield.CollisionLayer.TileMap[ ( int )vMcPos.X ].Length - 1 ) );
            }
            else if( v.Y < 0 )
            {
				vMcPos.X = ParisMath.Clamp( vMcPos.X + ( IsFacingRight ? 1 : -2 ), 
                                            0.0f, ( Scene2d.Active.Playfield.CollisionLayer.TileMap.Length - 1 ) );

                vMcPos.Y = ParisMath.Clamp( vMcPos.Y + 1, 
                                            0.0f, ( Scene2d.Active.Playfield.CollisionLayer.TileMap[ ( int )vMcPos.X ].Length - 1 ) );
            }
            else
            {
                vMcPos.X = ParisMath.Clamp( vMcPos.X + ( IsFacingRight ? 2 : -3 ), 
                                            0.0f, ( Scene2d.Active.Playfield.CollisionLayer.TileMap.Length - 1 ) );

                vMcPos.Y = ParisMath.Clamp( vMcPos.Y - 1, 
                                            0.0f, ( Scene2d.Active.Playfield.CollisionLayer.TileMap[ ( int )vMcPos.X ].Length - 1 ) );
            }
            
            for( int i = 0; i < 2 && ( vMcPos.X + i ) < Scene2d.Active.Playfield.CollisionLayer.TileMap.Length; ++i )
            {
                for( int j = 0; j < 2 && ( vMcPos.Y + j ) < Scene2d.Active.Playfield.CollisionLayer.TileMap[ ( int )vMcPos.X + i ].Length; ++j )
                {
                    Scene2d.Active.Playfield.CollisionLayer.TileMap[ ( int )vMcPos.X + i ][ ( int )vMcPos.Y + j ].tileId = 1;
                }
            }
		    
            if( ! ( iLayer < 0 ) )
            {
                UpdateTilesRenderMinecraft( vMcPos, 4, 4, iLayer );
            }
        }

        /// <summary>
        /// Re-derives the visual tiles of a region of the layer at i_layer from the collision
        /// layer: solid cells get a pattern-matched tile, empty cells get tile 0. The region starts
        /// one tile up and left of i_vStartPos, and cells outside the collision layer are skipped.
        /// </summary>
        public static void UpdateTilesRenderMinecraft( Vector2 i_vStartPos, int i_Width, int i_Height, int i_layer )
        {
            Vector2 vStart = i_vStartPos - new Vector2( 1, 1 );
            
            TileLayer Layer = Scene2d.Active.Playfield.LayerList[ i_layer ] as TileLayer;

            for( int i = 0; i < i_Width; ++i )
            {
                int iXPos = i + ( int )vStart.X;

                if( iXPos >= 0 && iXPos < Scene2d.Active.Playfield.CollisionLayer.Width )
                {
                    for( int j = 0; j < i_Height; ++j )
                    {
                        int iYPos = ( int )vStart.Y + j;
                        
                        if( iYPos >= 0 && iYPos < Scene2d.Active.Playfield.CollisionLayer.Height )
                        {
                            if( Scene2d.Active.Playfield.CollisionLayer.TileMap[ iXPos ][ iYPos ].tileId != 0 )
                                FindAndUpdateMinecraftTileAtPos( iXPos, iYPos, i_layer );
                            else
                            {
                                // No tile placed	
                                Layer.TileMap[ iXPos ][ iYPos ].tileId = 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries each entry of MINECRAFT_TILEINFO in order and writes the first whose 3x3 neighbour
        /// pattern matches around the cell, first unflipped and then mirrored; if none matches, the
        /// visual tile is left as it was.
        /// </summary>
        private static void FindAndUpdateMinecraftTileAtPos( int i_xPos, int i_yPos, int i_layer )
        {
            // Taking as assumption that tile[ wallX, wallY ][ 1, 1 ] is the only tile which can be placed on any side
            TileLayer collisionLayer = Scene2d.Active.Playfield.CollisionLayer;
            
            TileLayer Layer = Scene2d.Active.Playfield.LayerList[ i_layer ] as TileLayer;

            foreach( TileLayerAnimationSettings.MinecraftInfo tileInfo in TileLayerAnimationSettings.MINECRAFT_TILEINFO )
            {
                bool bValidRender = true;
            
                // Try the standard way
                for( int k = 0; k < tileInfo.TileRequirements.Length && bValidRender ; ++k )
                {
                    for( int l = 0; l < tileInfo.TileRequirements[ k ].Length && bValidRender; ++l )
                    {
                        // The pattern is read at row l, column k and centred on the cell, so index
                        // 1,1 is the cell itself; 255 marks a position that is not checked.
                        if( tileInfo.TileRequirements[ l ][ k ] != 255 )
                        {	
                            int xcheck = i_xPos + ( k - 1 );
                            int ycheck = i_yPos + ( l - 1 );
                            // Neighbours outside the collision layer count as tile 0, so edge
                            // cells match patterns that expect empty space beyond them.
                            int cTile = ( xcheck >= 0 && xcheck < collisionLayer.Width &&
                                          ycheck >= 0 && ycheck < collisionLayer.Height ) ? collisionLayer.TileMap[ xcheck ][ ycheck ].tileId : 0;

                            bValidRender = ( cTile == tileInfo.TileRequirements[ l ][ k ] );
                        }
                    }
                }
                
                if( bValidRender )
                {
                    Layer.TileMap[ i_xPos ][ i_yPos ].tileId = tileInfo.TileID;
                    Layer.TileMap[ i_xPos ][ i_yPos ].effect = SpriteEffects.None;
                    break;
                }

                bValidRender = true;
            
                // But if it's not valid, try its mirror variation
                for( int k = 0; k < tileInfo.TileRequirements.Length && bValidRender ; ++k )
                {
                    for( int l = 0; l < tileInfo.TileRequirements[ k ].Length && bValidRender; ++l )
                    {
                        // The mirrored test reads the pattern's columns in reverse, and a match is
                        // drawn with a horizontal flip so one entry serves both facings.
                        if( tileInfo.TileRequirements[ l ][ tileInfo.TileRequirements.Length - 1 - k ] != 255 )
                        {	
                            int xcheck = i_xPos + ( k - 1 );
                            int ycheck = i_yPos + ( l - 1 );
                            int cTile = ( xcheck >= 0 && xcheck < collisionLayer.Width &&
                                          ycheck >= 0 && ycheck < collisionLayer.Height ) ? collisionLayer.TileMap[ xcheck ][ ycheck ].tileId : 0;

                            bValidRender = ( cTile == tileInfo.TileRequirements[ l ][ tileInfo.TileRequirements.Length - 1- k ] );
                        }
                    }
                }

                
                if( bValidRender )
                {
                    Layer.TileMap[ i_xPos ][ i_yPos ].tileId = tileInfo.TileID;
                    Layer.TileMap[ i_xPos ][ i_yPos ].effect = SpriteEffects.FlipHorizontally;
                    break;
                }
            }
        }

		protected bool HandleJump()
		{
			return CanJump() && IsActionPressed( Player.BackBufferActions.Jump );
		}

		private bool IsSwitchingItem()
		{
			return ( Controller != null ) && Controller.SwitchItem() && !( this is ExosuitPlayer );
		}
		
		private bool HandleShooting()
		{
			// Any trigger press leaves the intro animation for idle, even when no shot is fired.
			if ( !InMenu && Controller.Shoot( Weapon.TriggerType ) )
			{
				if ( m_currentAnim == Anims.Intro )
				{
					PlayAnimation( Anims.Idle, false );
				}

				if ( CanShoot() )
				{
					// A semi-automatic press while the weapon is reloading plays the out-of-ammo
					// sound, but only if the gun is out and the player is on screen.
					if ( Controller.Shoot( ShotType.SemiAutomatic ) && !this.GunHolstered && Weapon.Reloading && IsVisibleOnScreen )
					{
						Weapon.PlayOutOfAmmo();
					}
					
					if ( Weapon.CanShoot )
					{
						// Recoil and flash follow only a shot that Weapon.Shoot reports as fired,
						// and only then does the method return true.
						if ( Weapon.Shoot() )
						{
							GunRecoil();
							
							GunFlash();
							
							return true;
						}
					}
				}
			}
			
			return false;
		}

        /// <summary>
        /// Pushes the player against the shot direction: the right vector is rotated by ShotAngle,
        /// mirrored when facing right, with Y negated, then scaled by the weapon recoil and the
        /// weight's recoil modifier.
        /// </summary>
        private void GunRecoil()
        {
			float fAngle 	= ShotAngle;
			Vector3 vDir 	= Vector3.Right;

			Matrix rot 		= Matrix.CreateRotationZ( fAngle );
			vDir			= Vector3.Transform( vDir, rot );
			
			if ( IsFacingRight )
				vDir.X *= -1;
				
			vDir.Y*= -1;
			
			Vector3 vNewSpeed = vDir * Weapon.Recoil * PlayerSettings.WEIGHTINFO[ ( int )CurrentWeight ].m_fRecoilModier;
			
			// If the push would leave vertical speed negative, the vertical part is dropped;
			// otherwise it is doubled, e.g. speed -3 with push 2 gives 0 added, speed 1 with push
			// 2 adds 4.
			if( BodyComponent.Displacement.Speed.Y + vNewSpeed.Y < 0f )
			{
				vNewSpeed.Y = 0.0f;
			}
			else
			{
                vNewSpeed.Y = vNewSpeed.Y * 2;
			}
			// Horizontal recoil applies only when the player is not already moving horizontally.
			if( Math.Abs( BodyComponent.Displacement.Speed.X ) > 0f )
			{
				vNewSpeed.X = 0.0f;
			}
			BodyComponent.Displacement.Speed += vNewSpeed;
        }

		protected void HandleMelee()
		{
			if ( CanMeleeAttack() && !InMenu && IsActionPressed( Player.BackBufferActions.Melee ) )
			{
				// A new press during the last frames of an attack, which CanMeleeAttack allows,
				// restarts the attack animation from frame 0.
				if ( IsMeleeAttacking )
				{
					Animator.CurrentFrameID = 0;
				}

				IsMeleeAttacking = true;
	
				PreMeleeAttack();
			}
		}

		/// <summary>
		/// Captures the knife's damage info, places it at the same combined offset Render uses,
		/// starts the swing, then turns the player to face the stick's horizontal direction if one
		/// is held.
		/// </summary>
		private void PreMeleeAttack()
		{
            m_attackBoxDmgInfo = MeleeWeap.GetDmgInfo();
			
			MeleeWeap.SetPosition(	Position, 
                            		GetWeaponOffset() + GetMeleeOffset(),
							    	this.Animator.HorizontalFlipped,
							    	PLAYER_ANIM_INFO[ ( int )m_currentAnim ].m_fGunRotation );
			
            MeleeWeap.StartMelee();

			Vector2 vDir = Vector2.Zero;

			if ( !this.InMenu && this.Controller != null )
			{
				vDir = this.Controller.GetDirection( false );
			}
			
			if ( vDir.X != 0 )
			{
				Animator.HorizontalFlipped = ( vDir.X < 0 );
			}

			// Voice line and knife sound play only when the player is on screen; the sound comes
			// from the equipped melee weapon's item info.
			if ( IsVisibleOnScreen )
            {
				PlayerSettings.PlayVO( PlayerSettings.VOIds.Melee, Type );
			
				AudioManager.Singleton.PlaySound( ( int )ItemData.GetItemInfo< KnifeInfo >( Invntry.EquippedMeleeWeapon ).Sound );
			}
		}

        /// <summary>
        /// Swaps in the flash texture for 0.10 seconds; UpdateGunFlash restores the normal texture
        /// once the time runs out, e.g. after about 6 frames at 60 per second.
        /// </summary>
        private void GunFlash()
        {
			m_fGunFlashDuration = 0.10f;

			Animator.CurrentAnimationTexture = m_playerFlashTexture;
		}

		private void UpdateGunFlash( float i_fDeltaTime )
		{
			if ( m_fGunFlashDuration > 0 )
			{
				m_fGunFlashDuration -= ( float )i_fDeltaTime;

				if ( m_fGunFlashDuration <= 0 )
				{
					Animator.CurrentAnimationTexture = m_playerTexture;				
				}
			}
		}

        public void UpdateProficiencies()
        {
            // Only a local player with a save and PlayerInfo is updated; the save's 12 proficiency
            // lock states are rewritten from the current state on each call.
            if( CurrentSave != null && PlayerInfo != null && PlayerInfo.IsLocalPlayer )
            {
                bool bAllUnlocked = true;

                for( int i = 0; i < 12; ++i )
                {   
                    CurrentSave.ProficiencyLockState[ i ] = ProficienciesData.IsProficiencyUnlocked( this, ( ProficiencyType ) i );

                    if( CurrentSave.ProficiencyLockState[ i ] == LockState.Locked )
                    {
                        bAllUnlocked = false;
                    }
                }

                // The achievement is requested only when none of the 12 states is locked.
                if( bAllUnlocked )
                    AchievementManager.Singleton.UnlockAchievement( ( byte )AchievementID.JackOfAllTrades, ( int )PlayerInfo.PlayerNetID );
            }
        }

		private void UpdateSightReach( float i_fDeltaTime )
		{
			if ( !IsDead )
			{
				if ( PersonalHUD == null || !PersonalHUD.InMenu )
				{
					Vector2 vDir = Controller.GetSightDirection();
					
					{
						// The X axis of the sight direction is negated before use.
						vDir.X 			= -vDir.X;

                        // Controller types 7 to 22 add the raw stick vector each update, without
                        // normalizing or scaling by time; other controllers move the sight at 200
                        // units per second, e.g. 10 units in a 0.05 second update.
                        if( PlayerInfo != null && Controller != null && ( int )Controller.GetControllerType() >= 7 && ( int )Controller.GetControllerType() <= 22 ) // Logitech, X360 and Steam
                        {
                            m_vSightOffset += vDir;
                        }
                        else
                        {
					        if ( vDir.Length() > 0f )
					        {
						        vDir.Normalize();
						        m_vSightOffset 	+= vDir * ( 200.0f * ( float )i_fDeltaTime );
					        }
                        }
						
						// The offset is clamped to the weapon's reach before the reset test, so a
						// reset request in the same update always ends at zero.
						if ( m_vSightOffset.Length() > Weapon.MaxSightReach )
						{
							m_vSightOffset.Normalize();
							m_vSightOffset *= Weapon.MaxSightReach;
						}

						if ( Controller.ResetSight() )
						{
							m_vSightOffset = Vector2.Zero;
						}
					}
				}
			}
		}

        private void PickupItem( GameObject2d i_sender, Pickup.PickupMessageInfo i_pickupMessageInfo )
        {
			if ( i_pickupMessageInfo != null && i_sender != null )
			{
                // A single-item message is meant for one player, so other players ignore it;
                // multi-item messages carry one entry per player, indexed by PlayerNetID.
                if ( i_pickupMessageInfo.m_itemTypes.Length == 1 && i_pickupMessageInfo.m_player != this )
                {
                    return;
                }

                // The pickup sound plays for a local player on single-item pickups, and on shared
                // pickups only for the local host.
                if ( PlayerInfo != null && PlayerInfo.IsLocalPlayer && ( i_pickupMessageInfo.m_itemTypes.Length == 1 || IsLocalHost ) )
				{
					AudioManager.Singleton.PlaySound( 229 );
				}

				ItemType itmType 	= ItemType.None;
				
				if( i_pickupMessageInfo.m_itemTypes.Length == 1 )
				{
					itmType = i_pickupMessageInfo.m_itemTypes[ 0 ];
				}
                else if( PlayerNetID < i_pickupMessageInfo.m_itemTypes.Length )
				{
			        itmType = i_pickupMessageInfo.m_itemTypes[ ( int )PlayerNetID ];
				}
				
				if ( itmType != ItemType.None )
				{
                    if( PlayerInfo != null && PlayerInfo.IsLocalPlayer )
                    {
                        ItemInfo item = ItemData.GetItemInfo( itmType );

                        if ( item is MaterialInfo )
                        {
                            int iCount = ( int )StatsManagerBase.Singleton.IncrementStat( CurrentSave, ( int )GameStatsID.MaterialsPickedUp, 1 );

                            // Hoarder unlocks only once the materials count goes past the
                            // requirement, not when it equals it.
                            if( iCount > AchievementsData.ACHIEVEMENTINFO[ ( int )AchievementID.Hoarder ].m_iRequirement )
					        {
						        AchievementManager.Singleton.UnlockAchievement( ( byte )AchievementID.Hoarder, ( int )PlayerInfo.PlayerNetID );
					        }
                        }

					    if( SpeechBubble != null )
					    {
						    SpeechBubble.Show( itmType );
					    }
                    }

					// Picking up the C4 this player dropped only clears the reference; it is not
					// added to the inventory again.
					if( i_sender != null && i_sender == m_droppedC4 )
					    m_droppedC4 = null;
					else
					{
						Invntry.ItemQty[ ( int )itmType ]++;
						CanAddToBackpack( itmType, true, i_pickupMessageInfo.m_fHP );
					}
				}
			}
        }

        /// <summary>
        /// Checks, and with i_bDoAdd also performs, putting a supply item into one of two equipped
        /// slots; items that are not supply items always return false.
        /// </summary>
        public bool CanAddToBackpack( ItemType i_itemType, bool i_bDoAdd, float i_fHP )
        {
            bool bCanAdd = false;

            bool bAlreadyInSlot = false;

			SupplyItemInfo item = ItemData.GetItemInfo< SupplyItemInfo >( i_itemType );
			
			if ( item != null )
			{
				// First pass: a slot already holding this item accepts one more while below the
				// item's max equipped count, or at any count while on a mission.
				for( int i = 0; i < 2 && !bCanAdd; ++i )
				{
					if( i_itemType == Invntry.EquippedItems[ i ].ItmType )
					{
                        bAlreadyInSlot = true;

						if( Invntry.EquippedItems[ i ].QTY < item.MaxEquippedCount || OnMission )
						{
							bCanAdd = true;
							
							if( i_bDoAdd )
							{
								Invntry.EquippedItems[ i ].QTY++;
								
								UpdateWeapon( false );
							}
						}
					}
				}
				
				// The empty-slot pass runs only when no slot holds the item, so a full matching
				// slot blocks the item from using a free slot; a new slot starts at quantity 1.
				if( !bCanAdd && !bAlreadyInSlot )
				{
					for( int i = 0; i < 2 && !bCanAdd; ++i )
					{
						if( Invntry.EquippedItems[ i ].ItmType == ItemType.None )
						{
							bCanAdd = true;
							
							if( i_bDoAdd )
							{
								Invntry.EquippedItems[ i ].ItmType = i_itemType;
								Invntry.EquippedItems[ i ].QTY = 1;
							}
						}
					}
				}


				// RiotShieldHP takes the given HP whenever the shield fits, whether or not
				// i_bDoAdd is set.
				if( bCanAdd && i_itemType == ItemType.RiotShieldItem )
				{
					RiotShieldHP = i_fHP;
				}
			}
			
			return bCanAdd;
        }

		private void MagnetToLadder( float i_fDeltaTime )
		{
			// Slides the body toward the ladder's centre line; each step is the rate times the
			// delta time, clamped to the remaining distance so it never overshoots.
			if ( m_nearLadder != null && Math.Abs( BodyComponent.Position.X - m_nearLadder.Center ) > 0 )
			{
				float fDist = m_nearLadder.Center - BodyComponent.Position.X;


				float fXHack = Math.Sign( fDist ) * NetworkIdleDisconnectTime * ( float )i_fDeltaTime;
                fDist = Math.Abs( fDist );
                fXHack = ParisMath.Clamp( fXHack, -fDist, fDist );

				BodyComponent.Position = new Vector3( BodyComponent.Position.X + fXHack, BodyComponent.Position.Y, BodyComponent.Position.Z );
			}
		}

		protected bool ShouldFall()
		{
			// The grace time before falling is 0.0835 seconds for local players and 0.20 seconds
			// for players who are not local.
			float fMaxTimeOnGround = 0.0835f;

			if ( PlayerInfo != null && !PlayerInfo.IsLocalPlayer ) 
			{
				fMaxTimeOnGround = 0.20f;
			}

			// If is linked, does not fall
			if ( BodyComponent.Linked )
			{
				return false;
			}
			
			// Make sure the player is on the ground for some time before letting him fall, allows inaccuracies
			return ( m_fOnGroundInAirTimer > fMaxTimeOnGround );
		}

		protected virtual bool CanRun()
		{
			return !IsMeleeAttacking && !InMenu;
		}

		private bool CanShoot()
		{
			return !GunHolstered && !IsMeleeAttacking && !ThrowingGrenade() && !InMenu;
		}
		
		private bool ThrowingGrenade()
		{
			return m_currentAnim == Anims.ThrowGrenade || m_currentAnim == Anims.ThrowGrenadeAir;
		}

		private bool CanMeleeAttack()
		{
			// A running attack can be cancelled into a new one during its last four frames, e.g.
			// from frame 6 of a 10-frame animation; a grenade throw blocks melee.
			return ( !IsMeleeAttacking || ( Animator.CurrentFrameID >= Animator.CurrentAnimationFrameCount - 4 ) ) && !ThrowingGrenade();
		}
		
		private bool CanPickUp()
		{
			return ( m_availablePickup != null ) && !IsMeleeAttacking;
		}
	}
}
