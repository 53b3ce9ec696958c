/*
 * Moves an elevator platform between ElevatorFloor markers stacked in one vertical column. Reset
 * collects the floors, orders them from top to bottom and snaps the elevator to the one nearest
 * its start. UseElevator only picks a target floor. The Idle tick then sees the height mismatch
 * and switches to MoveVertical, which drives the body, keeps riders inside and, on exit, aligns
 * everything exactly on the floor. After more than a second with nobody nearby, the idle state
 * sends the elevator toward a player in its column, or back and forth between its ends. Motion
 * state and riders travel in network packets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System.Helper;
using Paris.Game.Data;
using Paris.System;
using Paris.System.FSM;

namespace Paris.Game.Actor.Objects
{
	public class Elevator : Platform
	{
		const float DEFAULT_MOVE_SPEED = 60.0f;
		const float IDLE_TIMER = 1.0f;

		float mIdleTimer;
		bool mIdleMoveUp;

		List<ElevatorFloor> mFloors;
		/// <summary>
		/// Target floor while moving and the floor the elevator rests on while idle; null when no
		/// floors were found.
		/// </summary>
		ElevatorFloor mCurrentFloor;

		#region Properties

		[GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
		[Category("Class")]
		[Description("Zone that delimits the interior of the elevator.")]
		public virtual Rectangle Boxe
		{
			get;
			set;
		}

		public override Vector3 Position
		{
			get
			{
				return base.Position;
			}
			set
			{
				base.Position = value;

				// Only in the editor, moving the elevator re-detects its floors, so the debug
				// drawing follows the object as it is dragged.
				if (ContextManager.Singleton.EditorMode)
					UpdateElevatorFloors();
			}
		}

		public bool IsAtTopFloor
		{
			get
			{
				// With no floors or no current floor, both end checks report true.
				if (mCurrentFloor == null || mFloors.Count == 0)
					return true;

				return mCurrentFloor == mFloors.First();
			}
		}

		public bool IsAtBottomFloor
		{
			get
			{
				if (mCurrentFloor == null || mFloors.Count == 0)
					return true;

				return mCurrentFloor == mFloors.Last();
			}
		}

		List<Player> mPlayers = new List<Player>();
		#endregion

		bool mMoveUp = false;

		public Elevator()
		{
			MovingZone = Rectangle.Empty;
			MoveSpeed = DEFAULT_MOVE_SPEED;
			// Default interior is 64 wide and 80 tall, centred on X and ending at the elevator's
			// position, so it sits above that point.
			Boxe = new Rectangle(-32, -80, 64, 80);
		}

		public bool IsPlayerOnElevator(Player player)
		{
			return mPlayers.Contains(player);
		}

		void UpdateElevatorFloors()
		{
			var detectZone = GetFloorDetectZone();

			// Ascending Y puts the top floor first, since moving up uses a negative speed; Level
			// counts down from the top, so with three floors the levels are 3, 2, 1 from top to
			// bottom.
			mFloors = Scene2d.Active.GetGameObjectsOfType<ElevatorFloor>()
				 .Where(go => detectZone.Contains(go.Position.ToPoint()))
				 .OrderBy(x => (x.Position.Y)).ToList();

			for (int i = 0; i < mFloors.Count; ++i)
			{
				mFloors[i].Level = mFloors.Count - i;
			}
		}

		Rectangle GetFloorDetectZone()
		{
			// The editor uses the live position so dragging updates detection, while play uses the
			// spawn position so the column does not move with the elevator.
			var startPos = ContextManager.Singleton.EditorMode ? Position : InitialPosition;

			Rectangle fullRegion = new Rectangle();

			if (MovingZone.IsEmpty)
			{
				// Without a MovingZone the column spans the whole collision layer height, tile
				// count times tile size, from Y 0.
				fullRegion.Height = (int)Scene2d.Active.Playfield.CollisionLayer.Size.Y;
				fullRegion.Height *= Scene2d.Active.Playfield.CollisionLayer.TileSize;
				fullRegion.Y = 0;
			}
			else
			{
				fullRegion = MovingZone.OffsetExt(startPos);
			}



			// The column is as wide as the elevator's collision rect and centred on the start X:
			// width 64 at X 200 gives X 168.
			fullRegion.Width = BodyComponent.CollisionRect.Width;
			fullRegion.X = (int)(startPos.X - (fullRegion.Width / 2));
			return fullRegion;
		}

		ElevatorFloor FindNext(bool up)
		{
			// Expects mCurrentFloor to be set; index - 1 is the floor above and index + 1 the
			// floor below because of the top-first ordering.
			var index = mFloors.FindIndex(x => x.Level == mCurrentFloor.Level);

			if (up && !IsAtTopFloor)
				return mFloors[index - 1];
			else if (!up && !IsAtBottomFloor)
				return mFloors[index + 1];

			return null;
		}


		#region API

		public void UseElevator(bool moveUp)
		{
			// Requests are ignored while moving; the tick of the Idle state starts the motion once
			// mCurrentFloor differs from the current height.
			if (m_fsm.IsInState((byte)PlatformStates.Idle))
			{
				var newFloor = FindNext(moveUp);

				if (newFloor != null && newFloor != mCurrentFloor)
				{
					ForceNetworkSync = true;
					mMoveUp = moveUp;
					mCurrentFloor = newFloor;
				}
			}
		}

		#endregion

		#region Game Loop

		public override void Init()
		{
			base.Init();
			// Gravity and the base movement patterns are switched off because all motion comes
			// from this class's states.
			FallingWeight = 0;
			JumpThrough = true;
			FallPattern = FallPatterns.NoMovement;
			MovePattern = MovingPatterns.NoMovement;
		}

		public override void PostTick(float i_fDeltaTime)
		{
			base.PostTick(i_fDeltaTime);
		}

		public override void WritePacket(BinaryWriter writer)
		{
			// Field order here must match ReadPacket exactly, and the base data follows in both.
			writer.Write(mMoveUp);
			writer.Write(mIdleTimer);
			writer.Write(mIdleMoveUp);
			writer.WriteObjectLink(mCurrentFloor);
			writer.WriteObjectLinks(mPlayers);

			base.WritePacket(writer);
		}

		public override bool ReadPacket(BinaryReader reader)
		{
			mMoveUp = reader.ReadBoolean();
			mIdleTimer = reader.ReadSingle();
			mIdleMoveUp = reader.ReadBoolean();
			mCurrentFloor = reader.ReadObjectLink() as ElevatorFloor;
			mPlayers = reader.ReadObjectLinks<Player>();

			var result = base.ReadPacket(reader);

			// A client receiving a mid-move packet re-snaps the riders so they stay inside the
			// cabin.
			if (m_fsm.IsInState((byte)PlatformStates.MoveVertical))
			{
				foreach (var p in mPlayers)
					SnapPlayerInside(p);
			}

			return result;
		}

		public override void Reset()
		{
			mIdleMoveUp = true;
			base.Reset();

			UpdateElevatorFloors();

			if (mFloors.Count != 0)
			{
				if (!ContextManager.Singleton.EditorMode)
				{
					// The nearest floor is chosen by vertical distance to the spawn height, and
					// the elevator jumps onto it; in the editor the placed position is kept.
					mCurrentFloor = mFloors.OrderBy(x => Math.Abs(x.Position.Y - InitialPosition.Y)).First();
					Position = new Vector3(Position.X, mCurrentFloor.Position.Y, 0.0f);
				}
			}
			else
			{
				mCurrentFloor = null;
				Position = InitialPosition;
			}
		}
		#endregion

		#region Rendering
		public override void RenderDebug()
		{
			RenderBoxes(InitialPosition);
		}

		protected override void RenderBoxes(Vector3 pos)
		{
			base.RenderBoxes(pos);
			foreach (var f in mFloors)
			{
				f.RenderBoxes();
			}

			Renderer.Singleton.DrawRectangle(Boxe.OffsetExt(Position), Color.Beige);

			if (mFloors.Count != 0)
			{
				var r1 = BodyComponent.CollisionRect.OffsetExt(pos);

				// The yellow travel span runs from one interior height above the top floor down to
				// the bottom floor: floors at Y 100 and 400 with height 80 give Y 20 and height
				// 380.
				r1.Y = (int)mFloors.First().Position.Y - Boxe.Height;
				r1.Height = Boxe.Height + (int)(mFloors.Last().Position.Y - mFloors.First().Position.Y);

				Renderer.Singleton.DrawRectangle(r1, Color.Yellow);
			}
			else
			{
				Renderer.Singleton.DrawRectangle(GetFloorDetectZone(), Color.Yellow);
			}

			if (m_fsm.IsInState((byte)PlatformStates.Idle))
			{
				var r2 = Boxe.OffsetExt(Position);
				// Violet zone matches the proximity block used by the idle state, 64 pixels wider
				// on each side.
				r2.Inflate(64, 0);
				Renderer.Singleton.DrawRectangle(r2, Color.BlueViolet);
			}
		}

		#endregion

		#region Collision



		public override void HasCollidedWith(RigidBody i_bodyContact)
		{
			base.HasCollidedWith(i_bodyContact);

			// Players touching the elevator while it rises are recorded as riders; the list is
			// cleared on entering Idle.
			if (mMoveUp
				&& i_bodyContact.Owner != null
				 && i_bodyContact.Owner is Player
				 && m_fsm.IsInState((byte)PlatformStates.MoveVertical)
				 && !mPlayers.Contains(i_bodyContact.Owner as Player))
			{
				mPlayers.Add(i_bodyContact.Owner as Player);
			}
		}

		Rectangle GetSnapRect()
		{
			var rect = Boxe.OffsetExt(Position);
			// Interior shrunk by 4 pixels on each side, used both to pick players to snap and to
			// bound them.
			rect.Inflate(-4, 0);

			return rect;
		}


		bool WouldPlayerGoPhysicalTiles(Player player)
		{
			if (player.BodyComponent == null)
				return false;

			// Predicts the player's rect after the elevator's speed times 0.033333335 seconds and
			// tests it against solid tiles.
			var movingRect = player.BodyComponent.CollisionRect.OffsetExt(player.Position + (BodyComponent.Displacement.Speed * 0.033333335f));

			return Scene2d.Active.Playfield.CollisionLayer.HasCollidableTileOfType(PlayfieldMask.PHYSICALS, movingRect);
		}

		void SnapPlayerInside(Player player)
		{
			bool needSnap = false;

			if (!mMoveUp)
			{

			}
			else if (player.Position.Y < Position.Y && player.Position.Y > mCurrentFloor.Position.Y)
			{
				if (WouldPlayerGoPhysicalTiles(player))
				{
					var playerCollisionRect = player.BodyComponent.CollisionRect;
					var movingZone = BodyComponent.CollisionRect.OffsetExt(Position);
					var snapRect = GetSnapRect();
					var safeZone = Rectangle.Empty;

					// The bounds are expressed for the player's position rather than its rect.
					// With a snap rect at 172 and 56 wide, and a player rect starting at -10 and
					// 20 wide, X can range from 182 to 218, keeping the rect within 172 to 228.
					safeZone.X = snapRect.Left - playerCollisionRect.Left;
					safeZone.Y = 0;
					safeZone.Width = snapRect.Width - playerCollisionRect.Width;
					safeZone.Height = movingZone.Top;
					needSnap = true;

					player.Position2D = player.Position2D.Clamp(safeZone);
				}
			}

			if (needSnap)
			{
				if (player.PlayerInfo.IsLocalPlayer)
					player.ForceNetworkSync = true;
				// A snapped player is linked through the collision path if it is not already
				// linked, so the exit step carries it to the floor height.
				if (!BodyComponent.LinkedBodies.Contains(player.BodyComponent))
				{
					HasCollidedWith(player.BodyComponent);
				}
			}
		}

		#endregion

		#region Tools

		public override string GetEditorTexture()
		{
			return @"Editor\Objects\Elevator";
		}
		#endregion

		#region FSM

		public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					#region ENTER
					BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
					mIdleTimer = 0.0f;

					mPlayers.Clear();
					#endregion
					break;
				case FSM.StateStep.Tick:
					#region UPDATE
					// A target height different from the current one means UseElevator was called;
					// movement starts and the rest of the idle logic is skipped this tick.
					if (mCurrentFloor != null && mCurrentFloor.Position.Y != Position.Y)
					{
						m_fsm.ChangeState((byte)PlatformStates.MoveVertical);
						break;
					}

					bool hasPlayerInside = false;


					foreach (Player p in PlayerSpawner.Singleton.Players)
					{
						if (p.IsAlive)
						{
							// Fully contained players receive a Trigger message, and they also
							// block automatic movement.
							if (Boxe.OffsetExt(Position).Contains(p.BodyComponent.CollisionRect.OffsetExt(p.Position)))
							{
								SendMessage(p, (int)MessageType.Trigger, null);
								hasPlayerInside = true;
							}

							//Don't update if there is som player in proximity
							var blockZone = Boxe.OffsetExt(Position);
							blockZone.Inflate(64, 0);

							if (blockZone.Intersects(p.BodyComponent.CollisionRect.OffsetExt(p.Position)))
							{
								hasPlayerInside = true;
							}
						}

					}
					if (!hasPlayerInside)
					{
						mIdleTimer += deltaTime;

						// Automatic movement happens only after more than IDLE_TIMER seconds with
						// no player in or near the cabin.
						if (mIdleTimer > IDLE_TIMER)
						{
							var fullRegion = GetFloorDetectZone();

							Player closestPlayer = null;
							// Takes the first alive player in list order whose vulnerability box
							// overlaps the floor column.
							foreach (Player p in PlayerSpawner.Singleton.Players)
							{
								if (p.IsAlive && fullRegion.Intersects(p.GetVulnerabilityBox()))
								{
									closestPlayer = p;
									break;
								}
							}
							if (closestPlayer == null)
							{
								// With nobody in the column, the direction flips at either end, so
								// the elevator shuttles between top and bottom; in between it
								// keeps its direction.
								if (IsAtTopFloor)
									mIdleMoveUp = !mIdleMoveUp;
								else if (IsAtBottomFloor)
									mIdleMoveUp = !mIdleMoveUp;
							}
							else
							{
								// A larger Y means the elevator is below the player, so it goes
								// up.
								mIdleMoveUp = Position.Y > closestPlayer.Position.Y;
							}

							UseElevator(mIdleMoveUp);
						}
					}
					else
					{
						//Reset idle timer is someone is on the elevator
						mIdleTimer = 0.0f;
					}
					#endregion
					break;
				case FSM.StateStep.Destructor:
					#region EXIT
					#endregion
					break;
			}

		}

		public override void StateMoveVertical(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
				#region ENTER
				// Up is negative Y, so rising uses -MoveSpeed.
				BodyComponent.Displacement.MaxSpeed = Vector3.UnitY * (mMoveUp ? -MoveSpeed : MoveSpeed);

				var  snapRect = GetSnapRect();

				//snap player inside as soon as vertical move start
				foreach (Player p in PlayerSpawner.Singleton.Players)
				{
					var r = p.BodyComponent.CollisionRect.OffsetExt(p.Position);
					if (snapRect.Intersects(r))
					{
						SnapPlayerInside(p);
					}
				}
			#endregion
			break;
				case FSM.StateStep.Tick:
				#region UPDATE
				var snapRect2 = GetSnapRect();
				//snap player inside
				foreach (Player p in PlayerSpawner.Singleton.Players)
				{
					var r = p.BodyComponent.CollisionRect.OffsetExt(p.Position);
					if (snapRect2.Intersects(r))
					{
						SnapPlayerInside(p);
					}
				}

				// Arrival is detected once the elevator passes the target height in its direction
				// of travel; the exit step then corrects the overshoot.
				if ((mMoveUp && Position.Y < mCurrentFloor.Position.Y)
					|| (!mMoveUp && Position.Y > mCurrentFloor.Position.Y))
				{
					m_fsm.ChangeState((byte)PlatformStates.Idle);
				}

				#endregion
				break;
				case FSM.StateStep.Destructor:
				#region EXIT

				BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
				var newPos = Position;
				newPos.Y = mCurrentFloor.Position.Y;

				foreach (var body in BodyComponent.LinkedBodies)
				{
					// Offsets are taken before the elevator itself moves, so each linked body
					// keeps its height relative to the cabin.
					var snapOffset = body.Position - Position;
					var bodyNewPos = body.Position;
					bodyNewPos.Y = newPos.Y + snapOffset.Y;
					body.Position = bodyNewPos;
				}

				Position = newPos;

				// Links are dropped after the final alignment so riders are not carried while
				// idle.
				BodyComponent.LinkedBodies.Clear();
				#endregion
				break;
			}
		}



		#endregion
	}
}
