/*
 * Drives a mandrake enemy through a byte-keyed state machine whose custom states are registered in
 * AddStates after the base enemy states. A placed mandrake starts Buried, pops up once a target is
 * found and then either patrols (Scanner) or hops toward the player (Acrobatic). One created
 * through Spawn skips the burial, is forced Acrobatic and is deactivated instead of respawning
 * after death. Idle, Walk and Attack share m_timer and m_mHasHitWall, so a state's constructor
 * resets the ones it reads. The spawned flag and variant travel in network packets so remote
 * copies take the same branches.
 */
using System;
using System.Collections.Generic;
using Paris;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System.Networking;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris.System.Utilities;
using Paris.Damage;
using Microsoft.Xna.Framework;
using System.IO;
using Paris.Game.Actor.Objects;

namespace Paris.Game.Actor
{
	class Mandrake : Enemy
	{
		#region Attributes

		protected enum MandrakeStates
		{
			/// <summary>
			/// Custom states are numbered from EnemyStates.Custom so their byte values never collide
			/// with the base enemy states; the order here must match the order of AddState calls in
			/// AddStates.
			/// </summary>
			Buried = (int)EnemyStates.Custom,
			Walk,
			Attack,
			Turn,
			Jump,
			Fall,
			Land,

			Count,
			/// <summary>
			/// Custom aliases Count so a further subclass can number its own states right after
			/// Land.
			/// </summary>
			Custom = Count,
		}
		public enum Variant
		{
			Scanner,
			Acrobatic
		};

		[Engine.GameObjectAttributes(Engine.GameObjectAttributes.PropertyScope.Instance)]
		[global::System.ComponentModel.Category("Instance")]
		[global::System.ComponentModel.Description("Scanner mandrake will patrol, acrobatic will jump around in a annoying behavior.")]
		public Variant MandrakeVariant { get; set; }

		const float WALK_SPEED = 60f;
		const float RUN_SPEED = 120f;
		/// <summary>
		/// Patrol half-width, measured from InitialPosition in both directions.
		/// </summary>
		const float WALK_DISTANCE = 240f;

		const float IDLE_TIMER_SCANNER = 0.25f;
		const float IDLE_TIMER_ACROBATIC = 0f;

		readonly Vector3 JUMP_IMPULSE_LOW = new Vector3( 0f, -216f, 0f );
		readonly Vector3 JUMP_IMPULSE_HIGH = new Vector3( 0f, -400f, 0f );
		const float VIEW_DISTANCE_FOR_HIGH_JUMP = 96f;
		const int VIEW_DISTANCE_ACROBATIC = 224;
		const float TURN_DELAY = 0.4f;

		/// <summary>
		/// Seconds since entering Idle or Attack; each of those constructors sets it back to zero.
		/// </summary>
		float m_timer;
		/// <summary>
		/// Set only by Spawn; keeps Reset from burying the mandrake and makes its death final.
		/// </summary>
		bool m_mSpawned = false;
		const int VIEW_DISTANCE_PATROL = 240;
		const int VIEW_DISTANCE_ATTACKING = 240;
		const float VIEW_DISTANCE_BACK_RATIO = 0.5f;
		const float JUMP_DISTANCE_LOW = 24f;
		const float JUMP_DISTANCE_HIGH = 48f;
		/// <summary>
		/// Refreshed from X playfield collision on each Walk or Attack tick, and read by Idle to
		/// decide whether to turn before walking again.
		/// </summary>
		bool m_mHasHitWall;
		/// <summary>
		/// Captured when death starts; picks the death animation and sound and turns off the death
		/// flash.
		/// </summary>
		bool m_mDiedInAir;
		#endregion

		public Mandrake()
		{
			MandrakeVariant = Variant.Scanner;
			// The view rectangle is centred horizontally (X from -320 to 320) and reaches 256
			// units up but only 16 down from its anchor.
			m_viewDistance.Width = 640;
			m_viewDistance.Height = 272;
			m_viewDistance.X = -320;
			m_viewDistance.Y = -256;
		}

		public override Vector3 JumpImpulse
		{
			get
			{
				// Only horizontal distance counts. A target 50 units away gets the high impulse,
				// and one 100 away (or none, which gives infinity) gets the low one; JumpDistance
				// uses the same 96-unit threshold.
				return ( GetDistanceToTarget() < VIEW_DISTANCE_FOR_HIGH_JUMP ) ? JUMP_IMPULSE_HIGH : JUMP_IMPULSE_LOW;
			}
		}

		public override float JumpDistance
		{
			get
			{
				return ( GetDistanceToTarget() < VIEW_DISTANCE_FOR_HIGH_JUMP ) ? JUMP_DISTANCE_HIGH : JUMP_DISTANCE_LOW;
			}
		}		

		public override int JumpAnimation
		{
			get { return 9; }
		}

