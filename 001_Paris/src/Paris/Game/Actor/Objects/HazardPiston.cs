/*
 * Makes a solid piston hazard from the spout hazard. It cannot be damaged, and its vulnerability
 * box turns with its direction. A hit is processed once per damage ID, deflecting deflectable
 * attackers or spawning a solid-hit effect for players. The spout cycle plays CutterUp, holds
 * CutterUpIdle for SpoutDuration, plays CutterDown and then returns to Idle.
 */
using Microsoft.Xna.Framework;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Physic;
using Paris.Game.Actor.Projectiles;
using Paris.Game.Data;
using Paris.System.FSM;

namespace Paris.Game.Actor.Objects
{
	class HazardPiston : HazardSpout
	{
		public override void Init()
		{
			base.Init();
			//Always physical
			ElmType = ElementalType.Count;
		}
		public override CollisionMask GetVulnerabilityType()
		{
			return CollisionMask.PLAYFIELD;
		}

		public override Rectangle GetVulnerabilityBox()
		{
			// The box is moved to local coordinates, rotated by Direction through TurnRect and
			// moved back to the world position.
			Rectangle rect = Animator.GetVulnerabilityBox().OffsetExt(-Position);						
			return TurnRect(rect, Direction).OffsetExt(Position);
		}

		public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
		{
			// Each damage ID is handled once, so a multi-frame attack triggers one effect.
			if (base.HitAlreadyProcessed(dmg.DamageID)) return false;
			base.AddHitToProcessed(dmg.DamageID);

			if (hurtFrom is IDeflectable)
				((IDeflectable)hurtFrom).Deflect();
			else if (hurtFrom is Player)
				GameFX.Spawn(GameFX.Types.HitSolid, hurtFrom.GetAttackBox(), GetVulnerabilityBox());
			// Always reports no damage taken.
			return false;
		}

		#region SpoutStates

		public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep) 
			{
				case FSM.StateStep.Constructor:
					// Clearing the timer on entering Idle makes every spout hold start from zero.
					mTimer = 0.0f;
					if (!Paris.Engine.Context.ContextManager.Singleton.EditorMode)
						Animator.CurrentAnimation = (int)PistonAnimList.CutterUpIdle;
					else
						Animator.CurrentAnimation = (int)PistonAnimList.CutterUpIdle;
					UpdateAnimationRotation();						
					break;
				case FSM.StateStep.Tick:
					base.StateIdle(stateStep, deltaTime);
					break;
				case FSM.StateStep.Destructor:
					break;
			}
		}

		public override void StateSpout(FSM.StateStep stateStep, float deltaTime)
		{
			switch (stateStep) 
			{
				case FSM.StateStep.Constructor:
					Animator.CurrentAnimation = (int)PistonAnimList.CutterUp;
					UpdateAnimationRotation();
					break;
				case FSM.StateStep.Tick:
					switch ((PistonAnimList)Animator.CurrentAnimation)
					{
						case PistonAnimList.CutterUp:
							if (Animator.Finished)
							{
								// The increments step through CutterUp, CutterUpIdle and
								// CutterDown, so those animations must stay consecutive in the
								// list.
								Animator.CurrentAnimation++;
								UpdateAnimationRotation();
								// The piston sound plays only when the object is visible on
								// screen.
								if(IsVisibleOnScreen)
									AudioManager.Singleton.PlaySound((int)SndID.Piston);
							}
							break;
						case PistonAnimList.CutterUpIdle:
							if (mTimer > SpoutDuration)
							{
								Animator.CurrentAnimation++;
								UpdateAnimationRotation();
								
							}
							else
							{
								mTimer += deltaTime;
							}
							break;
						case PistonAnimList.CutterDown:
							if (Animator.Finished)
							{
								mFsm.ChangeState((byte)HazardSpoutStates.Idle);
							}
							break;
						default:
							// Any animation outside the three piston phases throws.
							throw new global::System.IndexOutOfRangeException();
					}
					break;
				case FSM.StateStep.Destructor:
					break;
			}
		}
		#endregion     
	}
}
