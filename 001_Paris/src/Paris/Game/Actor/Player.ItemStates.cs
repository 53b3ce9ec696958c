/*
 * Holds the Player's pose-to-animation table and the state handlers for teleporting in, dropping
 * C4, defibrillating a teammate, getting back up, holding a riot shield, parachuting in and free
 * flight. The state machine calls each handler with Constructor once on entry, Tick on every
 * update while the state is current, and Destructor on exit. Most handlers leave by setting
 * DesiredState; StateTeleportIn instead calls m_fsm.ChangeState directly. The handlers share
 * player fields such as m_woundedPlayer, m_droppedC4, m_bLeaveRiotShield, RiotShieldHP,
 * m_fHurtTimer and BodyComponent, so a value set on entry or during Tick can be read or undone in
 * Destructor.
 */
using System.Xml.Serialization;
using System.Xml.Schema;

using Microsoft.Xna.Framework;

using Paris.AnimationData;
using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Messaging;
using Paris.Engine.Scene;
using Paris.Engine.Types;
using Paris.Engine.Save;
using Paris.Engine.Audio;
using Paris.Engine.System;
using Paris.Engine.System.Achievements;
using Paris.Game.Controller;
using Paris.Game.Data;
using Paris.Game.Actor.Objects;
using Paris.System.FSM;
namespace Paris.Game.Actor
{
	/// <summary>
	/// Basic Player. Inherits from Character
	/// </summary>
	public partial class Player : Character
	{
		public partial struct AnimInfo
		{
			public int	m_iAnimIDHolstered;
			public int	m_iAnimIDInHand;
			/// <summary>
			/// Angle in radians; the table below passes 0 for level poses, -PiOver2 for aim-up
			/// poses and PiOver2 for aim-down poses.
			/// </summary>
			public float	m_fGunRotation;
			public Vector3	m_vWeaponOffset;
			public bool	m_bGunVisible;
		}

		private static readonly Vector2	WOUNDED_TIMER_OFFSET		= new Vector2( 0, -16 );
		private static readonly Vector2	WOUNDED_TIMER_OFFSET_EXTRA	= new Vector2( 0, -16 );

		/// <summary>
		/// Five rows of four offsets with Z always 0; the rows differ only in their last entry.
		/// </summary>
		private static readonly Vector3[][]	MELEE_OFFSET = new Vector3[][] {
			new Vector3[] { new Vector3( 0, 0, 0.0f ), new Vector3( -1, -1, 0.0f ), new Vector3( -1, -1, 0.0f ), new Vector3( -3, 0, 0.0f ) },
			new Vector3[] { new Vector3( 0, 0, 0.0f ), new Vector3( -1, -1, 0.0f ), new Vector3( -1, -1, 0.0f ), new Vector3( -3, 0, 0.0f ) },
			new Vector3[] { new Vector3( 0, 0, 0.0f ), new Vector3( -1, -1, 0.0f ), new Vector3( -1, -1, 0.0f ), new Vector3( -2, -1, 0.0f ) },
			new Vector3[] { new Vector3( 0, 0, 0.0f ), new Vector3( -1, -1, 0.0f ), new Vector3( -1, -1, 0.0f ), new Vector3( -2, -2, 0.0f ) },
			new Vector3[] { new Vector3( 0, 0, 0.0f ), new Vector3( -1, -1, 0.0f ), new Vector3( -1, -1, 0.0f ), new Vector3( -2, -2, 0.0f ) },
		};

		/// <summary>
		/// Public, and used by most table entries, including poses whose last constructor argument
		/// is false.
		/// </summary>
		public static readonly Vector3	GUN_OFFSET_STANDING		= new Vector3( -20, -48, 0.0f );
		private static readonly Vector3	GUN_OFFSET_HURT			= new Vector3( -33, -48, 0.0f );
		private static readonly Vector3	GUN_OFFSET_LAND			= new Vector3( -20, -42, 0.0f );
		private static readonly Vector3	GUN_OFFSET_JUMP_BEGIN	= new Vector3( -20, -42, 0.0f );

