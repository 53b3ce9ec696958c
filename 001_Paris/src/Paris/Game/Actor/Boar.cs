/*
 * An Animal with its own speeds, distances and animation table, and with RunAway false, so its
 * orientation in Run is inverted relative to the fleeing animals.
 */
using System;

namespace Paris.Game.Actor
{
  class Boar : Animal
  {
    // Definitions --------------------------------------------------------------------------------------------------------------------------

    private const float WALK_SPEED = 60f;
    /// <summary>
    /// 30 * 6 is 180 and 32 * 10 is 320.
    /// </summary>
    private const float RUN_SPEED = 30*6;
    private const float WALK_DISTANCE = 80;
    private const float RUN_DISTANCE = 32 * 10;

    /// <summary>
    /// Indexed by Action ordinal: Idle 3, Walk 6, Run 0, Surprised 4, Turn 5, Graze 2, Die 1,
    /// Disapear 3.
    /// </summary>
    private static readonly int[] ANIMATIONS = { 3, 6, 0, 4, 5, 2, 1, 3 };

    // Properties ---------------------------------------------------------------------------------------------------------------------------

    protected override float WalkSpeed { get { return WALK_SPEED; } }

    protected override float RunSpeed { get { return RUN_SPEED; } }

    protected override float WalkDistance { get { return WALK_DISTANCE; } }

    protected override float RunDistance { get { return RUN_DISTANCE; } }

    protected override bool RunAway { get { return false; } }

    // Methods ------------------------------------------------------------------------------------------------------------------------------

    protected override int GetAnimationForAction( Action action )
    {
      return ANIMATIONS[(int)action];
    }
  }
}
