/*
 * Runs the player's per-state behaviour for a finite state machine: each handler is called with a
 * step (Constructor on entry, Tick each frame, Render when drawing, Destructor on exit) and
 * requests a change by setting DesiredState or, in a few places, by calling m_fsm.ChangeState
 * directly. The states cover landing, ladder climbing, victory or failure, walking through doors,
 * picking up items, death and respawn, zip lines, waiting for a save to load and teleporting.
 * Fields such as m_fLocalTimer, m_fHurtTimer and m_zipLine carry over between handlers: a zip line
 * survives a switch to Fall and is cleared by the next landing. The door, teleport and respawn
 * paths share one pattern: fade out, wait for the fader to report FadedOut, move the player, then
 * stop the fade.
 */
using System;
using System.Linq;
using Paris.Engine;
using Paris.Engine.Graphics;
using Microsoft.Xna.Framework;
using Paris.System.FSM;
using Paris.Game.Data;
using Paris.Game.Actor.Objects;
using Paris.Engine.Scene;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Messaging;
using Paris.Engine.System;

namespace Paris.Game.Actor
{
    public partial class Player : Character
    {
#region
		/// <summary>
		/// Landing state: decides between a hard and a soft landing from the fall height, then each
		/// tick picks the first action that applies, in priority order, before letting normal
		/// movement resume.
		/// </summary>
		public void StateLand(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			Vector2 vLastDirection = Vector2.Zero;

			// Input is read only outside menus and with a controller; otherwise the direction
			// stays zero, so neither aim flag is set.
			if (!InMenu && Controller != null) vLastDirection = Controller.GetDirection(false);
			bool b = vLastDirection.Y > 0.0f;
			bool e = vLastDirection.Y < 0.0f;
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					// Landing ends any zip line kept by the zip line state's Destructor when it
					// left into Fall.
					m_zipLine = null;

					// Y grows downward here (up input gives negative ladder speed), so this is how
					// far the player dropped below the peak. Example: peak at 100, landing at 350
					// gives 250, which is at least 200, so the landing is hard unless the
					// parachute mod is held or the player is a bot.
					float fFallDist = Position.Y-m_fFallPeakHeight;
					m_bHardLand =
						fFallDist >= 200.0f && 
						!Invntry.HasModFX(ModFX.Parachute) &&
						Type != PlayerType.PlayerBot;

					if (m_bHardLand)
					{
						// A hard landing locks the player for 0.6 s; a soft one lasts only 0.06 s
						// before Idle is chosen.
						m_fLocalTimer = 0.6f;
					}
					else
					{
						m_fLocalTimer = 0.06f;
					}
					PlayUpDownHolsteredAnimation(b, e, Anims.LandAimUp, Anims.LandAimDown, Anims.Land, true);
					BodyComponent.Displacement.Acceleration = new Vector3(PlayerSettings.WEIGHTINFO[(int)CurrentWeight].m_fRunAcceleration, BodyComponent.Displacement.Acceleration.Y, BodyComponent.Displacement.Acceleration.Z);

					// Horizontal max speed starts at zero, so Run is only chosen later if
					// UpdateMovement raises it from input.
					BodyComponent.Displacement.MaxSpeed = new Vector3(0.0f, BodyComponent.Displacement.MaxSpeed.Y, BodyComponent.Displacement.MaxSpeed.Z);

					// Dust and the landing sound are skipped while the splash effect is showing;
					// the sound also needs the player on screen.
					if (!m_splashFX.Visible)
					{
						if (IsVisibleOnScreen) Paris.Engine.Audio.AudioManager.Singleton.PlaySound(172);
						GameObjectPoolManager.Singleton.SpawnObject("FX\\DustFX",Position,false,false);
					}

					break;
				case FSM.StateStep.Tick:
					HandleShooting();
					HandleMelee();
					m_fLocalTimer -= (float)i_fDeltaTime;

					// The branches form a priority chain: only the first matching action runs each
					// tick, so pickup, melee, roll, jump, fall, item drop and down input all cut a
					// hard landing short.
					if (CanPickUp() && Controller.Pickup())
					{
						DesiredState = PlayerStates.Pickup;
					}
					else if (IsMeleeAttacking)
					{
						DesiredState = (PlayerStates)States.Idle;
					}
					else if (CanRoll() && Controller.Roll(PlayerInfo.PlayerID))
					{
						DesiredState = PlayerStates.Roll;
					}
					else if (HandleJump())
					{
						DoJump();
					}
					else if(ShouldFall())
					{
						DesiredState = PlayerStates.Fall;
					}
					else if (CanDropItem() && Controller.DropItem() && Invntry.DropEquippedItem(this, GetEquippedItemSlot()))
					{
						InitEquipement();
					}
					// Climbing down
					else if (e)
					{
						if (CanClimbDown())
						{
							DesiredState = PlayerStates.Climb;
						}
						// Crouch
						else
						{
							DesiredState = PlayerStates.Crouch;
						}
					}


					else if (m_fLocalTimer <= 0 || !m_bHardLand)
					{
						UpdateGroundDetection(i_fDeltaTime, false);
						UpdateMovement(i_fDeltaTime, false);

						if (CanRun() && BodyComponent.Displacement.MaxSpeed.X != 0.0f)
						{
							DesiredState = PlayerStates.Run;
						}
						else
						if (m_fLocalTimer <= 0.0f)
						{
							DesiredState = (PlayerStates)States.Idle;
						}
					}
					else
					{
						PlayUpDownHolsteredAnimation(b, e, Anims.LandAimUp, Anims.LandAimDown, Anims.Land, true);

					}
					break;
				case FSM.StateStep.Destructor:
				default:
					break;
			}
		}