		public override byte JumpState
		{
			get { return (byte)MandrakeStates.Jump; }
		}

		protected override bool FlipToDamageOnHurt { get { return true; } }

		public static Mandrake Spawn( Vector3 position, Vector3 impulse )
		{
			// Only the host creates mandrakes; clients get null and learn of the object through
			// packets.
			if (!NetworkManagerBase.Singleton.IsHost) return null;

			// The as-cast yields null when the pool returns nothing or another type, which the
			// null check below handles.
			Mandrake m = GameObjectPoolManager.Singleton.SpawnObject( "Enemy\\Mandrake", position, true, true ) as Mandrake;

			if( m != null )
			{
				// Marking it spawned keeps Reset from sending it into Buried and makes
				// StateWaitForRespawn deactivate it.
				m.m_mSpawned = true;
				m.MandrakeVariant = Variant.Acrobatic;
				m.m_fsm.SetState( (byte) MandrakeStates.Jump );

				// Facing follows the sign of the horizontal impulse, so a leftward launch faces
				// left.
				m.Animator.HorizontalFlipped = ( impulse.X < 0.0f );

				// The body is launched by hand: the impulse becomes the speed and gravity the
				// acceleration. The speed cap is the gravity limit plus the impulse's X part, so
				// an impulse X of 80 raises the horizontal cap by 80.
				m.BodyComponent.Displacement.Speed = impulse;
				m.BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
				m.BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX + impulse * Vector3.UnitX;
				m.BodyComponent.Enabled = true;
			}
			return m;
		}

		#region Live & Death

		public override bool FlashOnDeath { get { return !m_mDiedInAir; } }
		protected override bool FallOnDeath { get { return false; } }

		protected override void StartZoneDamage()
		{
			MKDamageInfo info = new MKDamageInfo( this, BodyRawDamage, BodyElementalDamage, BodyElementalDamageType );
			// Contact damage box is 14 wide, centred on X, and 17 tall, ending at the origin's Y.
			Rectangle box = new Rectangle( -7, -17, 14, 17 );
			StartZoneDamage( box, info );
		}
		#endregion
		#region AddStates
		protected override void AddStates()
		{
			// Base states come first so the custom ones land at EnemyStates.Custom onward, in
			// MandrakeStates order.
			base.AddStates();
			m_fsm.AddState( new FSM.State( StateBuried ) );
			m_fsm.AddState( new FSM.State( StateWalk ) );
			m_fsm.AddState( new FSM.State( StateAttack ) );
			m_fsm.AddState( new FSM.State( StateTurn ) );
			m_fsm.AddState( new FSM.State( StateJump ) );
			m_fsm.AddState( new FSM.State( StateFall ) );
			m_fsm.AddState( new FSM.State( StateLand ) );
		}
		#endregion
		#region Override
		public override void Reset()
		{
			base.Reset();

			// Placed mandrakes go back underground on every reset; spawned ones keep the state
			// Spawn gave them.
			if( !m_mSpawned )
				m_fsm.SetState( (byte) MandrakeStates.Buried );
		}
		float GetDistanceToTarget()
		{
			Player player = GetTargetPlayer();
			// Returns positive infinity with no target, so every closer-than test against it
			// fails.
			return player != null ? Math.Abs( player.Position.X - Position.X ) : float.PositiveInfinity;
		}
		#endregion
		#region DEBUG
		public override void RenderDebug()
		{
			base.RenderDebug();
			if( m_fsm.IsInState( (byte) MandrakeStates.Walk ) )
			{
				Rectangle rect = Rectangle.Empty;
				// The cast applies before doubling, giving a 480-wide box centred on the start
				// point with its bottom edge at the start Y; it shows the patrol range tested in
				// Idle and Walk.
				rect.Width = (int) WALK_DISTANCE * 2;
				rect.Height = BodyComponent.CollisionRect.Height;
				rect = ParisMath.CenterOn( rect, InitialPosition );
				rect.Y = (int) InitialPosition.Y - rect.Height;
				Renderer.Singleton.DrawRectangle( rect, Color.Green );
				
			}
		}
		public override void RenderEditor()
		{
			base.RenderEditor();
			// Same patrol-range box, drawn only while the object is selected in the editor.
			if( Selected )
			{
				Rectangle rect = Rectangle.Empty;
				rect.Width = (int) WALK_DISTANCE * 2;
				rect.Height = BodyComponent.CollisionRect.Height;
				rect = ParisMath.CenterOn( rect, InitialPosition );
				rect.Y = (int) InitialPosition.Y - rect.Height;
				Renderer.Singleton.DrawRectangle( rect, Color.Green );
			}
		}

		#endregion


		#region Packets

		public override void WritePacket( BinaryWriter writer )
		{
			// Fields are appended after the base payload; ReadPacket must read them in the same
			// order and types.
			base.WritePacket( writer );

			writer.Write( m_mSpawned );
			writer.Write( (byte) MandrakeVariant );
		}

