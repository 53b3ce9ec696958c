/*
 * The second actor of a boss pair that shadows the first VKJunior found in the scene. HP, MaxHP,
 * bullet immunity and deflection are read from or written to that brother, so the two share one
 * health pool. In Follow it copies the brother's position, facing, animation, visibility and
 * attack damage every tick. Once HP reads 1, which also happens when there is no brother, it jumps
 * onto the arc and runs its own states. Those arc states use the shared cz and mSubState fields to
 * walk along the arc, step through animation sequences, and sometimes wait on the brother's
 * animation before returning to IdleOnArc.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.System;
using Paris.System.FSM;

namespace Paris.Game.Actor
{
	public class VKSenior : ViolenceKing
	{
		public override int MaxHP
		{
			// With no brother, MaxHP and HP both read 1, and the MaxHP setter ignores any value.
			get { return null != mBrother ? mBrother.MaxHP : 1; }
			set { }
		}
		public override bool ShouldUpdateNetwork { get { return false; } }

		public override int HP
		{
			get { return null != mBrother ? mBrother.HP : 1; }
			set
			{
				// Writes go to the brother, so damage dealt to this actor lowers the pair's shared
				// health.
				if (null != mBrother)
					mBrother.HP = value;
			}
		}

		public override bool IgnoreBullets
		{
			get { return null != mBrother && mBrother.IgnoreBullets; }
			set { }
		}

		public override bool DeflectsBulletWhenHit
		{
			get { return null != mBrother && mBrother.DeflectsBulletWhenHit; }
		}

		public override bool DeflectsAttackedBullet
		{
			get { return null != mBrother && mBrother.DeflectsAttackedBullet; }
		}

		/// <summary>
		/// Read by StateIdleOnArc to decide whether an animation started through PlayAnimation
		/// returns to the idle animation when it finishes.
		/// </summary>
		private bool mGoBackToIdleAfter;
		/// <summary>
		/// Step counter for the multi-step attack states. Each of those states resets it in its
		/// constructor or uses it only after setting it.
		/// </summary>
		private int mSubState;

		protected override byte TransformState
		{
			get { return (byte)SeniorStates.Transform; }
		}

		protected override byte JumpArcState
		{
			get { return (byte)SeniorStates.JumpOnArc; }
		}

		protected override byte WalkArmoredAnim
		{
			get { return (byte)AnimationData.SeniorAnimList.WalkArmoured; }
		}

		public override bool IsFighting { get { return mBrother.IsFighting; } }

		public override Vector3 JumpImpulse
		{
			get { return Vector3.Zero; }
		}

		public override float JumpDistance
		{
			get { return 0; }
		}

		public override int JumpAnimation
		{
			get { return (int)AnimationData.SeniorAnimList.JumpCycle; }
		}

		public override byte JumpState
		{
			get { return (byte)SeniorStates.Jump; }
		}

		// Custom states
		public enum SeniorStates : int
		{
			// Explicit because of IServer network receiving and coherency with client
			Follow = 8,
			Jump,
			Fall,
			Land,
			JumpOnArc,
			Transform,
			IdleOnArc,
			SkyHighAttack,
			ArcRam,
			Summon,

			Count,
			Custom = Count
		}

		/// <summary>
		/// Position is brother minus this offset, so this actor stands 32 units to the brother's
		/// right, e.g. brother X 100 gives X 132.
		/// </summary>
		private static readonly Vector3 SENIOR_OFFSET = new Vector3(-32, 0, 0);

		public VKSenior()
		{
			
		}

		protected override void AddStates()
		{
			base.AddStates();

			m_fsm.AddState(new FSM.State(StateFollow));
			m_fsm.AddState(new FSM.State(StateJump));
			m_fsm.AddState(new FSM.State(StateFall));
			m_fsm.AddState(new FSM.State(StateLand));
			m_fsm.AddState(new FSM.State(StateJumpOnArc));
			m_fsm.AddState(new FSM.State(StateTransform));
			m_fsm.AddState(new FSM.State(StateIdleOnArc));
			m_fsm.AddState(new FSM.State(StateSkyHighAttack));
			m_fsm.AddState(new FSM.State(StateArcRam));
			m_fsm.AddState(new FSM.State(StateSummon));
		}

		public override float GetRenderPriority()
		{
			if (null == mBrother)
				return base.GetRenderPriority();

			// During Transform this actor always sits just above the brother in priority.
			// Otherwise it is 0.0001 below the brother when facing right and 0.0001 above when
			// facing left, so the draw order swaps with facing.
			if (m_fsm.IsInState((byte)VKSenior.SeniorStates.Transform))
			{
				return mBrother.GetRenderPriority() + 0.0001f;
			}

			return mBrother.GetRenderPriority() +
				   0.0001f * (IsFacingRight ? -1 : 1);
		}

		public override void Reset()
		{
			base.Reset();

			// The brother is the first VKJunior in the active scene, and its body damage and
			// freeze stats are copied once here.
			mBrother = Scene2d.Active.GetGameObjectsOfType<VKJunior>().FirstOrDefault();

			if (null != mBrother)
			{
				BodyRawDamage = mBrother.BodyRawDamage;
				BodyElementalDamage = mBrother.BodyElementalDamage;
				BodyElementalDamageType = mBrother.BodyElementalDamageType;
				FreezeMaxHealth = mBrother.FreezeMaxHealth;
			}

			// Displacement stays off because Follow sets Position directly each tick.
			BodyComponent.Displacement.Enabled = false;

			m_fsm.SetState((byte)SeniorStates.Follow);
		}

		public override CollisionMask GetAttackBoxType()
		{
			// The attack box also carries the ENEMY mask on top of the base mask.
			return base.GetAttackBoxType() |
				CollisionMask.ENEMY;
		}

		protected override Rectangle GetDamageZone()
		{
			return GetVulnerabilityBox();
		}

		public override Rectangle GetVulnerabilityBox()
		{
			Rectangle vBox = Animator.GetVulnerabilityBox();
			// When the current frame has no vulnerability box, the collision box moved to the
			// current position is used instead.
			if (vBox.IsEmpty)
				return CollisionBox.OffsetExt(Position);
			return vBox;
		}

		public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
		{
			// A damage id that was already handled, or any hit while dying, is ignored.
			if (HitAlreadyProcessed(dmg.DamageID) || IsDying)
				return false;

			if (mBrother.DeflectsBulletWhenHit)
			{
				DeflectDamage(hurtFrom, dmg);
				return false;
			}

			return base.DoDamage(hurtFrom, dmg);
		}

		public override void Render()
		{
			base.Render();

			if (null != mBrother && mBrother.IsWeak &&
				((VKJunior)mBrother).IsFlashing)
			{
				// While the brother is weak and flashing, a second copy of the current frame is
				// drawn in the hurt-flash colour at a priority just below this actor's own.
				Animator.Render(GetRenderPriority() - 0.0009999999f, Animator.CurrentAnimation,
					Animator.CurrentFrameID, 1, Boss.HURT_FLASH_COLOR);
			}
		}

		public void PlayAnimation(AnimationData.SeniorAnimList anim, bool goToIdleAfter = true)
		{
			// This only acts in state 0 or IdleOnArc; in any other state the request is dropped.
			if (m_fsm.IsInState(0) ||
				m_fsm.IsInState((byte)VKSenior.SeniorStates.IdleOnArc))
			{
				mGoBackToIdleAfter = goToIdleAfter;

				// The animation is assigned only when it differs, so asking for the one already
				// playing does not restart it.
				if (Animator.CurrentAnimation != (int)anim)
					Animator.CurrentAnimation = (int)anim;
			}
		}

		public void ChangeState(SeniorStates state)
		{
			// Ask for a change.
			if (!m_fsm.IsInState((byte)state))
				m_fsm.ChangeState((byte)state);
		}

		public void StateFollow(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						Animator.CurrentAnimation = 0;
						BodyComponent.Enabled = true;
						BodyComponent.Displacement.Enabled = false;
						break;
					}
				case FSM.StateStep.Tick:
					{
						// This means mBrother was killed, S$$ happened!
						if (HP == 1)
						{
							m_fsm.ChangeState((byte)SeniorStates.JumpOnArc);
						}
						else
						{
							// Follow brother's animation.
							if (null != mBrother)
							{
								Animator.Visible = mBrother.Animator.Visible;
								Animator.Paused = mBrother.Animator.Paused;
								m_attackBoxDmgInfo = mBrother.GetAttackBoxDamageInfo();

								// Visibility, pause, attack damage, position, facing and animation
								// are all copied, so the two actors move as one figure.
								Position = mBrother.Position - SENIOR_OFFSET;
								Animator.HorizontalFlipped = mBrother.Animator.HorizontalFlipped;
								if (Animator.CurrentAnimation != mBrother.Animator.CurrentAnimation)
									Animator.CurrentAnimation = mBrother.Animator.CurrentAnimation;
							}
						}
						break;
					}
				case FSM.StateStep.Destructor:
					{
						break;
					}
			}
		}

		public void StateTransform(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						Animator.CurrentAnimation = 0;
						Animator.HorizontalFlipped = false;
						mDisplayHPWithAnalyser = false;
						break;
					}
				case FSM.StateStep.Tick:
					{
						// Until the arc reports this actor on it, the actor is snapped to
						// mJumpTarget, its speed is capped at zero, and it is reported to the arc
						// as a collision.
						if (!mArc.IsOnArc(this))
						{
							Position = mJumpTarget;
							BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
							mArc.HasCollidedWith(BodyComponent);
						}

						// Animation 23 starts only once both actors are on the arc. IdleOnArc
						// follows when that animation finishes.
						if (Animator.CurrentAnimation == 23)
						{
							if (Animator.Finished)
								m_fsm.ChangeState((byte)SeniorStates.IdleOnArc);
						}
						else
							if (AreBothOnArc)
							{
								Animator.CurrentAnimation = 23;
							}
						break;
					}
				case FSM.StateStep.Destructor:
					{
						// Leaving Transform by any route clears the first-form flag.
						mFirstForm = false;
						break;
					}
			}
		}

		public void StateIdleOnArc(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						Animator.CurrentAnimation = 22;
						// Each arc state starts by snapping Y to the arc jump target for this
						// actor and keeping the current X.
						Position = new Vector3(Position.X, mArc.GetJumpTarget(this).Y, 0);
						SetWalkSpeed(0, 0, 0.0f);
						break;
					}
				case FSM.StateStep.Tick:
					{
						// While animation 22 plays there is nothing to do. Any other animation
						// came from PlayAnimation and returns to 22 only if mGoBackToIdleAfter was
						// set. Otherwise it stays until something else changes it.
						if (Animator.CurrentAnimation == 22)
							break;

						if (Animator.Finished && mGoBackToIdleAfter)
							Animator.CurrentAnimation = 22;
						break;
					}
				case FSM.StateStep.Destructor:
					{
						break;
					}
			}
		}

		public void StateSkyHighAttack(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						Position = new Vector3(Position.X, mArc.GetJumpTarget(this).Y, 0);
						Animator.CurrentAnimation = 25;
						Animator.HorizontalFlipped = false;
						// cz holds the walk destination X, which starts as the arc's centre.
						cz = mArc.Position.X;
						BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
						BodyComponent.Displacement.Enabled = true;
						SetWalkSpeed(0, 150, 0);
						mSubState = 0;
						break;
					}
				case FSM.StateStep.Tick:
					{
						switch ((AnimationData.SeniorAnimList)Animator.CurrentAnimation)
						{
							case AnimationData.SeniorAnimList.WalkArmoured:
								{
									// The same walking case serves both legs. With mSubState 0 the
									// actor has reached the centre and raises the shield. With
									// mSubState 1 it is back at its jump target, is flipped, and
									// returns to idle.
									if (HasWalkedToTarget)
									{
										Position2D = new Vector2(cz, Position.Y);
										SetWalkSpeed(0, 0, 0.0f);
										if (mSubState == 0)
										{
											Animator.CurrentAnimation = (int)AnimationData.SeniorAnimList.SkyhighSheildBegin;
										}
										else
										{
											Animator.HorizontalFlipped = true;
											m_fsm.ChangeState((byte)SeniorStates.IdleOnArc);
										}
									}
									break;
								}
							case AnimationData.SeniorAnimList.SkyhighSheildBegin:
								{
									if (Animator.Finished)
									{
										mSubState++;
										// Incrementing the animation index relies on the shield
										// animations being consecutive in the animation list.
										Animator.CurrentAnimation++;
									}
									break;
								}
							case AnimationData.SeniorAnimList.SkyhighSheildCycle:
								{
									// Nothing in this method leaves the cycle animation.
									break;
								}
							case AnimationData.SeniorAnimList.SkyhighSheildEnd:
								{
									if (Animator.Finished)
									{
										Animator.CurrentAnimation = 25;
										cz = mArc.GetJumpTarget(this).X;
										// If the actor already stands on its jump target X, it
										// goes idle at once. Otherwise it faces that point and
										// walks to it.
										if (Math.Abs(cz - Position.X) > float.Epsilon)
										{
											Animator.HorizontalFlipped = cz < Position.X;
											SetWalkSpeed(0, 150, 0);
										}
										else
										{
											m_fsm.ChangeState((byte)SeniorStates.IdleOnArc);
										}
									}
									break;
								}
						}
						break;
					}
				case FSM.StateStep.Destructor:
					{
						break;
					}
			}
		}

		public void StateSummon(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						Position = new Vector3(Position.X, mArc.GetJumpTarget(this).Y, 0);
						Animator.CurrentAnimation = 30;
						// Facing is flipped when the actor stands right of the fight zone centre,
						// so it faces the centre.
						Animator.HorizontalFlipped = Position.X > GetFightZone().Center.X;
						break;
					}
				case FSM.StateStep.Tick:
					{
						switch ((AnimationData.SeniorAnimList)Animator.CurrentAnimation)
						{
							case AnimationData.SeniorAnimList.SummonBegin:
								{
									if (Animator.Finished)
										++Animator.CurrentAnimation;
									break;
								}

							case AnimationData.SeniorAnimList.SummonCycle:
								{
									// The cycle ends only when the brother reaches its own summon
									// cycle, which keeps the two summons in step.
									if (mBrother.Animator.CurrentAnimation == (int)AnimationData.JuniorAnimList.SummonCycle)
										++Animator.CurrentAnimation;
									break;
								}

							case AnimationData.SeniorAnimList.SummonEnd:
								{
									if (Animator.Finished)
										m_fsm.ChangeState((byte)SeniorStates.IdleOnArc);
									break;
								}
						}
						break;
					}
				case FSM.StateStep.Destructor:
					{
						break;
					}
			}
		}

		public void StateArcRam(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						mSubState = 0;
						bool faceRight = !mBrother.Animator.HorizontalFlipped;
						Animator.CurrentAnimation = 25;
						BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
						// The ram point is 30 units from the arc centre on the side the brother
						// faces, e.g. arc X 400 with the brother facing right gives cz 430.
						cz = mArc.Position.X + (faceRight ? 30 : -30);
						Animator.HorizontalFlipped = cz < Position.X;
						SetWalkSpeed(0, 150, 0);
						BodyComponent.Displacement.Enabled = true;
						// After the walk is set up, the actor is placed on its arc jump target,
						// from which it walks to cz.
						Position = mArc.GetJumpTarget(this);
						break;
					}
				case FSM.StateStep.Tick:
					{
						switch (mSubState)
						{
							case 0:
								{
									if (HasWalkedToTarget)
									{
										SetWalkSpeed(0, 0, 0.0f);
										Position2D = new Vector2(cz, Position.Y);
										// At the ram point the actor turns to face the arc centre
										// and starts animation 33.
										Animator.HorizontalFlipped = Position.X < mArc.Position.X;
										Animator.CurrentAnimation = 33;
										mSubState++;
									}
									break;
								}
							case 1:
								{
									if (Animator.Finished)
									{
										Animator.CurrentAnimation++;
										mSubState++;
									}
									break;
								}
							case 2:
								{
									// This waits until the brother's animation index exceeds 39
									// before advancing.
									if (mBrother.Animator.CurrentAnimation > 39)
									{
										Animator.CurrentAnimation++;
										mSubState++;
									}
									break;
								}
							case 3:
								{
									if (Animator.Finished)
									{
										// The way back mirrors SkyHighAttack's return: walk to the
										// jump target X, then snap to it in step 4.
										cz = mArc.GetJumpTarget(this).X;
										Animator.HorizontalFlipped = cz < Position.X;
										Animator.CurrentAnimation = 25;

										SetWalkSpeed(0, 150, 0);
										mSubState++;
									}
									break;
								}
							case 4:
								{
									if (HasWalkedToTarget)
									{
										Position2D = new Vector2(cz, Position.Y);
										SetWalkSpeed(0, 0, 0.0f);
										m_fsm.ChangeState((byte)SeniorStates.IdleOnArc);
									}
									break;
								}
						}
						break;
					}
				case FSM.StateStep.Destructor:
					{
						break;
					}
			}
		}

		public override void StateDead(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						StopColorFX();

						SetWalkSpeed(0, 0, 0.0f);
						StopZoneDamage();

						Animator.CurrentAnimation = 39;

						PlayDeathSound();
						break;
					}
				case FSM.StateStep.Tick:
					{
						// m_bDead makes the hide-and-disable run only once, after the death
						// animation finishes.
						if (Animator.Finished && !m_bDead)
						{
							BodyComponent.Enabled = false;
							Animator.Visible = false;
							m_bDead = true;
						}
						break;
					}
				case FSM.StateStep.Destructor:
					{
						break;
					}
			}
		}
	}
}
