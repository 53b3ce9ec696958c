/*
 * Turns a spawned projectile into a falling missile: after the shot is set up it accelerates
 * toward a small horizontal cap and gravity's vertical limit, swaps animations by velocity while
 * flying, and explodes on death.
 */
using System;
using Microsoft.Xna.Framework;
using Paris.AnimationData;
using Paris.Engine;
using Paris.Game.Data;
using Paris.System.FSM;

namespace Paris.Game.Actor.Projectiles
{
    public class SmallMissile : Projectile
    {
		private static readonly Vector3 ACCELERATION = new Vector3(100f, 300f, 0f);
		private static float MIN_SPEED_X = 60;

		public override void JustSpawned()
		{
			base.JustSpawned();

			// Sets up what is basically a Pre-Force-work based on player settings and direction
			Vector3 MaxMove = BodyComponent.Displacement.MaxSpeed;

			MaxMove.Y = PlayerSettings.GRAVITY_MAX.Y;
			// Keeps only the shot's horizontal direction; for example, a max X of -480 becomes
			// -60. A zero X gives a cap of 0.
			MaxMove.X = MIN_SPEED_X * Math.Sign(MaxMove.X);

			BodyComponent.Displacement.Acceleration = ACCELERATION;
			BodyComponent.Displacement.MaxSpeed = MaxMove;
			Animator.HorizontalFlipped = MaxMove.X < 0;
		}


		public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			base.StateIdle(i_stateStep, i_fDeltaTime);
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					// Animator already sets to Idle
					break;

				case FSM.StateStep.Tick:
					// Animation 1 starts once the missile moves downward (positive Y). Animation 2
					// follows when downward speed exceeds horizontal speed.
					switch ((DogtanksmallmissileAnimList)Animator.CurrentAnimation)
					{
						case DogtanksmallmissileAnimList.DogTankSmallmissileA:
							// VERTICAL
							if (BodyComponent.Displacement.Speed.Y > 0)
								Animator.CurrentAnimation = 1;
							break;
						case DogtanksmallmissileAnimList.DogTankSmallmissileB:
							// HORIZONTAL
							if (BodyComponent.Displacement.Speed.Y > Math.Abs(BodyComponent.Displacement.Speed.X))
								Animator.CurrentAnimation = 2;
							break;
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
				// Runs after the base constructor has advanced the animation by one, so frame 3
				// replaces that choice.
				case FSM.StateStep.Constructor:
					// Explode!
					Animator.CurrentAnimation = 3;
					break;

				case FSM.StateStep.Tick:
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}
    }
}