		public override bool ReadPacket( BinaryReader reader )
		{
			bool rv = base.ReadPacket( reader );

			m_mSpawned = reader.ReadBoolean();
			MandrakeVariant = (Variant) reader.ReadByte();

			return rv;
		}
		#endregion
		#region States
		public void StateBuried( FSM.StateStep stateStep, float deltaTime )
		{
			switch( stateStep )
			{
				case FSM.StateStep.Constructor:
					// The body is off while buried, so it neither moves nor collides until it
					// emerges.
					BodyComponent.Enabled = false;
					Animator.CurrentAnimation = 4;
					UpdateViewZone( ViewDistance );

					break;
				case FSM.StateStep.Tick:
					if( UpdateTarget( true ) )
					{
						// Testing the animation first makes the emerge sound play once, not on
						// every tick the target stays in view.
						if( Animator.CurrentAnimation != 1 )
						{
							if( IsVisibleOnScreen ) AudioManager.Singleton.PlaySound( 175 );
							Animator.CurrentAnimation = 1;
						}
					}

					// The burrow is left only after the emerge animation has fully played, and the
					// Destructor then turns the body back on.
					if( Animator.CurrentAnimation == 1 && Animator.Finished )
						m_fsm.ChangeState( (byte) States.Idle );

					break;
				case FSM.StateStep.Destructor:
					BodyComponent.Enabled = true;
					break;
			}
		}