		private static readonly Vector3	GUN_OFFSET_CROUCHED		= new Vector3( -20, -33, 0.0f );
		private static readonly Vector3	GUN_OFFSET_CROUCH_TRAN	= new Vector3( -20, -40, 0.0f );
		/// <summary>
		/// Three offsets whose Y goes from -50 through -47 to -32.
		/// </summary>
		private static readonly Vector3[]	GUN_OFFSET_CROUCH_BEGIN	= new Vector3[] {
			new Vector3( -20, -50, 0.0f ),
			new Vector3( -20, -47, 0.0f ),
			new Vector3( -20, -32, 0.0f ),
		};
		/// <summary>
		/// Three offsets whose Y goes from -32 back up to -42, which matches GUN_OFFSET_LAND.
		/// </summary>
		private static readonly Vector3[]	GUN_OFFSET_CROUCH_END	= new Vector3[] {
			new Vector3( -20, -32, 0.0f ),
			new Vector3( -20, -40, 0.0f ),
			new Vector3( -20, -42, 0.0f ),
		};
		private static readonly Vector3	GUN_OFFSET_AIM_UP		= new Vector3( -30, -12, 0.0f );
		private static readonly Vector3	GUN_OFFSET_AIM_UP_LAND	= new Vector3( -30, -6, 0.0f );
		private static readonly Vector3	GUN_OFFSET_AIM_UP_JUMP_BEGIN	= new Vector3( -30, -6, 0.0f );
		/// <summary>
		/// Aim-down offsets use a positive X of 17, while aim-up offsets use -30 and level ones -20
		/// or -33.
		/// </summary>
		private static readonly Vector3	GUN_OFFSET_AIM_DOWN		= new Vector3( 17, -44, 0.0f );
		private static readonly Vector3	GUN_OFFSET_AIM_DOWN_LAND= new Vector3( 17, -37, 0.0f );

		private static readonly Vector3	MELEE_OFFSET_STANDING	= new Vector3( 34, -22, 0.0f );
		private static readonly Vector3	MELEE_OFFSET_CROUCHED	= new Vector3( 25, -4, 0.0f );
		private static readonly Vector3	MELEE_OFFSET_LADDER		= new Vector3( 26, -24, 0.0f );
		private static readonly Vector3	MELEE_OFFSET_ZIPLINE	= new Vector3( 25, -22, 0.0f );

		/// <summary>
		/// Rectangle arguments are X, Y, width and height; the crouched zone has the same 45 by 20
		/// size, 16 units lower.
		/// </summary>
		private static readonly Rectangle	MELEE_STANDING_ZONE	= new Rectangle( 12, -36, 45, 20 );
		private static readonly Rectangle	MELEE_CROUCHED_ZONE	= new Rectangle( 12, -20, 45, 20 );

