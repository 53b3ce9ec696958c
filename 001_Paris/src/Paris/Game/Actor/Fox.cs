using System;
using System.Linq;

namespace Paris.Game.Actor
{
  class Fox : Animal
  {
    // Definitions --------------------------------------------------------------------------------------------------------------------------

    private const float WALK_SPEED = 60f;
    private const float RUN_SPEED = 180f;
    private const float WALK_DISTANCE = 80;
    private const float RUN_DISTANCE = 320;

    /// <summary>
    /// Indexed by Action in enum order; Idle and Disapear both use animation 0.
    /// </summary>
    private static int[] ANIMATIONS = { 0, 4, 1, 2, 3, 6, 5, 0 };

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
      return ANIMATIONS[(int)action];
    }
  }
}
