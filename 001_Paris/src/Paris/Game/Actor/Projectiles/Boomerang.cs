using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.System.FSM;

namespace Paris.Game.Actor.Projectiles
{
    /// <summary>
    /// A thrown projectile that turns back once it has covered half of its range, and then flies
    /// back along the same line. The thrower catches it by testing IsComingBack and the attack box.
    /// </summary>
    public class Boomerang : Projectile
    {
        public bool IsComingBack { get; private set; }

        public override void Reset()
        {
            base.Reset();
            IsComingBack = false;
        }

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    IsComingBack = false;
                    break;

                case FSM.StateStep.Tick:
                    // The turn is checked before the base range test, so the way out uses half of
                    // the range and the way back starts counting from zero again.
                    if (!IsComingBack && BodyComponent != null && TravelledDistance > BulletRange * 0.5f)
                    {
                        IsComingBack = true;
                        BodyComponent.Displacement.Speed = -BodyComponent.Displacement.Speed;
                        BodyComponent.Displacement.MaxSpeed = -BodyComponent.Displacement.MaxSpeed;
                        Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                        ResetDistanceTravelled();
                    }
                    break;
            }

            base.StateIdle(i_stateStep, i_fDeltaTime);
        }
    }
}