		/// <summary>
		/// Each entry passes two animation IDs, an offset, an angle and a flag. Anything that reads
		/// this array by index depends on the entry order, so inserting or removing an entry shifts
		/// every later index. The first and last aim-down jump entries pass the same barehanded
		/// animation twice.
		/// </summary>
		public static readonly AnimInfo[]	PLAYER_ANIM_INFO = new AnimInfo[] {
			new AnimInfo( PlayerAnimList.IdleBarehanded, PlayerAnimList.IdleAimstraight, GUN_OFFSET_STANDING, 0.0f, true ),
			new AnimInfo( PlayerAnimList.IdleAimup, PlayerAnimList.IdleAimup, GUN_OFFSET_AIM_UP, -MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.CrouchDownBarehanded, PlayerAnimList.CrouchDownGun, GUN_OFFSET_CROUCH_TRAN, 0.0f, true ),
			new AnimInfo( PlayerAnimList.Crouched, PlayerAnimList.Crouched, GUN_OFFSET_CROUCHED, 0.0f, true ),
			new AnimInfo( PlayerAnimList.CrouchUpBarehanded, PlayerAnimList.CrouchUpGun, GUN_OFFSET_CROUCH_TRAN, 0.0f, true ),
			new AnimInfo( PlayerAnimList.Run, PlayerAnimList.RunGun, GUN_OFFSET_STANDING, 0.0f, true ),
			new AnimInfo( PlayerAnimList.Roll, PlayerAnimList.Roll, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.RollEnd, PlayerAnimList.RollEnd, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.JumpBarehandA, PlayerAnimList.JumpGunA, GUN_OFFSET_JUMP_BEGIN, 0.0f, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandB, PlayerAnimList.JumpGunB, GUN_OFFSET_STANDING, 0.0f, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandC, PlayerAnimList.JumpGunC, GUN_OFFSET_STANDING, 0.0f, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandD, PlayerAnimList.JumpGunD, GUN_OFFSET_STANDING, 0.0f, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandE, PlayerAnimList.JumpGunE, GUN_OFFSET_LAND, 0.0f, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandA, PlayerAnimList.JumpGunAimupA, GUN_OFFSET_AIM_UP_JUMP_BEGIN, -MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandB, PlayerAnimList.JumpGunAimupB, GUN_OFFSET_AIM_UP, -MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandC, PlayerAnimList.JumpGunAimupC, GUN_OFFSET_AIM_UP, -MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandD, PlayerAnimList.JumpGunAimupD, GUN_OFFSET_AIM_UP, -MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandE, PlayerAnimList.JumpGunAimupE, GUN_OFFSET_AIM_UP_LAND, -MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandA, PlayerAnimList.JumpBarehandA, GUN_OFFSET_AIM_DOWN, MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandB, PlayerAnimList.JumpGunAimdownB, GUN_OFFSET_AIM_DOWN, MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandC, PlayerAnimList.JumpGunAimdownC, GUN_OFFSET_AIM_DOWN, MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandD, PlayerAnimList.JumpGunAimdownD, GUN_OFFSET_AIM_DOWN, MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.JumpBarehandE, PlayerAnimList.JumpBarehandE, GUN_OFFSET_AIM_DOWN_LAND, MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.LadderDraw, PlayerAnimList.LadderDraw, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.Hurt, PlayerAnimList.HurtGun, GUN_OFFSET_HURT, 0.0f, true ),
			new AnimInfo( PlayerAnimList.ClimbLadder, PlayerAnimList.ClimbLadder, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.LadderGunIdle, PlayerAnimList.LadderGunIdle, GUN_OFFSET_STANDING, 0.0f, true ),
			new AnimInfo( PlayerAnimList.ClimbLadderEnd, PlayerAnimList.ClimbLadderEnd, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.ClimbLadderBegin, PlayerAnimList.ClimbLadderBegin, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.Pickup, PlayerAnimList.Pickup, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.Death, PlayerAnimList.Death, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.DieInAirBegin, PlayerAnimList.DieInAirBegin, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.DieInAirFall, PlayerAnimList.DieInAirFall, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.DieInAirLand, PlayerAnimList.DieInAirLand, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.DoorB, PlayerAnimList.DoorB, GUN_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.Melee, PlayerAnimList.Melee, MELEE_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.MeleeAir, PlayerAnimList.MeleeAir, MELEE_OFFSET_STANDING, 0.0f, false ),
			new AnimInfo( PlayerAnimList.MeleeCrouch, PlayerAnimList.MeleeCrouch, MELEE_OFFSET_CROUCHED, 0.0f, false ),
			new AnimInfo( PlayerAnimList.MeleeLadder, PlayerAnimList.MeleeLadder, MELEE_OFFSET_LADDER, 0.0f, false ),
			new AnimInfo( PlayerAnimList.ZiplineMelee, PlayerAnimList.ZiplineMelee, MELEE_OFFSET_ZIPLINE, 0.0f, false ),
			new AnimInfo( PlayerAnimList.Grenadethrow, PlayerAnimList.Grenadethrow, MELEE_OFFSET_LADDER, 0.0f, false ),
			new AnimInfo( PlayerAnimList.GrenadeThrowAir, PlayerAnimList.GrenadeThrowAir, MELEE_OFFSET_LADDER, 0.0f, false ),
			new AnimInfo( PlayerAnimList.IdleZiplineBarehanded, PlayerAnimList.IdleZiplineAimstraight, GUN_OFFSET_STANDING, 0.0f, true ),
			new AnimInfo( PlayerAnimList.IdleZiplineAimstraight, PlayerAnimList.IdleZiplineAimup, GUN_OFFSET_AIM_UP, -MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.IdleZiplineAimstraight, PlayerAnimList.IdleZiplineAimdown, GUN_OFFSET_AIM_DOWN, MathHelper.PiOver2, true ),
			new AnimInfo( PlayerAnimList.Intro, PlayerAnimList.Intro, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
			new AnimInfo( PlayerAnimList.Teleport, PlayerAnimList.Teleport, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
			new AnimInfo( PlayerAnimList.PlaceC4, PlayerAnimList.PlaceC4, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
			new AnimInfo( PlayerAnimList.AdrenadlineSyringe, PlayerAnimList.AdrenadlineSyringe, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
			new AnimInfo( PlayerAnimList.Revive, PlayerAnimList.Revive, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
			new AnimInfo( PlayerAnimList.RiotShieldAppear, PlayerAnimList.RiotShieldAppear, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
			new AnimInfo( PlayerAnimList.RiotShieldHold, PlayerAnimList.RiotShieldHold, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
			new AnimInfo( PlayerAnimList.RiotShieldPutaway, PlayerAnimList.RiotShieldPutaway, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
			new AnimInfo( PlayerAnimList.RiotShieldBreak, PlayerAnimList.RiotShieldBreak, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
			new AnimInfo( PlayerAnimList.Victory, PlayerAnimList.Victory, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
			new AnimInfo( PlayerAnimList.MissionFailed, PlayerAnimList.MissionFailed, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
			new AnimInfo( PlayerAnimList.JumpBarehandD, PlayerAnimList.JumpBarehandD, GUN_OFFSET_STANDING, MathHelper.PiOver2, false ),
		};

		#region States
		public void StateTeleportIn( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch ( i_stateStep )
			{
				case FSM.StateStep.Constructor: //OnStateEnter
					PlayAnimation( Anims.Teleport, false );
					// The teleport animation is played backwards from its last frame.
					Animator.PlayReversed();

					if ( IsVisibleOnScreen )
					{
						// The sound plays only when the player is visible on screen; the state
						// itself runs either way.
						AudioManager.Singleton.PlaySound( 259 );
					}
					break;

				case FSM.StateStep.Tick: //OnStayInState
					if ( Animator.Finished )
					{
						// Switches the state machine immediately rather than through DesiredState.
						m_fsm.ChangeState( (byte)States.Idle );
					}
					break;
			}
		}

		public void StateDropC4( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch ( i_stateStep )
			{
				case FSM.StateStep.Constructor: //OnStateEnter
					// Horizontal speed is stopped so the player stays in place while placing the
					// charge.
					StopXSpeed();

					PlayAnimation( Anims.DropC4, false );
					break;

				case FSM.StateStep.Tick: //OnStayInState
				{
					// When the animation has finished the player returns to Idle. Otherwise the
					// charge is spawned on the tick the animator first reaches frame 2; the
					// HasJustChangedFrame check keeps it from spawning again on later ticks that
					// stay on that frame.
					if ( Animator.Finished )
					{
						DesiredState = (PlayerStates)States.Idle;
					}
					else if ( Animator.HasJustChangedFrame == true &&
							Animator.CurrentFrameID == 2 )
					{
						//Only the owner of the object can spawn it
						if ( this.PlayerInfo.IsLocalPlayer == true )
						{
							//Check if its either flipped
							Vector3 vPositionOffset = PlayerSettings.DROP_C4_OFFSET;

							// Mirrors the offset for a flipped sprite, so an X offset of 12
							// becomes -12.
							if ( Animator.HorizontalFlipped == true )
							{
								vPositionOffset.X = -vPositionOffset.X;
							}

							//Spawn C4
							m_droppedC4 = (C4)GameObjectPoolManager.Singleton.SpawnObject( "Objects\\C4", Position + vPositionOffset, true, true );

							// When the pool returns no object, the equipped item is not used up
							// and nothing is dropped.
							if ( m_droppedC4 != null )
							{
								// The spawn position is replaced by the body component's spawn
								// spot for the facing direction.
								Vector2 vSpawnSpot = m_droppedC4.BodyComponent.GetSpawnSpot( IsFacingRight );
								m_droppedC4.Position2D = vSpawnSpot;

								//Discard item
								Invntry.UseEquippedItem( this, GetEquippedItemSlot(), false );
								// Equipment is rebuilt right after the item is used so the
								// player's equipped state matches the inventory.
								InitEquipement();

								//Drop it!
								m_droppedC4.Drop( this );
							}
						}
					}
					break;
				}
			}
		}

		public void StateUseDefibrilator( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch ( i_stateStep )
			{
				case FSM.StateStep.Constructor: //OnStateEnter
					StopXSpeed();

					PlayAnimation( Anims.UseDefibrilator, false );

					// Only the local player sends message 25, and only when a wounded player is
					// set.
					if ( PlayerInfo.IsLocalPlayer && m_woundedPlayer != null )
					{
						SendMessage( m_woundedPlayer, 25, null, true, true );
					}
					break;

				case FSM.StateStep.Tick: //OnStayInState
				{
					//Play RevocingSound
					if ( Animator.HasJustChangedFrame == true &&
						Animator.CurrentFrameID == 6 )
					{
						// The sound is tied to the tick on which frame 6 begins, so it plays once
						// per pass.
						if ( IsVisibleOnScreen == true )
						{
							AudioManager.Singleton.PlaySound( 0 );
						}
					}

					// Only the local player does the finishing logic. Remote copies stay in the
					// state until something else moves them out.
					if ( Animator.Finished == true && PlayerInfo.IsLocalPlayer )
					{
						//Check if we have AdrenalineShots
						bool bUsedSyringe = false;
						// Checks the first two equipped slots and stops after the first
						// AdrenalineShot with a quantity above zero, so at most one shot is used.
						for( int i = 0; i < 2 && bUsedSyringe == false; ++i )
						{
							if ( Invntry.EquippedItems[i].ItmType == ItemType.AdrenalineShot &&
								Invntry.EquippedItems[i].QTY > 0 )
							{
								Invntry.UseEquippedItem( this, i, true );
								InitEquipement();
								bUsedSyringe = true;
							}
						}

						//Do the logic
						if ( m_woundedPlayer != null )
						{
							// Stat 5 counts revives; the achievement unlocks once the new total
							// reaches the requirement, for example on the revive that brings the
							// count up to a requirement of 10.
							int iNewValue = (int)StatsManagerBase.Singleton.IncrementStat(CurrentSave, 5, 1 );

							if ( iNewValue >= AchievementsData.ACHIEVEMENTINFO[(int)(AchievementID.Medic)].m_iRequirement )
							{
								AchievementManager.Singleton.UnlockAchievement( (int)(AchievementID.Medic), PlayerInfo.PlayerNetID );
							}

							// m_woundedPlayer is cleared after message 26, so the Destructor below
							// sends nothing more after a finished revive.
							SendMessage( m_woundedPlayer, 26, null, true, true );
							m_woundedPlayer = null;
						}

						DesiredState = (PlayerStates)States.Idle;
					}
					break;
				}

				case FSM.StateStep.Destructor: //OnStateExit
					// Reached only when the state exits before the revive finished, because a
					// finished revive has already nulled m_woundedPlayer. Message 27 is sent and
					// the wounded player's defibrillation is turned off.
					if ( m_woundedPlayer != null &&
						PlayerInfo.IsLocalPlayer == true )
					{
						SendMessage( m_woundedPlayer, 27, null, true, true );
						m_woundedPlayer.Defibrilating( false );
					}
					break;
			}
		}

		public void StateGetUp( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch ( i_stateStep )
			{
				case FSM.StateStep.Constructor: //OnStateEnter
					PlayAnimation( Anims.GetUp, false );
					// Stat 7 goes up by one each time this state is entered.
					StatsManagerBase.Singleton.IncrementStat(CurrentSave, 7, 1 );
					m_bGettingDefibrilated = false;
					break;

				case FSM.StateStep.Tick: //OnStayInState
					if ( Animator.Finished == true )
					{
						DesiredState = (PlayerStates)States.Idle;
					}
					break;

				case FSM.StateStep.Destructor: //OnStateExit
					// These values apply on every exit, even if the get-up animation was cut
					// short. The hurt timer gives 1.5 seconds of its effect after rising.
					m_fHurtTimer = 1.5f;
					m_bDead = false;
					// The result is truncated toward zero: MaxHP 100 gives 33, MaxHP 10 gives 3,
					// and MaxHP 2 gives 0.
					HP = (int)((float)MaxHP * 0.33f);

					//Reset gravity
					BodyComponent.Enabled = true;
					// Turns the body and its displacement back on so gravity applies again.
					BodyComponent.Displacement.Enabled = true;
					break;
			}
		}

		public void StateUseShield( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch ( i_stateStep )
			{
				case FSM.StateStep.Constructor: //OnStateEnter
				{
					PlayAnimation( Anims.ShieldB, false );
					m_bLeaveRiotShield = false;
					StopXSpeed();
					break;
				}

				case FSM.StateStep.Tick: //OnStayInState
				{
					if ( PlayerInfo.IsLocalPlayer == true )
					{
						// The shield is released when no item is selected, the selected item isn't
						// a riot shield, the use input isn't held, or the shield has no HP left.
						// HasEquippedItemSelected is tested first, so the slot index is read only
						// when an item is selected.
						if ( HasEquippedItemSelected() == false ||
							Invntry.EquippedItems[GetEquippedItemSlot()].ItmType != ItemType.RiotShieldItem ||
							Controller.UseItem( true ) == false ||
							RiotShieldHP <= 0.0f )
						{
							m_bLeaveRiotShield = true;
						}

						if ( RiotShieldHP <= 0.0f )
						{
							// The guard starts the break animation once instead of restarting it
							// on every tick.
							if ( m_currentAnim != Anims.ShieldBreak )
							{
								PlayAnimation( Anims.ShieldBreak, false );
							}
						}
					}

					// A release request takes effect only during ShieldC. If it is set during
					// ShieldB, it waits until ShieldB finishes and ShieldC starts.
					if ( m_bLeaveRiotShield == true &&
						m_currentAnim == Anims.ShieldC )
					{
						PlayAnimation( Anims.ShieldE, false );
					}
					else if ( Animator.Finished == true )
					{
						// The order is ShieldB, then ShieldC, then ShieldE or ShieldBreak, then
						// Idle. ShieldC has no case here, so a finished ShieldC keeps playing
						// until a release is requested.
						switch( m_currentAnim )
						{
							case Anims.ShieldB:
								PlayAnimation( Anims.ShieldC, false );
								break;

							case Anims.ShieldE:
							case Anims.ShieldBreak:
								DesiredState = (PlayerStates)States.Idle;
								break;
						}
					}
					break;
				}

				case FSM.StateStep.Destructor: //OnStateExit
					// Shield HP is refilled to 50000 only when it was used up; a partly damaged
					// shield keeps its value.
					if ( RiotShieldHP <= 0.0f )
					{
						RiotShieldHP = 50000.0f;
					}
					break;
			}
		}

		public void StateParachute( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch ( i_stateStep )
			{
				case FSM.StateStep.Constructor: //OnStateEnter
					// The player is moved 400 units toward negative Y, and the parachute is placed
					// 32 units further along that axis.
					Position = Position + new Vector3( 0.0f, -400.0f, 0.0f );

					m_parachute.Visible = true;
					m_parachute.CurrentAnimation = 0;
					m_parachute.SetPosition( Position - new Vector3( 0.0f, 32.0f, 0.0f ) );

					PlayAnimation( Anims.Parachute, false );

					// Speed starts at the 120-unit Y maximum, so the descent runs at a constant
					// rate from the first tick. When a HUD is present the body stays disabled
					// while it shows a cutscene.
					BodyComponent.Displacement.MaxSpeed = new Vector3( 0.0f, 120.0f, 0.0f );
					BodyComponent.Displacement.Speed = BodyComponent.Displacement.MaxSpeed;

					//Can't land until intro is finished
					BodyComponent.Enabled = PersonalHUD == null ? true : !PersonalHUD.IsWatchingCutscene();

					// A fade-out that is still running when the parachute starts is stopped and
					// the camera is forced to reset.
					if ( Camera != null &&
						Camera.Fader.Fadestate == FadeState.FadingOut )
					{
						Camera.ForceReset = true;
						Camera.Fader.StopFade( 1.0f );
					}
					break;

				case FSM.StateStep.Tick: //OnStayInState
					// Only the local player polls the cutscene here. A remote player with a
					// disabled body falls through to the movement branch.
					if ( BodyComponent.Enabled == false &&
						PlayerInfo.IsLocalPlayer == true )
					{
						//Can't land until intro is finished
						BodyComponent.Enabled = PersonalHUD == null ? true : !PersonalHUD.IsWatchingCutscene();
					}
					else
					{
						UpdateGroundDetection( i_fDeltaTime, true );
						UpdateMovement( i_fDeltaTime, true );

						// Landing needs a non-negative Y speed and a playfield collision with
						// negative Y on the same tick.
						if ( BodyComponent.Displacement.Speed.Y >= 0.0f &&
							BodyComponent.PlayfieldCollision.Y < 0.0f )
						{
							m_parachute.CurrentAnimation = 1;
							DesiredState = PlayerStates.Land;
						}
					}
					break;

				case FSM.StateStep.Destructor: //OnStateExit
					// The exit height becomes the fall start point, and falling begins from zero
					// speed under the normal gravity cap.
					m_fFallPeakHeight = Position.Y;

					//Start at 0
					BodyComponent.Displacement.Speed = Vector3.Zero;

					//Set the "Falling" Max speed
					BodyComponent.Displacement.MaxSpeed = GetGravityMax( true );
					break;
			}
		}

		public void StateFlyMode( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch( i_stateStep )
			{
				case FSM.StateStep.Constructor:
					PlayAnimation( Anims.Fall_C, false );

					// With the body disabled, gravity and collision don't move the player; only
					// the input below does.
					BodyComponent.Enabled = false;
					m_fHurtTimer = 100;
					break;

				case FSM.StateStep.Tick:
					if ( InMenu == false &&
						Controller != null )
					{
						// The hurt timer is reset to 100 on each active tick so it doesn't run
						// down while flying.
						m_fHurtTimer = 100;

						Vector2 vInputDir = Controller.GetDirection( false );
						// Input Y is negated before it is added to the position.
						vInputDir.Y = -vInputDir.Y;

						// Moves 10 units per tick; i_fDeltaTime is not used, so speed depends on
						// the update rate.
						Position2D += vInputDir * 10.0f;

						if ( Controller.Cancel() == true )
						{
							DesiredState = (PlayerStates)States.Idle;
						}
					}
					break;

				// Restores the body, resets it and sets the falling speed cap so normal physics
				// resume, then clears the hurt timer.
				case FSM.StateStep.Destructor:
					BodyComponent.Enabled = true;
					BodyComponent.Reset();
					BodyComponent.Displacement.MaxSpeed = GetGravityMax( true );

					m_fHurtTimer = 0;
					break;
			}
		}
		#endregion
	}
}