		/// <summary>
		/// Ladder state: keeps the player magnetised to m_nearLadder and runs a nested sub-state
		/// machine in m_ladderState for climbing, drawing and holstering the gun, shooting, melee
		/// and the top and bottom transitions.
		/// </summary>
		public void StateClimb(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					m_vEntryStateDirection = Controller.GetDirection(false);

					// FallThru stays set every tick while on the ladder and the Destructor clears
					// it unless the next state is Fall.
					BodyComponent.FallThru = true;
					BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
					BodyComponent.Displacement.Acceleration = Vector3.Zero;
					m_fClimbShootTimer = 0.0f;
					float vLadderPos = 0.0f;
					if (m_nearLadder != null) vLadderPos = m_nearLadder.GetActorPosition(this);

					// A ladder position above 0.9 means the player entered at the top, so the
					// climb-down transition plays first. Without a ladder the position stays 0 and
					// the player starts directly OnLadder.
					if (vLadderPos > 0.9f)
					{
						PlayAnimation(Anims.ClimbDown, false);
						m_ladderState = LadderState.ClimbDown;
					}

					else
					{
						PlayAnimation(Anims.Climb, false);
						m_ladderState = LadderState.OnLadder;
					}

					break;
				case FSM.StateStep.Tick:
					
					Vector2 vLastDirection = Vector2.Zero;
					if (!InMenu && Controller != null)  vLastDirection = Controller.GetDirection(false);
					// bIsYMove is true when the horizontal input magnitude exceeds the vertical
					// one, and bIsXMove when vertical dominates; the branches below use them as
					// they stand.
					bool bIsYMove = Math.Abs(vLastDirection.X) > Math.Abs(vLastDirection.Y);
					bool bIsXMove = Math.Abs(vLastDirection.Y) > Math.Abs(vLastDirection.X);

					Vector3 MaxSpeed = Vector3.Zero;
					BodyComponent.FallThru = true;

					//move on ladder
					MagnetToLadder(i_fDeltaTime);


					switch (m_ladderState)
					{
						// Gun out: the player is held still; each shot restarts a 0.2 s timer, and
						// vertical input only returns to climbing once that timer has expired, or
						// at once if the gun is holstered.
						case LadderState.GunOut:
							BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
							BodyComponent.Displacement.Acceleration = Vector3.Zero;


							HandleMelee();
							bool bShot = HandleShooting();
							if (bShot)
							{
								m_fClimbShootTimer = 0.2f;
							}

							if (IsMeleeAttacking)
							{
								PlayAnimation(Anims.MeleeLadder, false);
								m_ladderState = LadderState.Melee;
							}

							else
							{

								if (vLastDirection.X != 0.0f && CanFlip()) 
								{
									Animator.HorizontalFlipped = vLastDirection.X < 0.0f;
								}

								if ((bIsXMove && m_fClimbShootTimer <= 0.0f) || GunHolstered)
								{
									m_ladderState = LadderState.OnLadder;
									PlayAnimation(Anims.Climb, false);
								}
								if(m_fClimbShootTimer > 0.0f)
								{
									m_fClimbShootTimer -= (float)i_fDeltaTime;
								}
							
							}
							break;

						// Drawing the gun: a successful shot or the draw animation finishing both
						// lead to GunOut; vertical input after the shot timer returns to climbing,
						// and melee interrupts.
						case LadderState.DrawingGun:
							BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
							BodyComponent.Displacement.Acceleration = Vector3.Zero;

							if (vLastDirection.X != 0.0f && CanFlip()) 
						    {
							    Animator.HorizontalFlipped = vLastDirection.X < 0.0f;
						    }


							if (!InMenu && Controller.Shoot(Weapon.TriggerType))
							{
								// A semi-automatic trigger press on a reloading, unholstered
								// weapon plays the out-of-ammo sound when the player is visible;
								// the shot itself is still attempted below.
								if (Controller.Shoot(ShotType.SemiAutomatic)
									&& !GunHolstered
									&& Weapon.Reloading && IsVisibleOnScreen) Weapon.PlayOutOfAmmo();
								if (CanShoot() && Weapon.CanShoot && Weapon.Shoot())
								{
									m_fClimbShootTimer = 0.2f;
									GunFlash();
									m_ladderState = LadderState.GunOut;
									PlayAnimation(Anims.ClimbGun, false);
									// This break leaves the ladder sub-state switch, so the
									// Animator.Finished check below is skipped on the tick a shot
									// fires.
									break;
								}
							}
							else if (bIsXMove && m_fClimbShootTimer <= 0.0f)
							{
								m_ladderState = LadderState.OnLadder;
								PlayAnimation(Anims.Climb, false);
							}
							else
							{
								HandleMelee();

								if (IsMeleeAttacking)
								{
									PlayAnimation(Anims.MeleeLadder, false);
									m_ladderState = LadderState.Melee;
									break;
                                }
							}

							if (Animator.Finished)
							{
								m_ladderState = LadderState.GunOut;
								PlayAnimation(Anims.ClimbGun, false);
							}

							break;
						case LadderState.HolsteringGun:
							BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
							BodyComponent.Displacement.Acceleration = Vector3.Zero;
							if (Animator.Finished)
							{
								m_ladderState = LadderState.OnLadder;
								PlayAnimation(Anims.Climb, false);
							}
							break;

						// Climbing: melee has first priority, then dominant horizontal input with
						// a weapon selected starts drawing the gun, otherwise shooting or vertical
						// movement.
						case LadderState.OnLadder:
							
							HandleMelee();
							if (IsMeleeAttacking)
							{
								PlayAnimation(Anims.MeleeLadder, false);
								m_ladderState = LadderState.Melee;
								BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
								BodyComponent.Displacement.Speed = Vector3.Zero;
							}


							else if (bIsYMove && CurrentSelection == PlayerItemSelection.Weapon)
							{
								m_ladderState = LadderState.DrawingGun;
								PlayAnimation(Anims.DrawClimb, false);
							}
						
							else
							{
								if (!InMenu && Controller.Shoot(Weapon.TriggerType))
								{
									if (Controller.Shoot(ShotType.SemiAutomatic)
										&& !GunHolstered 
										&& Weapon.Reloading && IsVisibleOnScreen) Weapon.PlayOutOfAmmo();

									if (CanShoot() && Weapon.CanShoot && Weapon.Shoot())
									{
										GunFlash();
										m_fClimbShootTimer = 0.2f;
										m_ladderState = LadderState.GunOut;
										PlayAnimation(Anims.ClimbGun, false);
										break;
									}
								}

								PlayAnimation(Anims.Climb, false);

								// Input Y is negated and scaled to 120 units per second, so full
								// up input gives a Y speed of -120; Speed is set equal to MaxSpeed
								// so the climb has no ramp-up.
								MaxSpeed.Y += -vLastDirection.Y * 120;

								BodyComponent.Displacement.MaxSpeed = MaxSpeed;
								BodyComponent.Displacement.Speed = MaxSpeed;

								//animation loop position
								if (m_nearLadder != null)
								{
									// The frame comes from where the player is on the ladder, not
									// from time, so the climb animation stays in step with
									// movement and freezes when the player stops. Example: 8
									// frames at loop position 0.5 shows frame 4.
									Animator.CurrentFrameID = (int)(Animator.CurrentAnimationFrameCount * m_nearLadder.GetLoopPosition(this));

									float fLadderPos = m_nearLadder.GetActorPosition(this);
									// At the bottom, down input leaves to Idle once the ladder
									// position reaches 0 or the body touches ground; at the top,
									// up input at position 1 starts the climb-end animation.
									if (vLastDirection.Y < 0.0f && (fLadderPos <= 0.0f || BodyComponent.PlayfieldCollision.Y < 0.0f))
									{
										DesiredState = (PlayerStates)States.Idle;
									}
									else if (vLastDirection.Y > 0.0f && fLadderPos >= 1.0f)
									{
										PlayAnimation(Anims.ClimbEnd, false);
										m_ladderState = LadderState.ClimbEnd;
										// Displacement is switched off for the climb-end
										// animation; the Destructor switches it back on.
										BodyComponent.Displacement.Enabled = false;
								
									}

								}
							}
							break;
						// Climb down from the top: the camera offset moves by up to 40 units in
						// proportion to animation progress, then when it finishes the position
						// jumps by the same 40 units and the offset resets, so the view does not
						// snap.
						case LadderState.ClimbDown:
							if (Animator.Finished)
							{
								Vector3 pos = Position;
								if (Camera != null) 
								{
									Camera.FollowOffset = CameraOffset + m_vSightOffset;
								}

								// Subtracting -40 adds 40 to Y, the opposite direction to climbing
								// up.
								pos.Y -= -40.0f;
								PlayAnimation(Anims.Climb, false);
								m_ladderState = LadderState.OnLadder;
								Position = pos;
							}
							else
							{
								if (Camera != null)
								{
									Camera.FollowOffset = CameraOffset + m_vSightOffset + new Vector2(0.0f,-40.0f * Animator.GetCurrentAnimTimeRatio());
								}
							}
							break;
						// Climb end at the top: mirrors ClimbDown, shifting the camera gradually,
						// then moving the body 40 units in the climbing-up direction and resetting
						// the body before going to Idle.
						case LadderState.ClimbEnd:
							if (Animator.Finished)
							{
								if (Camera != null)
								{
									Camera.FollowOffset = CameraOffset + m_vSightOffset;
								}
								Vector3 pos = Position;
								pos.Y += -40.0f;
								DesiredState = (PlayerStates)States.Idle;
								Position = pos;
								BodyComponent.Reset();
							}
							else
							{
								if (Camera != null)
								{
									float a = Animator.GetCurrentAnimTimeRatio();
									Camera.FollowOffset = CameraOffset + m_vSightOffset - new Vector2(0.0f,-40.0f * Math.Min(1.0f, a));
								}
							}
							break;
						
						
						
						// Melee on the ladder lasts for the whole MeleeLadder animation, then the
						// attack flag is cleared and climbing resumes.
						case LadderState.Melee:
							if (Animator.Finished)
							{
								m_ladderState = LadderState.OnLadder;
                                IsMeleeAttacking = false;
								PlayAnimation(Anims.Climb, false);
							}
							break;

					}
					
					// Once the mission is complete, a local player that has not yet played the
					// victory is forced off the ladder into Fall.
					if (PlayerInfo.IsLocalPlayer && !m_bDidVictory && m_bMissionComplete) DesiredState = PlayerStates.Fall;
					// A jump is allowed from any ladder sub-state and is checked after the
					// sub-state logic each tick.
					if (HandleJump())
					{
						DoJump();
					}
					break;

				case FSM.StateStep.Destructor:
					// If the state is left part-way through the climb-down or climb-end animation,
					// the body is shifted by the same fraction of 40 units the camera had already
					// moved. Example: leaving ClimbEnd at ratio 0.5 moves the body 20 units in the
					// climbing-up direction.
					if (m_currentAnim == Anims.ClimbDown)
					{
						float a = Animator.GetCurrentAnimTimeRatio();
						Position2D -= new Vector2(0.0f,-40.0f * Math.Min(1.0f, a));
					}
					else if (m_currentAnim == Anims.ClimbEnd)
					{
						float a = Animator.GetCurrentAnimTimeRatio();
						Position2D += new Vector2(0.0f,-40.0f * Math.Min(1.0f, a));
					}
					if (Camera != null) Camera.FollowOffset = CameraOffset + m_vSightOffset;

					if (m_fsm.NextState != (byte)PlayerStates.Fall) BodyComponent.FallThru = false;
					// Speed is left alone when going to Dead; otherwise it is zeroed and the
					// gravity limit restored.
					if (m_fsm.NextState != (byte)States.Dead)
					{
						BodyComponent.Displacement.Speed = Vector3.Zero;
						BodyComponent.Displacement.MaxSpeed = GetGravityMax(true);
					}
					BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
					BodyComponent.Displacement.Enabled = true;
					break;
			}
		}

		/// <summary>
		/// Victory or failure state: success waits for the victory animation, sets m_bDidVictory
		/// and returns to Idle; failure stays in this state and only sets m_bDidVictory after 2 s.
		/// </summary>
		public void StateVictory(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					IsMeleeAttacking = false;
					PlayAnimation((m_bSuccess ? Anims.Victory : Anims.Fail), false);
					m_fLocalTimer = 0.0f;


					// The voice line is played only on the local host.
					if (IsLocalHost)
					{
						if (m_bSuccess)
						{
							PlayerSettings.PlayVO(PlayerSettings.VOIds.Victory,Type);
						}
						else
						{
							PlayerSettings.PlayVO(PlayerSettings.VOIds.Defeat,Type);
						}
                    }


					break;
				case FSM.StateStep.Tick:
					if (m_bSuccess)
					{
						if (Animator.Finished)
						{
							m_bDidVictory = true;
							DesiredState = (PlayerStates)States.Idle;
						}
					}
					else if (!m_bDidVictory)
					{
						m_fLocalTimer += i_fDeltaTime;
						if (m_fLocalTimer > 2.0f) m_bDidVictory = true;
					}

					break;

				case FSM.StateStep.Destructor:
				default:
					break;
			}
		}


        /// <summary>
        /// Door state: walks the player exactly onto the door's X, then after the walk-in animation
        /// fades to black, teleports to the exit door and shows the destination name on the HUD.
        /// </summary>
        public void StateWalkInDoor(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    IsMeleeAttacking = false;
					PlayAnimation(Anims.WalkInDoor, false);
			        StopXSpeed();
                    this.UpdatePriority();

                    break;
                case FSM.StateStep.Tick:
                    // With no camera the tick does nothing, so neither the fade nor the exit to
                    // Idle can happen.
                    if (Camera != null)
                    {
                        if (m_door != null && m_currentAnim == Anims.WalkInDoor)
                        {
                            if (Animator.Finished)
                            {
                                // Door transition runs in two passes once the walk-in animation
                                // ends: the first frame starts a fade to black, and only when the
                                // fader reports FadedOut is the player moved to the exit, so the
                                // teleport is never visible.
                                if (Camera.Fader.Fadestate == FadeState.FadedIn) Camera.Fader.StartFade(0.5f, Color.Black);
                                else if (Camera.Fader.Fadestate == FadeState.FadedOut)
                                {
                                    Door pExit = m_door.Exit.To<Door>();
                                    if (pExit != null) 
                                    {
                                        (Camera.HUD as HUD.MKHud).EnterDoor(pExit.DisplayString);
                                        TeleportTo(pExit.Position2D);
                                    }

                                    // After the teleport the animation is Idle, so later ticks
                                    // take the branch below and return to Idle once that animation
                                    // reports finished.
                                    PlayAnimation(Anims.Idle, false);
                                    UpdatePriority();
                                    Camera.Fader.StopFade();
                
                                    // The Destructor overwrites this with 1.5 on exit, so the
                                    // value of 20 holds only while still in this state.
                                    m_fHurtTimer = 20.0f;
                                }
                            }
                            else
                            {
                                //Make sure we walk in the door and don't overshoot
                                float fDeltaFromDoor = m_door.Position.X - BodyComponent.Position.X;
                                // The step is the door direction times NetworkIdleDisconnectTime
                                // times the frame time, clamped to the remaining distance.
                                // Example: 3 units left and a step of 5 gives a move of exactly 3.
                                float fTrueSpeed = Math.Sign(fDeltaFromDoor) * NetworkIdleDisconnectTime * (float)i_fDeltaTime;
                                fDeltaFromDoor = Math.Abs(fDeltaFromDoor);
                                fTrueSpeed = ParisMath.Clamp(fTrueSpeed, -fDeltaFromDoor, fDeltaFromDoor);
                                BodyComponent.Position = new Vector3(BodyComponent.Position.X + fTrueSpeed, BodyComponent.Position.Y, BodyComponent.Position.Z);
                            }
                        }
                        else
                        {
                            if (Animator.Finished) DesiredState = (PlayerStates)States.Idle;
                        }
                    }
                    break;

                case FSM.StateStep.Render:
                    if (m_currentAnim == Anims.WalkInDoor)
                    {
						// Draws a second copy of the current frame tinted dark blue-grey whose
						// alpha rises with animation progress (half-way gives 127). The final
						// priority is GetRenderPriority() minus 0.019.
						float fPriority = GetRenderPriority() + 0.0009999999f;
                        Color maskedCol = new Color(24, 24, 36);
                        maskedCol.A = (byte)(255 * Animator.GetCurrentAnimTimeRatio());
                        Animator.Render(fPriority - 0.02f, Animator.CurrentAnimation, Animator.CurrentFrameID, 1, maskedCol);
                    }
                    break;
                case FSM.StateStep.Destructor:
					m_fHurtTimer = 1.5f;
                    break;
            }
        }

		/// <summary>
		/// Pickup state: shrinks the collision box to crouch size, tries the pickup once on
		/// animation frame 2, and restores the normal box on exit.
		/// </summary>
		public void StatePickup(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					ResizeCollisionToCrouch();
					PlayAnimation(Anims.Pickup, false);
			        StopXSpeed();

					break;

				case FSM.StateStep.Tick:
					if (Animator.Finished)
					{
						DesiredState = (PlayerStates)States.Idle;
					}
					else if(!PlayerInfo.IsNetworkPlayer && //only control player pickup stuff locally
                            Animator.HasJustChangedFrame && 
                            Animator.CurrentFrameID == 2)
                    {
                        TryPickup(true);
                    }

					break;

				case FSM.StateStep.Destructor:
					BodyComponent.CollisionRect = CollisionBox;
					break;
			}
		}
		
		/// <summary>
		/// Death state: runs the base death handling first, then adds the player's animations, the
		/// wounded countdown during which teammates can revive, and the respawn or game-over
		/// handling.
		/// </summary>
		public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateDead(i_stateStep, i_fDeltaTime);

			// Exosuit players skip the in-air death sequence, the ground stop and the wounded
			// period.
			bool bIsExoPlayer = this is ExosuitPlayer;

			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						IsMeleeAttacking = false;
						// Index 1 of the save stats is incremented once on each entry to this
						// state.
						if (CurrentSave != null) CurrentSave.Stats[1].Increment(1);
						// A negative playfield collision Y is used throughout as touching ground,
						// so the grounded death plays; otherwise the in-air death sequence starts.
						if (BodyComponent.PlayfieldCollision.Y < 0.0f) PlayAnimation(Anims.Death, false);
						// In air
						else PlayAnimation(Anims.DeathInAirB, false);
						BodyComponent.Displacement.MaxSpeed = new Vector3(BodyComponent.Displacement.MaxSpeed.X, GetGravityMax(false).Y, BodyComponent.Displacement.MaxSpeed.Z);
                        if (IsVisibleOnScreen || PlayerInfo.IsLocalPlayer) PlayerSettings.PlayVO(PlayerSettings.VOIds.Death, Type); 
						BodyComponent.Enabled = true;
                        Paris.System.Input.InputManager.Singleton.SetRumble(Controller.GetControllerType(), 0.15f, 0.4f);
                    }

                    // The 30 s wounded countdown exists only with more than one player, without
                    // instant death and outside the exosuit.
                    if (PlayerManager.Singleton.Players.Count > 1 && !m_bInstaDeath && !bIsExoPlayer)
                    {
                        m_fWoundedTimer = 30.0f;
				        if(PersonalHUD != null) PersonalHUD.Wounded = true;
                    }
                    else
                    {
                        m_fWoundedTimer = 0.0f;
                        if(PersonalHUD != null) PersonalHUD.Wounded = false;
                    }

					GameAnalytics.Singleton.PostInfo("PlayerDead", MissionData.CurrentAreaName(), Position);
					break;

				case FSM.StateStep.Tick:
					// In air and just started to die
					if (m_currentAnim == Anims.DeathInAirB && !bIsExoPlayer)
					{
						if (Animator.Finished)
						{
							PlayAnimation(Anims.DeathInAirC, false);
						}
					}
					// Touching ground
					else if (BodyComponent.PlayfieldCollision.Y < 0.0f && !bIsExoPlayer)
					{
						// The in-air sequence runs B, then C after B finishes, then E once on the
						// ground; landing also stops horizontal motion.
						if (m_currentAnim == Anims.DeathInAirC) PlayAnimation(Anims.DeathInAirE, false);
						Vector3 vSpeed =BodyComponent.Displacement.MaxSpeed;
						vSpeed.X = 0;
						BodyComponent.Displacement.MaxSpeed = vSpeed;
						Vector3 vAccel = BodyComponent.Displacement.Acceleration;
						vAccel.X = 0;
						BodyComponent.Displacement.Acceleration = vAccel;
					}

					if (IsDead)
					{
						// Self-revive with a defibrillator has priority over the wounded
						// countdown.
						if (!bIsExoPlayer && ! m_bInstaDeath && CanGetUp() && UseDefibrilatorOnSelf())
						{
							DesiredState = PlayerStates.GetUp;
						}
						else if (m_fWoundedTimer > 0.0f && PlayerManager.Singleton.Players.Count > 1)
						{
							if (!m_bGettingDefibrilated)
							{
								// The countdown pauses while a teammate is defibrillating. Holding
								// abandon adds 13 times the frame time, so the timer drains 14
								// times as fast: 30 s lasts about 2.1 s.
								m_fWoundedTimer -= i_fDeltaTime;

								if(Controller.AbandonRevive())
                                    m_fWoundedTimer -= i_fDeltaTime * 13.0f;
							}
						}
						else if (PlayerInfo.IsLocalPlayer)
						{
							// Wait for respawn from host
							if (Respawning)
							{
								if (Camera != null)
								{
									// Starting fade
									switch (Camera.Fader.Fadestate)
									{
										case FadeState.FadedIn:
											Camera.Fader.StartFade(1.0f);
											break;
										
										// Fully faded
										case FadeState.FadedOut:
										{
											if(PersonalHUD != null) PersonalHUD.Wounded = false;
					                        // Reset clears object data, so the mission-complete
					                        // flag is saved first and restored after it.
					                        bool DidMission = m_bMissionComplete;

											// Resetting object data
											Reset();

											m_bMissionComplete = DidMission;

											// Change to respawn spot
											if (m_infirmary != null) TeleportTo(m_infirmary.Position2D); 
											else TeleportTo(PlayerSpawner.Singleton.GetSpawnPosition(PlayerNetID).ToVector2());

											// End fade
											Camera.Fader.StopFade();
											break;
										}
									}
								}
							}

							// Check for respawn
							else
							{
								// Each local death with no revive uses one shared try; with none
								// left the final death message is sent only once, guarded by
								// m_bSentDeadMessage.
								Respawning = GameInfo.Singleton.NumberOfTriesLeft > 0;
								if (Respawning)
								{
							        // Respawning is now set, so from the next tick the fade and
							        // respawn branch above runs instead of this one.
							        SendMessageAll((int)MessageType.UseSharedTry, null);
								}
								else if(!m_bSentDeadMessage)
								{
							        SendMessageAll((int)MessageType.DeadForGood, null);
									m_bSentDeadMessage = true;
								}
							}
						}
					}
					break;

				case FSM.StateStep.Destructor:
					// Leaving death for any reason clears the wounded timer, the respawn flag and
					// the HUD wounded marker.
					m_fWoundedTimer = 0.0f;
			Respawning = false;
			if(PersonalHUD != null) PersonalHUD.Wounded = false;
					BodyComponent.Enabled = true;
					break;
			}
		}
	

		/// <summary>
		/// Zip line state: places the player below the line, takes acceleration and max speed from
		/// the line, and aims, shoots and melees while riding until the player leaves the line's
		/// range or jumps off with down input.
		/// </summary>
		public void StateZipLine(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			Vector2 vLastDirection = Vector2.Zero;
			// Direction input is ignored while the switch-item button is pressed, so switching
			// items neither aims nor flips.
			if (Controller != null && !Controller.SwitchItem()) vLastDirection = Controller.GetDirection(false);
			bool b = vLastDirection.Y > 0.0f;
			bool e = vLastDirection.Y < 0.0f;

			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					if (m_zipLine != null)
					{
						// The player is held 52 units from the line's Y at the current X.
						Position = new Vector3(Position.X,
							m_zipLine.GetYAtPos(Position.X)+52.0f, Position.Z);
						BodyComponent.Displacement.Acceleration = new Vector3(
							m_zipLine.GetAcceleration(),BodyComponent.Displacement.Acceleration.Y,
							BodyComponent.Displacement.Acceleration.Z);

						BodyComponent.Displacement.MaxSpeed = new Vector3(m_zipLine.GetMaxSpeed(),
							BodyComponent.Displacement.MaxSpeed.Y,
							BodyComponent.Displacement.MaxSpeed.Z);
					}
					// The last argument passed for the constructor is the opposite of the one used
					// on each tick.
					if (IsMeleeAttacking) PlayAnimation(Anims.MeleeZipLine, true);
					else PlayUpDownHolsteredAnimation(b, e, Anims.ZipLineAimUp,
						Anims.ZipLineAimDown, Anims.ZipLine, false);
					break;
				case FSM.StateStep.Tick:
					HandleShooting();
					HandleMelee();
					
					if (IsMeleeAttacking)
					{
						if (m_currentAnim != Anims.MeleeZipLine)
						{
							PlayAnimation(Anims.MeleeZipLine, false);
						}
						
						if (Animator.Finished)
						{
							IsMeleeAttacking = false;
							PlayUpDownHolsteredAnimation(b, e, Anims.ZipLineAimUp,
								Anims.ZipLineAimDown, Anims.ZipLine, false);
						}
					}
					else
						PlayUpDownHolsteredAnimation(b, e, Anims.ZipLineAimUp,
							Anims.ZipLineAimDown, Anims.ZipLine, true);

					// Flips only when the input X sign disagrees with facing: right input while
					// flipped, or left input while not flipped, and only if CanFlip allows it.
					if (vLastDirection.X != 0.0f && vLastDirection.X > 0.0f != !Animator.HorizontalFlipped && CanFlip()) 
						Animator.HorizontalFlipped = !Animator.HorizontalFlipped;

                    // The range check only runs while a zip line is referenced.
                    if (m_zipLine != null)
                    {
                        if (m_zipLine.IsActorInsideZipLineRange(Position.X))
                        {
                            if (HandleJump())
                            {
                                if (vLastDirection.Y < 0.0f) DesiredState = PlayerStates.Fall;
                            }
                        }
                        else
                        {
                            // Leaving the line's range switches to Fall at once through the FSM
                            // instead of waiting for DesiredState.
                            m_fsm.ChangeState((byte)PlayerStates.Fall);
                        }
                    }
					break;
				case FSM.StateStep.Destructor:
					// The zip line is kept when leaving into Fall and cleared otherwise; landing
					// clears it later.
					if (DesiredState != PlayerStates.Fall) m_zipLine = null;

					BodyComponent.Displacement.MaxSpeed = GetGravityMax(true);

					BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
					// Horizontal speed is kept, so the ride's momentum carries into the next
					// state, while vertical speed is zeroed.
					BodyComponent.Displacement.Speed = new Vector3(
						BodyComponent.Displacement.Speed.X, 0.0f, 0.0f);

					break;
			}
		}

		/// <summary>
		/// Waiting state: keeps the player hidden with a large hurt timer until the save has
		/// finished loading, the save system is ready and a valid network ID is assigned, then
		/// spawns the player and goes to Idle.
		/// </summary>
		public void StateWaitForGameLoad(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					m_fHurtTimer = 10000.0f;
					Animator.Visible = false;
					break;
				case FSM.StateStep.Tick:
					if (CurrentSave != null && 
						!CurrentSave.RequestLoad && Paris.Engine.Save.SaveSystemBase.Singleton.Ready
						&& PlayerInfo.PlayerNetID != PlayerManager.INVALID_ID)
					{
						Vector3 vSpawnPos = PlayerSpawner.Singleton.GetSpawnPosition(PlayerNetID);
						TeleportTo(new Vector2(vSpawnPos.X, vSpawnPos.Y));

						// Player info, camera reset, inventory and palette are all applied in the
						// same tick, just before the switch to Idle.
						SetPlayerInfo(PlayerInfo);

						if (Camera != null)
						{
							Camera.ForceReset = true;
							Camera.Fader.StopFade(1.0f);
						}

                        ResetPlayerInventory();
						ApplyPlayerPalette();
						// Leaving this state runs EXIT, which makes the player visible again and
						// clears the hurt timer.
						m_fsm.ChangeState((byte)States.Idle);
					}
					break;
				case FSM.StateStep.Destructor:
					m_fHurtTimer = 0.0f;
					Animator.Visible = true;
					break;
			}
		}


		/// <summary>
		/// Teleport state: after the teleport animation, fades to black, moves the player to their
		/// spawn position, stops the fade and returns to Idle; with no camera it never leaves.
		/// </summary>
		public void StateTeleport(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					PlayAnimation(Anims.Teleport, false);
                    if(IsVisibleOnScreen) Paris.Engine.Audio.AudioManager.Singleton.PlaySound(258);
                    break;
				case FSM.StateStep.Tick:
					if (Camera != null)
					{
						if (Animator.Finished)
						{
							if (Camera.Fader.Fadestate == FadeState.FadedIn) Camera.Fader.StartFade(0.5f, Color.Black);
							else if (Camera.Fader.Fadestate == FadeState.FadedOut)
							{
								Vector3 vSpawnPos = PlayerSpawner.Singleton.GetSpawnPosition(PlayerNetID);
								TeleportTo(new Vector2(vSpawnPos.X, vSpawnPos.Y));


								PlayAnimation(Anims.Idle, false);
								Camera.Fader.StopFade();
				
								// Like the door state, the Destructor replaces this value with 1.5
								// on exit.
								m_fHurtTimer = 20.0f;

								DesiredState = (PlayerStates)States.Idle;
							}
                        }
                    }

					break;
				case FSM.StateStep.Destructor:
					m_fHurtTimer = 1.5f;
					break;
			}
		}

		#endregion *Updates and anim helpers*
	}
}
