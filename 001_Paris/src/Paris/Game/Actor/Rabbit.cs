/*
 * An Animal that walks at its run speed of 180 and replaces the blinking disappearance with an
 * animation that plays through once before the Dead state.
 */
using System;
using Paris.System.FSM;

namespace Paris.Game.Actor
{
  class Rabbit : Animal
  {
    // Definitions --------------------------------------------------------------------------------------------------------------------------

    private const float RUN_SPEED = 30 * 6;
    private const float WALK_DISTANCE = 80;
    private const float RUN_DISTANCE = 32 * 10;

    /// <summary>
    /// By Action ordinal, Walk and Run share animation 4, and Disapear maps to 1, the same index
    /// StateDisapear sets directly.
    /// </summary>
    private static int[] ANIMATIONS = { 3, 4, 4, 5, 6, 2, 0, 1 };

    // Properties ---------------------------------------------------------------------------------------------------------------------------

    protected override float WalkSpeed { get { return RUN_SPEED; } }

    protected override float RunSpeed { get { return RUN_SPEED; } }

    protected override float WalkDistance { get { return WALK_DISTANCE; } }

    protected override float RunDistance { get { return RUN_DISTANCE; } }

    // Methods ------------------------------------------------------------------------------------------------------------------------------
    
    protected override int GetAnimationForAction( Action action )
    {
      return ANIMATIONS[(int)action];
    }

    /// <summary>
    /// Unlike the base version there is no timer, pause or blinking: the state lasts until the
    /// animation reports Finished, then switches to Dead. The destructor hides the sprite, marks
    /// the animal dead and disables its body.
    /// </summary>
    public override void StateDisapear( FSM.StateStep stateStep, float deltaTime )
    {
      switch( stateStep )
      {
        case FSM.StateStep.Constructor:
          {
            Animator.CurrentAnimation = 1;

            StopZoneDamage();
          }
          break;

        case FSM.StateStep.Tick:
          {
            if( Animator.Finished )
            {
              m_fsm.ChangeState( (byte)States.Dead );
            }
          }
          break;

        case FSM.StateStep.Destructor:
          {
            Animator.Visible = false;
            m_bDead = true;
            if( BodyComponent != null )
              BodyComponent.Enabled = false;
          }
          break;
      }
    }
  }
}
