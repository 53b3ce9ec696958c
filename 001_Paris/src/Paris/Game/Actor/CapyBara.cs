using System;
using System.Linq;

namespace Paris.Game.Actor
{
  class CapyBara : Animal
  {
    // Definitions --------------------------------------------------------------------------------------------------------------------------

    private const float WALK_SPEED = 60f;
    private const float RUN_SPEED = 180f;
    private const float WALK_DISTANCE = 80;
    private const float RUN_DISTANCE = 320;

    private static int[] ANIMATIONS = { 8, 7, 0, 5, 6, 2, 1, 8 };

    // Properties ---------------------------------------------------------------------------------------------------------------------------

    /// <summary> Walk speed </summary>
    protected override float WalkSpeed { get { return WALK_SPEED; } }

    /// <summary> Run speed </summary>
    protected override float RunSpeed { get { return RUN_SPEED; } }

    /// <summary> How far the animal will walk. (How far from initial position) </summary>
    protected override float WalkDistance { get { return WALK_DISTANCE; } }

    /// <summary> How far the animal will run </summary>
    protected override float RunDistance { get { return RUN_DISTANCE; } }

    // Methods ------------------------------------------------------------------------------------------------------------------------------

    protected override int GetAnimationForAction( Action action )
    {
      if( action == Action.Graze )
      {
        // Picks animation 2, 3 or 4 at random each time it is called. Graze compares against the
        // Idle animation, not this one, so the random choice does not affect the phase check.
        return 2 + GetRandom() % 3;
      }
      else
        return ANIMATIONS[(int)action];
    }

    /// <summary>
    /// Skips Surprised and goes straight to Run. The run direction still depends on TargetPlayerID,
    /// whichever value it holds.
    /// </summary>
    public void MakeScared()
    {
      //Change to Run state
      m_fsm.ChangeState( (byte)AnimalStates.Run );
    }
  }
}