		public override void StateIdle( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			// Base idle logic runs before the mandrake's own handling at every step.
			base.StateIdle( i_stateStep, i_fDeltaTime );
			switch( i_stateStep )
			{
				case FSM.StateStep.Constructor:

					m_timer = 0f;
					Animator.CurrentAnimation = 0;
					
					// Scanners use a forward view zone with a back ratio of 0.5, while acrobatic
					// ones use a radius of 224.
					if( MandrakeVariant == Variant.Scanner )
						UpdateViewZone( VIEW_DISTANCE_PATROL, VIEW_DISTANCE_BACK_RATIO );
					else
						UpdateViewZoneRadius( VIEW_DISTANCE_ACROBATIC );

					SetWalkSpeed( 0f, 0f, 0f );

					// Acrobatic mandrakes change their tile mask on each entry to Idle, dropping
					// LIQUID and adding FALLTHRU.
					if( MandrakeVariant == Variant.Acrobatic )
                        BodyComponent.CollideWithTiles = (BodyComponent.CollideWithTiles.Remove(PlayfieldMask.LIQUID)).
                            Add(PlayfieldMask.FALLTHRU);
					break;

				case FSM.StateStep.Tick:
					m_timer += i_fDeltaTime;
					
					if( MandrakeVariant == Variant.Scanner )
					{
						// Scanner: check for transition to Walk state
						if( m_timer > IDLE_TIMER_SCANNER )
						{
							// After the 0.25 s pause a scanner always walks on, turning first if
							// it is past 240 units from its start on the side it faces or last hit
							// a wall. Example: start X 100, facing right at X 345; 245 exceeds
							// 240, so it flips.
							if( ( IsFacingRight &&
								Position.X - InitialPosition.X > WALK_DISTANCE ) ||
								( !IsFacingRight &&
								InitialPosition.X - Position.X > WALK_DISTANCE )||
								m_mHasHitWall )
							{
								Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
							}
							m_fsm.ChangeState( (byte) MandrakeStates.Walk );
						}
						else if( UpdateTarget( false ) && !m_mHasHitWall )
						{
							// During the pause it charges a seen target, unless the last walk
							// ended against a wall.
							m_fsm.ChangeState( (byte) MandrakeStates.Attack );
						}
					}
					else
					{
						// Acrobatic: check for transition to the annoying Jump state
						if( UpdateTarget( true ) )
						{
							// The flip flag is set opposite to the target side, so it faces the
							// player before deciding to jump.
							Animator.HorizontalFlipped =
								!IsTargetOnRight();

							// m_timer has already been advanced this tick, so this test only
							// blocks a jump on a tick with no elapsed time.
							if( GetDistanceToTarget() < VIEW_DISTANCE_ACROBATIC &&
								m_timer > 0.0f )
							{
								m_fsm.ChangeState( (byte) MandrakeStates.Jump );
							}
						}
					}

					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		public void StateWalk( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch( i_stateStep )
			{
				case FSM.StateStep.Constructor:

					Animator.CurrentAnimation = 5;
					SetWalkSpeed( 0f, WALK_SPEED, 0f );
					m_mHasHitWall = false;
					break;

				case FSM.StateStep.Tick:
					// Walk keeps the wall flag current so Idle can tell why walking stopped.
					m_mHasHitWall = BodyComponent.HasCollidedWithPlayfieldOnX;

					// Same 240-unit range test as Idle; on a wall or at the limit it flips and
					// reapplies the walk speed.
					if( m_mHasHitWall ||
						( ( IsFacingRight &&
						Position.X - InitialPosition.X > WALK_DISTANCE ) ||
						( !IsFacingRight &&
						InitialPosition.X - Position.X > WALK_DISTANCE ) ) )
					{
						Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
						SetWalkSpeed( 0f, WALK_SPEED, 0f );
					}
					// A seen target switches to Attack even on a tick that just flipped.
					if( UpdateTarget( false ) )
					{
						m_fsm.ChangeState( (byte) MandrakeStates.Attack );
					}
					break;

				case FSM.StateStep.Destructor:
					// Stops the walk so the next state starts from rest.
					SetWalkSpeed( 0f, 0f, 0f );
					break;
			}
		}

		public void StateAttack( FSM.StateStep stateStep, float deltaTime )
		{
			switch( stateStep )
			{
				case FSM.StateStep.Constructor:
					UpdateViewZone( VIEW_DISTANCE_ATTACKING, VIEW_DISTANCE_ATTACKING );
					Animator.CurrentAnimation = 6;
					SetWalkSpeed( 0f, RUN_SPEED, 0f );
					m_mHasHitWall = false;
					// Restarting m_timer makes the 0.4 s turn delay count from the start of the
					// charge.
					m_timer = 0f;

					if( IsVisibleOnScreen )
						AudioManager.Singleton.PlaySound( 179 );
					break;

				case FSM.StateStep.Tick:
					m_mHasHitWall = BodyComponent.HasCollidedWithPlayfieldOnX;
					m_timer += deltaTime;
					// A wall ends the charge with Turn, and losing the target drops back to
					// patrolling.
					if( m_mHasHitWall )
					{
						m_fsm.ChangeState( (byte) MandrakeStates.Turn );
					}
					else if( !UpdateTarget( false ) )
					{
						m_fsm.ChangeState( (byte) MandrakeStates.Walk );
					}
					else
					{
						// The sound replays each time the run animation reports finished while the
						// charge goes on.
						if( Animator.Finished )
						{
							if( IsVisibleOnScreen )
								AudioManager.Singleton.PlaySound( 179 );
						}
						if( BodyComponent.HasCollidedWithPlayfieldOnX )
						{
							Animator.HorizontalFlipped =
								!Animator.HorizontalFlipped;
							BodyComponent.Displacement.MaxSpeed *=
								Vector3.UnitX * -1f;
						}
						else if( IsFacingRight != IsTargetOnRight() )
						{
							// A target switching sides triggers Turn only after 0.4 s in Attack,
							// so early crossings are ignored.
							if(m_timer > TURN_DELAY)
								m_fsm.ChangeState( (byte) MandrakeStates.Turn );
						}
					}
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		public void StateTurn( FSM.StateStep stateStep, float deltaTime )
		{
			switch( stateStep )
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = 8;
					// Scales the speed cap to a fifth while the turn plays, so a 120 run cap
					// becomes 24.
					BodyComponent.Displacement.MaxSpeed *= 0.2f;
					break;

				case FSM.StateStep.Tick:
					if( Animator.Finished )
					{
						// Whether it resumes the charge or idles is decided only once the turn
						// animation is done.
						if( UpdateTarget( false ) )
							m_fsm.ChangeState( (byte) MandrakeStates.Attack );
						else
							m_fsm.ChangeState( (byte) States.Idle );
					}
					break;

				case FSM.StateStep.Destructor:
					// The facing flips on exit, so the new direction holds whichever state comes
					// next.
					Animator.HorizontalFlipped =
						!Animator.HorizontalFlipped;
					break;
			}
		}

		public override void StateWaitForRespawn( FSM.StateStep stateStep, float deltaTime )
		{
			// Spawned mandrakes are deactivated rather than waiting to respawn.
			if( !m_mSpawned )
				base.StateWaitForRespawn( stateStep, deltaTime );
			else
				Active = false; // ...stay DEAD !
		}

		public override void StateDead( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			base.StateDead( i_stateStep, i_fDeltaTime );

			if( i_stateStep == FSM.StateStep.Constructor )
			{
				// No Y contact at the moment of death counts as dying in the air. That picks the
				// airborne animation and sound and, through FlashOnDeath, skips the flash.
				m_mDiedInAir = !BodyComponent.HasCollidedWithPlayfieldOnY;

				Animator.CurrentAnimation = m_mDiedInAir ? 14 : 3;

				if( IsVisibleOnScreen )
				{
					if( m_mDiedInAir )
						AudioManager.Singleton.PlaySound( 178 );
					else
						AudioManager.Singleton.PlaySound( 177 );
				}
			}
		}
		#endregion
	}
}
