/*
 * Runs a wandering cat NPC as extra states on top of the NPC state machine. Idle waits a random
 * time, then picks walk, run or sleep. Walk and run move sideways through Displacement.MaxSpeed,
 * switch to Fall when ground contact ends, and stop at a wall or when the walk timer runs out.
 * While moving, DetectHop reads the collision tile map two and three tiles ahead. On a ledge the
 * cat enters Jump, which sets its horizontal speed so it covers 32 units in the time
 * CalculateTimeToLand predicts, then goes through Fall and Land. m_fWalkTimer is shared by these
 * states, so a walk cut short by a hop resumes after landing.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Game.Actor;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Scene;
using Paris.Game.HUD.SubMenu;
using F = Paris.System.FSM.FSM;
using Paris.Game.Data;
using PAI = Paris.AnimationData.PlayerAnimList;
using Paris.Game.HUD;
using Paris.Engine.Physic;
using Paris.Engine.Messaging;

namespace Paris.Game.Actor.Objects
{
	public class Cat : NPC
	{
		protected enum CatStates
		{
			/// <summary>
			/// Numbered from States.Custom, and Custom = Count gives a subclass a start value after
			/// these states.
			/// </summary>
			Sleep = (int)States.Custom,
			Walk,
			Run,
			Jump,
			Fall,
			Land,
			Count,
			Custom = Count
		};

		#region Constants
		private const int MAX_HOP_HEIGHT = 3;
		/// <summary>
		/// Upward start speeds (negative Y means rising), indexed by the number of tile rows
		/// climbed minus one.
		/// </summary>
		public static readonly float[] HOP_HEIGHT_IMPULSE = new float[] 
		{
			-275.0f, -325.0f, -400.0f
		};
		#endregion

		#region Members
		/// <summary>
		/// Counts down both the idle wait and the sleep length; each state's constructor reloads
		/// it.
		/// </summary>
		private float m_fLocalTimer = 0.0f;
		/// <summary>
		/// Remaining walk or run time, kept through Jump, Fall and Land so StateLand can resume
		/// walking.
		/// </summary>
		private float m_fWalkTimer = 0.0f;
		/// <summary>
		/// Seconds until the next ledge check. After a failed check it stays at or below zero, so
		/// DetectHop tests on every call until one succeeds.
		/// </summary>
		private float m_fHopDelay = 0.0f;
		private float m_fHopHeight = 0.0f;
		private float m_fHopImpulse = 0.0f;
		/// <summary>
		/// Run's pending next state, applied only when the Runstop animation finishes.
		/// </summary>
		private byte m_nextState = 0;
		#endregion

		#region Methods
		public override void Init()
		{
			base.Init();
			// Takes no collision type itself but collides with players; Displacement is on, so the
			// gravity values set in Reset move it.
			BodyComponent.CollisionType = CollisionMask.NONE;
			BodyComponent.CollideWith = CollisionMask.PLAYER;
			BodyComponent.PlayfieldType = PlayfieldMask.PHYSICALS;
			BodyComponent.Displacement.Enabled = true;

			mFsm.AddState(new F.State(StateSleep));
			mFsm.AddState(new F.State(StateWalk));
			mFsm.AddState(new F.State(StateRun));
			mFsm.AddState(new F.State(StateJump));
			mFsm.AddState(new F.State(StateFall));
			mFsm.AddState(new F.State(StateLand));
		}
		public override void Reset()
		{
			base.Reset();
			BodyComponent.Displacement.MaxSpeed = Game.Data.PlayerSettings.GRAVITY_MAX;
			BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
			BodyComponent.Displacement.Speed = Vector3.Zero;

			// A 1 second delay means no ledge check happens in the first second of walking after a
			// reset.
			m_fHopDelay = 1.0f;
			m_fWalkTimer = 0.0f;
		}

		private void SelectDirection()
		{
			TileLayer layer = Scene2d.Active.Playfield.CollisionLayer;
			Vector2 pos = layer.ConvertCoordToTile(Position2D);

			// A solid tile to the right turns the cat left (flipped), one to the left turns it
			// right, and otherwise the low bit of a random number decides.
			if (layer.TileMap[(int)pos.X + 1][(int)pos.Y].tileId != 0)
				Animator.HorizontalFlipped = true;
			else if (layer.TileMap[(int)pos.X - 1][(int)pos.Y].tileId != 0)
				Animator.HorizontalFlipped = false;
			else
				Animator.HorizontalFlipped = (ParisMath.GetRandom(0, 50) & 1) != 0;
		}

		/// <summary>
		/// Returns a tile row index, not a height, and 0 when the column is out of range or holds
		/// no ledge.
		/// </summary>
		private int GetHopHeight(int i_iOffsetX)
		{
			TileLayer layer = Scene2d.Active.Playfield.CollisionLayer;
			Vector2 pos = layer.ConvertCoordToTile(Position2D);
			int newX = (int)pos.X + i_iOffsetX;
			if (layer.TileMap.Length <= newX || newX < 0)
				return 0;

			int result = 0;
			// Scans only rows pos.Y-1 and pos.Y-2, stopping once pos.Y - i reaches MAX_HOP_HEIGHT.
			// It looks for a solid tile under an empty one, and the later, higher match wins.
			// Example: at row 10, solid 9 under empty 8 gives 9 and impulse index 0 (-275); if 8
			// is also solid under an empty 7, the result is 8 and the index 1 (-325).
			for (int i= (int)pos.Y-1; pos.Y-i < MAX_HOP_HEIGHT; --i)
			{
				// i >= 1 keeps the i-1 lookup inside the column.
				if ((i >= 1) && (i < layer.TileMap[newX].Length))
				{ 
					if ((layer.TileMap[newX][i].tileId != 0) && (layer.TileMap[newX][i-1].tileId == 0))
					{ 
						result = i;
					}
				}
			}
			if (result != 0)
				m_fHopImpulse = HOP_HEIGHT_IMPULSE[(int)pos.Y - result - 1];

			return result;
		}

		private bool DetectHop(float i_fDeltaTime)
		{
			m_fHopDelay -= i_fDeltaTime;
			if (m_fHopDelay <= 0.0f)
			{
				// Flipped means facing left, so both look-ahead offsets are negated.
				int toAheadOffset = Animator.HorizontalFlipped ? -2 : 2;
				int toFarAheadOffset = Animator.HorizontalFlipped ? -3 : 3;

				int heightPre = GetHopHeight(toAheadOffset);
				int heightPost = GetHopHeight(toFarAheadOffset);

				// Both columns need a ledge, and the near one must be on the same row or a larger
				// row index than the far one. Because the far call runs last, m_fHopImpulse comes
				// from the far column, while m_fHopHeight is the near row scaled to world units by
				// TileScale.
				if (heightPre != 0 && heightPost != 0 && heightPre >= heightPost)
				{
					m_fHopDelay = ParisMath.GetRandom(2, 8);
					m_fHopHeight = heightPre * Scene2d.Active.Playfield.CollisionLayer.TileScale;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Steps the current vertical speed, clamped to MaxSpeed.Y, and the position at 60 Hz until
		/// the body is at or below i_fPosY and no longer rising. The last step adds only the
		/// fraction it needs: 2 units left with a step of 8 adds a quarter step.
		/// </summary>
		protected float CalculateTimeToLand(float i_fPosY)
		{
			float fTimeStep = (1.0f / 60.0f);

			float fResult = 0.0f;
			float fAccelY = (float)BodyComponent.Displacement.Acceleration.Y;
			float fMaxSpeedY = (float)BodyComponent.Displacement.MaxSpeed.Y;
			float fSpeedY = (float)BodyComponent.Displacement.Speed.Y;
			float fPosY = (float)Position.Y;
			while ( fPosY < i_fPosY || fSpeedY < 0.0f )
			{
				fSpeedY += fAccelY * fTimeStep;
				if (fSpeedY > fMaxSpeedY)
					fSpeedY = fMaxSpeedY;
				float fDiffY = fSpeedY * fTimeStep;
				if ( fPosY+fDiffY >= i_fPosY && fSpeedY > 0.0f )
				{
					fResult += ( (i_fPosY - fPosY) / fDiffY ) * fTimeStep;
				}
				else
					fResult += fTimeStep;
				fPosY += fDiffY;
			}
			return fResult;
		}

		public override void StateIdle(F.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateIdle(i_stateStep, i_fDeltaTime);

			switch (i_stateStep)
			{
				case F.StateStep.Constructor:
					// Random wait; a transition happens only when it runs out.
					m_fLocalTimer = ParisMath.GetRandom(1, 8);
					break;
				case F.StateStep.Tick:
					m_fLocalTimer -= i_fDeltaTime;
					if (m_fLocalTimer <= 0)
					{
						int value = ParisMath.GetRandom(0, 255);
						// Values below 160 walk, 160 to 219 run, and higher values sleep.
						if (value < 160)
						{
							SelectDirection();
							m_fWalkTimer = ParisMath.GetRandom(2, 5);
							mFsm.ChangeState((byte)CatStates.Walk);
						}
						else if (value < 220)
						{
							SelectDirection();
							m_fWalkTimer = ParisMath.GetRandom(2, 5);
							mFsm.ChangeState((byte)CatStates.Run);
						}
						else
							mFsm.ChangeState((byte)CatStates.Sleep);
					}
					break;
				case F.StateStep.Destructor:
					break;
			}
		}

		public void StateJump(F.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case F.StateStep.Constructor:
					Animator.CurrentAnimation = (int)AnimationData.CatAnimList.JumpA;
					// Only the ±32 offset matters, because Position.X is subtracted again when the
					// speed is computed.
					float fDestX = Position.X + (IsFacingRight ? 32 : -32);
					// Speed and gravity are set before CalculateTimeToLand because it reads them.
					BodyComponent.Displacement.Speed = new Vector3(0.0f, m_fHopImpulse, 0.0f);
                    BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
					float fTimeLanding = CalculateTimeToLand(m_fHopHeight);
                    // Horizontal speed is distance over flight time; for example, 32 units over
                    // 0.4 s gives 80 units per second.
                    BodyComponent.Displacement.MaxSpeed = new Vector3((fDestX - Position.X) / fTimeLanding,
                        BodyComponent.Displacement.MaxSpeed.Y, 0.0f);

                    // The body is held still during the JumpA wind-up. Tick re-enables it when
                    // JumpA ends, and the Destructor does too if the state is left early.
                    BodyComponent.Displacement.Enabled = false;
					break;
				case F.StateStep.Tick:
					if (Animator.CurrentAnimation == (int)AnimationData.CatAnimList.JumpA)
					{
						if (Animator.Finished)
						{
                            BodyComponent.Displacement.Enabled = true;
							Animator.CurrentAnimation = (int)AnimationData.CatAnimList.JumpB;
						}
					}
					else if (BodyComponent.Displacement.Speed.Y >= -80.0f)
					{
						if (Animator.CurrentAnimation == (int)AnimationData.CatAnimList.JumpB )
							Animator.CurrentAnimation = (int)AnimationData.CatAnimList.JumpC;
						else if (Animator.Finished && Animator.CurrentAnimation == (int)AnimationData.CatAnimList.JumpC )
							mFsm.ChangeState((byte)CatStates.Fall);
					}
					break;
				case F.StateStep.Destructor:
					BodyComponent.Displacement.Enabled = true;
					break;
			}
		}

		public void StateFall(F.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case F.StateStep.Constructor:
					Animator.CurrentAnimation = (int)AnimationData.CatAnimList.JumpD;
					break;
				case F.StateStep.Tick:
					// Any vertical playfield contact counts as landing.
					if (BodyComponent.PlayfieldCollision.Y != 0)
						mFsm.ChangeState((byte)CatStates.Land);
					break;
				case F.StateStep.Destructor:
                    // Restores gravity-only MaxSpeed, dropping the horizontal speed set by the
                    // jump.
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
					break;
			}
		}

		public void StateLand(F.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case F.StateStep.Constructor:
					Animator.CurrentAnimation = (int)AnimationData.CatAnimList.JumpE;
					break;
				case F.StateStep.Tick:
					if (Animator.Finished)
					{
						// Time left on the walk timer resumes in Walk, even when the cat was
						// running before the hop.
						if (m_fWalkTimer > 0.0f)
						{
							mFsm.ChangeState((byte)CatStates.Walk);
						}
						else
							mFsm.ChangeState((byte)States.Idle);
					}
					break;
				case F.StateStep.Destructor:
					break;
			}
		}

		public void StateRun(F.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case F.StateStep.Constructor:
					Animator.CurrentAnimation = (int)AnimationData.CatAnimList.Runstart;
					// m_nextState equal to Run means no stop is pending.
					m_nextState = (byte)CatStates.Run;
					break;
				case F.StateStep.Tick:
					switch ((AnimationData.CatAnimList)Animator.CurrentAnimation)
					{
						case AnimationData.CatAnimList.Runstart:
							if (Animator.Finished)
							{
								BodyComponent.Displacement.MaxSpeed = new Vector3(
									Animator.HorizontalFlipped ? -80.0f : 80.0f,
									BodyComponent.Displacement.MaxSpeed.Y, 0.0f);
								Animator.CurrentAnimation = (int)AnimationData.CatAnimList.Run;
							}
							break;
						case AnimationData.CatAnimList.Run:
							if (BodyComponent.PlayfieldCollision.Y == 0.0f)
							{
								// Leaving the ground goes straight to Fall, skipping Runstop.
								mFsm.ChangeState((byte)CatStates.Fall);
							}
							else
							{
								// A hop, a wall or a timeout only sets m_nextState, and the walk
								// timer is not counted down on those frames.
								if (DetectHop(i_fDeltaTime))
								{
									m_nextState = (byte)CatStates.Jump;
								}
								else if (BodyComponent.PlayfieldCollision.X != 0.0f)
								{
									m_fWalkTimer = 0.0f;
									m_nextState = (byte)States.Idle;
								}
								else if (m_fWalkTimer <= 0.0f)
								{
									m_nextState = (byte)States.Idle;
								}
								else
									m_fWalkTimer -= i_fDeltaTime;
							}
							// Any pending change stops horizontal motion and plays Runstop; the
							// Runstop case applies m_nextState when that animation finishes.
							if (m_nextState != (byte)CatStates.Run)
							{
								BodyComponent.Displacement.MaxSpeed = Game.Data.PlayerSettings.GRAVITY_MAX;
								Animator.CurrentAnimation = (int)AnimationData.CatAnimList.Runstop;
							}
							break;
						case AnimationData.CatAnimList.Runstop:
							if (Animator.Finished)
							{
								mFsm.ChangeState(m_nextState);
							}
							break;
					}
					break;
				case F.StateStep.Destructor:
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
					break;
			}
		}

		public void StateWalk(F.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case F.StateStep.Constructor:
					Animator.CurrentAnimation = (int)AnimationData.CatAnimList.Walk;
					// Walk speed is 30 against 80 for running, with the sign taken from facing.
					BodyComponent.Displacement.MaxSpeed = new Vector3(
							   Animator.HorizontalFlipped ? -30.0f : 30.0f, 
							   BodyComponent.Displacement.MaxSpeed.Y,0.0f);
					break;
				case F.StateStep.Tick:
					m_fWalkTimer -= i_fDeltaTime;

					// Checked in order: falling, then hop, then wall, then timeout.
					if (BodyComponent.PlayfieldCollision.Y == 0.0f)
					{
						mFsm.ChangeState((byte)CatStates.Fall);
					}
					else if (DetectHop(i_fDeltaTime))
					{
						mFsm.ChangeState((byte)CatStates.Jump);
					}
					else if (BodyComponent.PlayfieldCollision.X != 0.0f)
					{
						m_fWalkTimer = 0.0f;
						mFsm.ChangeState((byte)States.Idle);
					}
					else if (m_fWalkTimer <= 0.0f)
					{
						mFsm.ChangeState((byte)States.Idle);
					}
					break;
				case F.StateStep.Destructor:
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
					break;
			}
		}

		public void StateSleep(F.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case F.StateStep.Constructor:
					m_fLocalTimer = ParisMath.GetRandom(3,14);
					Animator.CurrentAnimation = (int)AnimationData.CatAnimList.Sleepbegin;
					break;
				case F.StateStep.Tick:
					switch ((AnimationData.CatAnimList)Animator.CurrentAnimation)
					{
						case AnimationData.CatAnimList.Sleepbegin:
							if (Animator.Finished)
								Animator.CurrentAnimation = (int)AnimationData.CatAnimList.Sleeploop;
							break;
						case AnimationData.CatAnimList.Sleeploop:
							// After the sleep time runs out, Sleepwake waits until the current
							// Sleeploop reports Finished.
							if (m_fLocalTimer <= 0)
							{
								if (Animator.Finished)
									Animator.CurrentAnimation = (int)AnimationData.CatAnimList.Sleepwake;
							}
							else
								m_fLocalTimer -= i_fDeltaTime;
							break;
						case AnimationData.CatAnimList.Sleepwake:
							if (Animator.Finished)
								mFsm.ChangeState((byte)States.Idle);
							break;
					}
					break;
				case F.StateStep.Destructor:
					break;
			}
		}
		#endregion
	}
}
