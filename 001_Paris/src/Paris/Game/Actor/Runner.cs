/*
 * A charging enemy that waits until it sees a target, faces it and runs in a straight line,
 * turning around when a wall blocks it. While running it deflects projectiles that implement
 * IDeflectable instead of taking their damage. An animation set path containing "Eliminator" makes
 * a big variant that adds landing and step sounds and a large explosion on death. CloneRunner
 * inherits all of this and adds nothing.
 */
using System;
using System.Linq;
using Paris.Damage;
using Paris.Game.Data;
using Paris.System.FSM;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Audio;

namespace Paris.Game.Actor
{
	public class CloneRunner : Runner
	{
		public CloneRunner()
			: base () { }
	}

	public class Runner : Enemy
	{
		protected enum RunnerStates
		{
			Run = (int)EnemyStates.Custom, TurnAround,
			Count,
			Custom = Count
		}

		const float	RUN_SPEED = 120f;

		/// <summary>
		/// Set in Init from the animation set path.
		/// </summary>
		bool	mBigVariant = false;
		/// <summary>
		/// Used only by the big variant to tell a landing tick from ordinary running.
		/// </summary>
		bool	mWasInAir = false, mJustLanded = false;

		public Runner()
		{
			RunSpeed = RUN_SPEED;
			StartRunning = false;
			// Default only; the property is editable per class.
			FlashOnDeath = true;

			m_viewDistance.Width = 512;
			m_viewDistance.Height = 288;

			// Relative to the runner, the view box spans x from -256 to 256 and y from -144 to
			// 144.
			m_viewDistance.X = -256;
			m_viewDistance.Y = -144;
		}

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class),
        global::System.ComponentModel.Category("Class"),
        global::System.ComponentModel.Description("Whether the enemy should blink when dead.")]
		public override bool FlashOnDeath { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance),
        global::System.ComponentModel.Category("Instance"),
        global::System.ComponentModel.Description("Whether the enemy starts running immediately.")]
		public bool StartRunning { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class),
        global::System.ComponentModel.Category("Class"),
        global::System.ComponentModel.Description("Run speed of the enemy.")]
        public virtual float RunSpeed { get; set; }

        protected override bool IsBig 
        { 
            get 
            { 
                return mBigVariant; 
            } 
        }

		public override void Init()
		{
			base.Init();

			mBigVariant = Animator.AnimationSetPath.Contains("Eliminator");

			if (mBigVariant)
			{
				MegaBigExplosionFX.AllocateInstances(1);
			}

			UpdateViewZone(ViewDistance);
		}

		protected override void AddStates()
		{
			base.AddStates();

			// Runner specific
			m_fsm.AddState(new FSM.State(StateRun));
			m_fsm.AddState(new FSM.State(StateTurnAround));
		}

		public override void Reset()
		{
			base.Reset();

			// Falling uses the player gravity settings.
			BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
			BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;

			// With StartRunning set, Reset skips Idle and charges at once.
			if (StartRunning)
				m_fsm.SetState((int)RunnerStates.Run);
		}

		public override bool HasDynamicBoxes
		{
			get
			{
				return true;
			}
		}

		public override bool DoDamage(Engine.GameObject2d hurtFrom, DamageInfo i_dmg)
		{
			if (HitAlreadyProcessed(i_dmg.DamageID) || IsDying)
				return false;

			// While running, a hit from an IDeflectable whose attack box overlaps the runner's
			// attack box is deflected and returns false. Its damage id is recorded so the same hit
			// is not handled again.
			if (m_fsm.IsInState((int)RunnerStates.Run))
			{
                Rectangle ab = GetAttackBox();
                if (!ab.IsEmpty)
                {
                    bool intersected = false;
                    hurtFrom.GetAttackBox().Intersects(ref ab, out intersected);
                    if (intersected && hurtFrom is Actor.Projectiles.IDeflectable)
                    {
                        AddHitToProcessed(i_dmg.DamageID);
                        ((Actor.Projectiles.IDeflectable)hurtFrom).Deflect();
                        return false;
                    }
                }
			}

			return base.DoDamage(hurtFrom, i_dmg);
		}

		public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateIdle(i_stateStep, i_fDeltaTime);

			// Runner specific
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = 1;
					break;
				case FSM.StateStep.Tick:
					if (UpdateTarget(true))
					{
						// Faces the target before charging.
						Animator.HorizontalFlipped = !EnemyManager.Singleton.PlayerOnRight(this, TargetPlayerID);
						m_fsm.ChangeState((int)RunnerStates.Run);
					}
					break;
			}
		}

		public void		StateRun(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					m_attackBoxDmgInfo = new MKDamageInfo(this, RawDamage, ElementalDamage, ElementalDamageType) { DamageID = int.MinValue };
					Animator.CurrentAnimation = 2;
					SetWalkSpeed(0, RunSpeed);
					break;
				case FSM.StateStep.Tick:
					if (mBigVariant)
					{
						// When character become visible, play sound when the character touch the ground when falling.
						if (IsVisibleOnScreen)
						{
							// Handle splashing on ground
							if (BodyComponent.Displacement.Speed.Y >= 0 && BodyComponent.PlayfieldCollision.Y < 0 && mWasInAir)
							{
								AudioManager.Singleton.PlaySound((int)SndID.Eliminator_Land);

								// Stop vertical displacement since it's slightly penetring the ground
								BodyComponent.Displacement.Speed = new Vector3(BodyComponent.Displacement.Speed.X, 0, 0);
								mJustLanded = true;
							}

							// Set every tick and cleared only when vertical speed is exactly zero,
							// so it stays true throughout a fall.
							mWasInAir = true;

							// Play landing sound only when running.
							if (BodyComponent.Displacement.Speed.Y == 0)
							{
								// Step sounds play on run frames 2 and 6, but not on the tick of a
								// landing.
								if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 2 && !mJustLanded)
									AudioManager.Singleton.PlaySound((int)SndID.Eliminator_Step1);
								else
									if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 6 && !mJustLanded)
										AudioManager.Singleton.PlaySound((int)SndID.Eliminator_Step2);

								mWasInAir = false;
							}

							mJustLanded = false;
						}
					}

					// Turns around when the playfield push opposes the run direction. Example:
					// running right with positive MaxSpeed.X, a wall pushes with negative X, so
					// false equals false and the runner turns; a positive push while running right
					// does not.
					if (BodyComponent.PlayfieldCollision.X != 0f && (BodyComponent.PlayfieldCollision.X > 0f == (BodyComponent.Displacement.MaxSpeed.X < 0f)))
					{
						m_fsm.ChangeState((int)RunnerStates.TurnAround);
					}
					break;
				case FSM.StateStep.Destructor:
					m_attackBoxDmgInfo = null;
					SetWalkSpeed(0, 0f);
					break;
			}
		}

		public void		StateTurnAround(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = 3;
					break;
				case FSM.StateStep.Tick:
					if (mBigVariant)
					{
						// Play the sound when changing direction.
						if (IsVisibleOnScreen && Animator.HasJustChangedFrame && Animator.CurrentFrameID == 6)
							AudioManager.Singleton.PlaySound((int)SndID.Eliminator_Land);
					}

					if (Animator.Finished)
					{
						// The runner flips only after the turn animation finishes, then resumes
						// running.
						Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
						m_fsm.ChangeState((int)RunnerStates.Run);
					}
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateDead(i_stateStep, i_fDeltaTime);

			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = 0;

					if (IsVisibleOnScreen)
						AudioManager.Singleton.PlaySound((int)SndID.FruitBounce);

					if (mBigVariant)
					{
						// The big variant's explosion uses the single instance allocated in Init.
						MegaBigExplosionFX.SpawnWithActor(this, 10, null, BigExplosionFX.Patterns.EliminatorDeath);
					}
					break;

				case FSM.StateStep.Tick:
					break;
			}
		}
	}
}
