/*
 * A melee enemy that waits, walks toward its target and strikes when close. Its Idle and Walk
 * ticks both call ComputeNextState, which turns the target's relative position into an intention
 * and then a state id. mWaitTimer holds the pikeman in Idle for POST_ATTACK_DELAY after an attack
 * is chosen, and mRanIntoWall remembers which side a walk hit a wall so it does not keep walking
 * into it.
 */
using System;
using Paris.Damage;
using Paris.System.FSM;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Game.Data;


namespace Paris.Game.Actor
{
	internal class Pikeman : Enemy
	{
		protected enum PikemanStates
		{
			Attack = (int)EnemyStates.Custom, Walk,
			Count,
			Custom = Count
		}

		private enum Intention
		{ 
			Wait,
			Walk,
			Attack
		}

		/// <summary>
		/// With a zero delay, any positive accumulated time passes the check in ComputeNextState,
		/// so an attack starts on the first tick it is chosen.
		/// </summary>
		private const float ATTACK_DELAY = 0f;
		private const float POST_ATTACK_DELAY = 0.67f;

		private const float ATTACK_RANGE_X = 85f;
		private const float ATTACK_RANGE_Y = 51f;

		public const float WALK_SPEED = 120f;

		protected float		mTimer;
		protected float		mWaitTimer;

		/// <summary>
		/// 0 means no wall; 1 is set when the walk hit a wall while HorizontalFlipped, 2 otherwise.
		/// </summary>
		protected int mRanIntoWall;

		public override bool FlashOnDeath
		{
			get { return true; }
		}

		public override bool HasDynamicBoxes
		{
			get
			{
				return true;
			}
		}

		public Pikeman()
		{
			// Relative to the pikeman, the view box spans x from -240 to 240 and y from -48 to
			// 240.
			m_viewDistance.Width = 480;
			m_viewDistance.Height = 288;

			m_viewDistance.X = -240;
			m_viewDistance.Y = -48;
		}

		public override void Init()
		{
			base.Init();
			
			UpdateViewZone(ViewDistance);
		}

		protected override void AddStates()
		{
			base.AddStates();

			// PIKEMAN specific
			m_fsm.AddState(new FSM.State(StateAttack));
			m_fsm.AddState(new FSM.State(StateWalk));
		}

		public override void Reset()
		{
			base.Reset();

			m_fsm.SetState((int)States.Idle);

			mRanIntoWall = 0;

			// Starting at the delay lets the first Idle tick decide right away.
			mWaitTimer = POST_ATTACK_DELAY;
		}

		/// <summary>
		/// On the same floor (vertical gap at most 32), the pikeman attacks within 85 on X, else
		/// walks: 60 away attacks, 100 away walks. On another floor it walks while more than 5 away
		/// on X, then attacks if diffY is under 51 and otherwise waits. Choosing an attack zeroes
		/// mWaitTimer, so the pikeman spends POST_ATTACK_DELAY in Idle before the next decision.
		/// </summary>
		protected byte ComputeNextState(float deltaTime)
		{
			Player player = GetTargetPlayer();

			if (player == null)
				return (int)States.Idle;

            Intention intention = Intention.Wait;
            float absDiffX = Math.Abs(player.Position.X - Position.X);
			float diffY = player.Position.Y - player.GetVulnerabilityBox().Height - Position.Y;			
			bool sameFloor = Math.Abs(player.Position.Y - Position.Y) <= 32f;

			if (sameFloor)
			{
				if (absDiffX < ATTACK_RANGE_X)
				{
					intention = Intention.Attack;
					mWaitTimer = 0;
				}
				else
					intention = Intention.Walk;
			}
			else
			{
				if (absDiffX > 5)
					intention = Intention.Walk;
				else if (diffY < ATTACK_RANGE_Y)
				{
					intention = Intention.Attack;
					mWaitTimer = 0;
				}
				else
					intention = Intention.Wait;
			}

            if (intention == Intention.Walk)
            {
				// After a wall hit with the target beyond that wall, it attacks only within its
				// collision width and vertical range, and otherwise waits instead of walking into
				// the wall.
				if (mRanIntoWall != 0)
				{
					// we ran into the right wall, target on the right -> enter attack state
					if ((IsTargetOnRight() && mRanIntoWall == 2) ||
						// we ran into the left wall, but the target is on the left -> enter attack state
						(IsTargetOnRight() == false && mRanIntoWall == 1))
					{
						if (absDiffX < CollisionBox.Width && diffY < ATTACK_RANGE_Y)
							intention = Intention.Attack;
						else
							intention = Intention.Wait;
					}
				}
            }

			if (intention == Intention.Attack)
			{
				mTimer += deltaTime;
				if (mTimer > ATTACK_DELAY)
					intention = Intention.Attack;
				else
					intention = Intention.Wait;
			}
			else
			{
				// Any non-attack intention restarts the attack delay.
				mTimer = 0f;
			}

			switch (intention)
			{
				case Intention.Wait: return (int)States.Idle;
				case Intention.Attack: return (int)PikemanStates.Attack;
				case Intention.Walk:
					return (int)PikemanStates.Walk;
			}

			return (int)States.Idle;
		}

		public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateIdle(i_stateStep, i_fDeltaTime);

			// PIKEMAN specific
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = 1;
					mTimer = 0f;
					break;
				case FSM.StateStep.Tick:
					mWaitTimer += i_fDeltaTime;
					UpdateTarget(true);
					if (mWaitTimer > POST_ATTACK_DELAY)
					{
						byte nextState = ComputeNextState(i_fDeltaTime);
						// Compared with the current state, so an unchanged result issues no
						// ChangeState call.
						if (nextState != m_fsm.CurrentState)
							m_fsm.ChangeState(nextState);
					}
					break;
				case FSM.StateStep.Destructor:
					break;
			}
		}

		public void		StateAttack(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					var p = GetTargetPlayer();
					// Animation 4 is used when there is no target or the target's top is at or
					// above the pikeman's Y; otherwise animation 0.
					if (p == null || p.Position.Y - p.GetVulnerabilityBox().Height <= Position.Y)
						Animator.CurrentAnimation = 4;
					else
						Animator.CurrentAnimation = 0;
					Animator.HorizontalFlipped = !IsTargetOnRight();
					// Damage info exists only while attacking and is cleared in the Destructor
					// step.
					m_attackBoxDmgInfo = new MKDamageInfo(this, RawDamage, ElementalDamage, ElementalDamageType);
					break;
				case FSM.StateStep.Tick:
					if (Animator.Finished)
					{
						m_fsm.ChangeState((int)States.Idle);
					}
					break;

				case FSM.StateStep.Destructor:
					m_attackBoxDmgInfo = null;
					break;
			}
		}

		public void		StateWalk(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = 2;
					Animator.HorizontalFlipped = !IsTargetOnRight();
					SetWalkSpeed(0, WALK_SPEED);
					mRanIntoWall = 0;
					break;
				case FSM.StateStep.Tick:
					if (BodyComponent.HasCollidedWithPlayfieldOnX)
					{
						// Records the side of the wall hit for ComputeNextState's wall rule.
						mRanIntoWall = Animator.HorizontalFlipped ? 1 : 2;
						m_fsm.ChangeState((int)States.Idle);
					}
					UpdateTarget(true);
					byte nextState = ComputeNextState(i_fDeltaTime);
					if (nextState != m_fsm.CurrentState)
						m_fsm.ChangeState(nextState);
					
					break;

				case FSM.StateStep.Destructor:
					SetWalkSpeed(0, 0f);
					break;
			}
		}
		
		public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateDead(i_stateStep, i_fDeltaTime);

			if (i_stateStep == FSM.StateStep.Constructor)
			{
				if (this.IsVisibleOnScreen)
					AudioManager.Singleton.PlaySound((int)SndID.PatrolDeath);
				Animator.CurrentAnimation = 3;
			}
		}
	}
}
