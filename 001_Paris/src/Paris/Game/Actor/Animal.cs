/*
 * Drives ambient animal enemies through a small state machine layered on the Enemy states. Reset
 * starts the animal in Graze. Graze idles for IDLE_TIMER and then plays the graze animation. Turn
 * idles again, plays the turn animation and flips the sprite. Walk moves until it has covered
 * WalkDistance or hits a wall, then returns to Graze. Each of those three ticks first calls
 * CheckForSurprise, which diverts into Surprised, then Run, then Disapear, where the sprite blinks
 * faster and faster until the Dead state. Subclasses supply speeds, distances and the
 * Action-to-animation mapping. mTimer and mWalkDistance are shared between states, and each state
 * resets them in its Constructor step.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Physic;
using Paris.System.FSM;
using System;
using System.Collections.Generic;
using System.Linq;

using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.Engine.Audio;
using Paris.Engine.System.Achievements;
using Paris.Engine.Save;

namespace Paris.Game.Actor
{
  // ================================================================================
  // ================================================================================
  /// <summary>
  /// Class to handle the basic functionality inherent to enemies.
  /// </summary>
  public abstract class Animal : Enemy
  {
    // ================================================================================

    // ================================================================================
    // Definitions
    // ================================================================================
    public enum AnimalStates : int
    {
      /// <summary>
      /// Numbering continues after the Enemy states so these state ids do not collide with the states the
      /// base class registers.
      /// </summary>
      Walk = (int)EnemyStates.Custom,
      Graze,
      Turn,
      Surprised,
      Run,
      Disapear,
      Count,
      /// <summary>
      /// Custom equals Count so a subclass can number further states after the last animal state,
      /// the same way Walk continues after EnemyStates.Custom.
      /// </summary>
      Custom = Count
    }

    /// <summary>
    /// Subclasses use each action's ordinal as an index into their animation tables, so reordering
    /// or inserting values shifts every mapping; for example Action.Run is 2.
    /// </summary>
    protected enum Action
    {
      Idle,
      Walk,
      Run,
      Surprised,
      Turn,
      Graze,
      Die,
      Disapear
    }

    /// <summary>
    /// Time, in the units of the tick delta, that Graze and Turn hold the idle animation before
    /// starting their own animation.
    /// </summary>
    private const float IDLE_TIMER = 1f;
    /// <summary>
    /// Length of the blinking Disapear state before it switches to the base Dead state.
    /// </summary>
    private const float DISAPEAR_TIMER = 3f;

    // Attributes ---------------------------------------------------------------------------------------------------------------------------

    // Big wall for subclasses.

    /// <summary> Walk speed </summary>
    protected abstract float WalkSpeed { get; }

    /// <summary> Run speed </summary>
    protected abstract float RunSpeed { get; }

    /// <summary> How far the animal will walk. (How far from initial position) </summary>
    protected abstract float WalkDistance { get; }

    /// <summary> How far the animal will run </summary>
    protected abstract float RunDistance { get; }

    /// <summary> How long the animal will stay grazing. </summary>
    protected virtual float GrazeTimer { get { return 3f; } }

    /// <summary> For movement purposes, true to run away from the player, false to run towards him </summary>
    protected virtual bool RunAway { get { return true; } }

    /// <summary> Get the animation for the desired action </summary>
    protected abstract int GetAnimationForAction( Action action );

    /// <summary>
    /// Horizontal distance accumulated since entering Walk or Run, not the distance from
    /// InitialPosition; both states reset it to 0 on entry.
    /// </summary>
    private float mWalkDistance;    // Distance from the initial position
    /// <summary>
    /// Shared by Graze, Turn and Disapear; each resets it on entry, so a value never carries over
    /// from one state to the next.
    /// </summary>
    private float mTimer;           // Time before moving
    /// <summary>
    /// Whether the body touched the playfield on Y during the previous Run tick, used to detect the
    /// tick on which it leaves the ground.
    /// </summary>
    private bool mWasOnGround;

    public Animal()
      : base()
    {
      // The view zone is 360 by 272; the Y offset of -136 is half the height, so it is centred
      // vertically, while the X offset of -120 leaves 240 on the other side.
      m_viewDistance.Width = 360;
      m_viewDistance.Height = 272;
      m_viewDistance.X = -120;
      m_viewDistance.Y = -136;
    }

    // Properties ---------------------------------------------------------------------------------------------------------------------------

    public override bool FlashOnDeath { get { return true; } }

    // Construction / Destruction methods ---------------------------------------------------------------------------------------------------

    // Methods ------------------------------------------------------------------------------------------------------------------------------

    /// <summary>
    /// Adds enemy specific states to the state machine.
    /// </summary>
    protected override void AddStates()
    {
      base.AddStates();

      // The six animal states are added in the same order as AnimalStates, from Walk to Disapear,
      // after the base states.
      m_fsm.AddState( new FSM.State( StateWalk ) );
      m_fsm.AddState( new FSM.State( StateGraze ) );
      m_fsm.AddState( new FSM.State( StateTurn) );
      m_fsm.AddState( new FSM.State( StateSurprised ) );
      m_fsm.AddState( new FSM.State( StateRun ) );
      m_fsm.AddState( new FSM.State( StateDisapear ) );
    }

    /// <summary>
    /// Check if the enemy should be surprised and loose trust
    /// </summary>
    /// <returns>True if the enemy has been surprised</returns>
    protected bool CheckForSurprise()
    {
      // A true result from UpdateTarget(false) switches to Surprised at once, and the calling
      // states return from their tick so the old state does no more work this frame.
      if( UpdateTarget( false ) )
      {
        m_fsm.ChangeState( (byte)AnimalStates.Surprised );
        return true;
      }

      return false;
    }

    public override void Init()
    {
      base.Init();      

      // Recomputes the view zone from ViewDistance after the base initialisation has run.
      UpdateViewZone( ViewDistance );
    }

    public override void Reset()
    {
      base.Reset();

      // Every reset starts the routine at Graze, so an animal begins by idling in place rather
      // than walking.
      m_fsm.SetState( (byte)AnimalStates.Graze );

      if( BodyComponent != null )
      {
        BodyComponent.CollisionType = CollisionMask.ENEMY;
        // The body's displacement takes its max speed and acceleration from the player gravity
        // settings.
        BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
        BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
      }
    }

    #region Render

    public override void RenderDebug()
    {
      base.RenderDebug();

      if( m_fsm.IsInState( (byte)AnimalStates.Walk ) )
      {
        Rectangle walkRect = Rectangle.Empty;
        // The rectangle is twice WalkDistance wide and centred horizontally on InitialPosition,
        // and its bottom lies one pixel below InitialPosition.Y. For a Boar, WalkDistance 80 gives
        // a width of 160.
        walkRect.Width = (int)WalkDistance * 2;
        walkRect.Height = BodyComponent.CollisionRect.Height - 2;

        walkRect = ParisMath.CenterOn( walkRect, InitialPosition );
        walkRect.Y = (int)InitialPosition.Y - walkRect.Height + 1;

        Renderer.Singleton.DrawRectangle( walkRect, Color.Green );
      }
    }

    public override void RenderEditor()
    {
      base.RenderEditor();

      // Same rectangle as RenderDebug, drawn in the editor only for the selected animal.
      if( Selected )
      {
        Rectangle walkRect = Rectangle.Empty;
        walkRect.Width = (int)WalkDistance * 2;
        walkRect.Height = BodyComponent.CollisionRect.Height - 2;

        walkRect = ParisMath.CenterOn( walkRect, InitialPosition );
        walkRect.Y = (int)InitialPosition.Y - walkRect.Height + 1;

        Renderer.Singleton.DrawRectangle( walkRect, Color.Green );
      }
    }
    #endregion

    #region Collisions

    public override CollisionMask GetVulnerabilityType()
    {
      // While disappearing, the animal reports no vulnerability, so hits no longer register on it
      // after it has fled.
      return m_fsm.IsInState( (byte)AnimalStates.Disapear ) ? CollisionMask.NONE : base.GetVulnerabilityType();
    }

    #endregion

    #region State machine

    public override void StateIdle( FSM.StateStep i_stateStep, float i_fDeltaTime )
    {
      base.StateIdle( i_stateStep, i_fDeltaTime );

      // Runs after base.StateIdle, so the idle animation chosen here takes precedence over any
      // animation set on entry by the base.
      if( i_stateStep == FSM.StateStep.Constructor )
        Animator.CurrentAnimation = GetAnimationForAction( Action.Idle );
    }

    /// <summary>
    /// Walking state
    /// </summary>
    public virtual void StateWalk( FSM.StateStep i_stateStep, float i_fDeltaTime )
    {
      switch( i_stateStep )
      {
        case FSM.StateStep.Constructor:
          {
            Animator.CurrentAnimation = GetAnimationForAction( Action.Walk );

            // Walking restarts the distance count, so every walk covers WalkDistance again from
            // wherever Turn left the animal.
            mWalkDistance = 0;
            // Walk and Run differ only in the second argument; their destructors pass 0 to stop
            // the movement.
            SetWalkSpeed( 0, WalkSpeed );
          }
          break;

        case FSM.StateStep.Tick:
          {
            if( CheckForSurprise() )
              return;

            // Adds this tick's horizontal step; taking the absolute value makes the count grow
            // whichever way the animal faces.
            mWalkDistance += Math.Abs( BodyComponent.PreviousPosition.X - Position.X );

            // Ends the walk once the accumulated steps pass WalkDistance, or as soon as the body
            // hits the playfield horizontally.
            if( mWalkDistance > WalkDistance || BodyComponent.HasCollidedWithPlayfieldOnX )
            {
              m_fsm.ChangeState( (byte)AnimalStates.Graze );
            }
          }
          break;

        case FSM.StateStep.Destructor:
          {
            // Stops horizontal motion on leaving Walk, including when Surprised interrupts it.
            SetWalkSpeed( 0, 0 );
          }
          break;
      }
    }

    /// <summary>
    /// Grazing state
    /// Stands still, and probably grazing every second
    /// </summary>
    public virtual void StateGraze( FSM.StateStep i_stateStep, float i_fDeltaTime )
    {
      switch( i_stateStep )
      {
        case FSM.StateStep.Constructor:
          {
            Animator.CurrentAnimation = GetAnimationForAction( Action.Idle );
            mTimer = 0;
          }
          break;

        case FSM.StateStep.Tick:
          {
            if( CheckForSurprise() )
              return;

            mTimer += i_fDeltaTime;

            // The current animation tells the two phases apart: the idle animation means the
            // animal is still waiting, and any other animation means the graze animation has
            // started.
            if( Animator.CurrentAnimation == GetAnimationForAction( Action.Idle ) )
            {
              // The comparison is strictly greater than IDLE_TIMER, so the switch happens on the
              // first tick after the timer has passed.
              if( mTimer > IDLE_TIMER )
                Animator.CurrentAnimation = GetAnimationForAction( Action.Graze );
            }
            else
            {
              // Once the graze animation reports Finished, the animal moves on to Turn.
              if( Animator.Finished )
              {
                m_fsm.ChangeState( (byte)AnimalStates.Turn );
              }
            }
          }
          break;

        case FSM.StateStep.Destructor:
          {
          }
          break;
      }
    }

    /// <summary>
    /// Turn state
    /// Before walking return to the initial position
    /// </summary>
    public virtual void StateTurn( FSM.StateStep i_stateStep, float i_fDeltaTime )
    {
      switch( i_stateStep )
      {
        // On enter
        case FSM.StateStep.Constructor:
          {
            Animator.CurrentAnimation = GetAnimationForAction( Action.Idle );
            mTimer = 0;
          }
          break;

        // Update
        case FSM.StateStep.Tick:
          {
            if( CheckForSurprise() )
              return;

            mTimer += i_fDeltaTime;

            // Same two-phase pattern as Graze: the animal idles for IDLE_TIMER, then plays the
            // turn animation.
            if( Animator.CurrentAnimation == GetAnimationForAction( Action.Idle ) )
            {
              if( mTimer > IDLE_TIMER )
              {
                Animator.CurrentAnimation = GetAnimationForAction( Action.Turn );
              }
            }
            else
            {
              if( Animator.Finished )
              {
                // The sprite is flipped only after the turn animation ends, so consecutive walks
                // alternate orientation.
                Animator.HorizontalFlipped = !Animator.HorizontalFlipped;
                m_fsm.ChangeState( (byte)AnimalStates.Walk );
              }
              else
              {

              }
            }
          }
          break;

        // On Exit
        case FSM.StateStep.Destructor:
          {
          }
          break;
      }
    }

    /// <summary>
    /// Run state, to run away from the player
    /// </summary>
    public virtual void StateRun( FSM.StateStep i_stateStep, float i_fDeltaTime )
    {
      switch( i_stateStep )
      {
        // On enter
        case FSM.StateStep.Constructor:
          {
            mWalkDistance = 0;
            Animator.CurrentAnimation = GetAnimationForAction( Action.Run );

            // Orientation follows which side the target player is on; when RunAway is false the
            // flip is inverted, so the animal faces the opposite way.
            Animator.HorizontalFlipped = EnemyManager.Singleton.PlayerOnRight( this, TargetPlayerID );

            if( !RunAway )
              Animator.HorizontalFlipped = !Animator.HorizontalFlipped;

            SetWalkSpeed( 0, RunSpeed );

            // While running, fall-through tiles are removed from the tile collision mask and
            // physical tiles are added.
            BodyComponent.CollideWithTiles = BodyComponent.CollideWithTiles.Remove( PlayfieldMask.FALLTHRU ).Add( PlayfieldMask.PHYSICALS );
          }
          break;

        // On Update
        case FSM.StateStep.Tick:
          {
            // True only on the tick the body stops touching the playfield on Y after touching it
            // the tick before; the Y and Z speed components are then zeroed and X is kept.
            if( !BodyComponent.HasCollidedWithPlayfieldOnY && mWasOnGround != BodyComponent.HasCollidedWithPlayfieldOnY )
              BodyComponent.Displacement.Speed = new Vector3( BodyComponent.Displacement.Speed.X, 0, 0 );

            mWasOnGround = BodyComponent.HasCollidedWithPlayfieldOnY;

            mWalkDistance += Math.Abs( Position.X - BodyComponent.PreviousPosition.X );

            // Running ends after RunDistance of horizontal travel or on a horizontal playfield
            // hit, and the animal then blinks out instead of returning to Graze.
            if( mWalkDistance > RunDistance || BodyComponent.HasCollidedWithPlayfieldOnX )
            {
              m_fsm.ChangeState( (byte)AnimalStates.Disapear );
            }
          }
          break;

        // On Exit
        case FSM.StateStep.Destructor:
          {
            SetWalkSpeed( 0, 0 );
          }
          break;
      }
    }

    public virtual void StateSurprised( FSM.StateStep i_stateStep, float i_fDeltaTime )
    {
      switch( i_stateStep )
      {
        // On enter
        case FSM.StateStep.Constructor:
          {
            Animator.CurrentAnimation = GetAnimationForAction( Action.Surprised );
            // The cry sounds only when the animal is on screen; the state runs the same either
            // way.
            if( this.IsVisibleOnScreen )
              AudioManager.Singleton.PlaySound( (int)SndID.AnimalExclameMark );
          }
          break;

        // On Update
        case FSM.StateStep.Tick:
          {
            // No timer here: Surprised lasts exactly as long as its animation does.
            if( Animator.Finished )
            {
              m_fsm.ChangeState( (byte)AnimalStates.Run );
            }
            else
            {

            }
          }
          break;

        // On Exit
        case FSM.StateStep.Destructor:
          {
          }
          break;
      }
    }

    /// <summary>
    /// Dying animation
    /// </summary>
    public override void StateDead( FSM.StateStep i_stateStep, float i_fDeltaTime )
    {
      base.StateDead( i_stateStep, i_fDeltaTime );

      if( i_stateStep == FSM.StateStep.Constructor )
      {
        // Set after base.StateDead, so the death animation replaces any animation the base chose.
        Animator.CurrentAnimation = GetAnimationForAction( Action.Die );

        // Kills are counted only when m_bDamageDoneLocally is set, and they are credited to the
        // player found from m_iLastDamageFrom.
        if( m_bDamageDoneLocally )
        {
          Player player = PlayerSpawner.Singleton.GetPlayerByID( m_iLastDamageFrom );
          if( player != null )
          {
            int animalsKilled = (int)StatsManagerBase.Singleton.IncrementStat( player.CurrentSave, (int)GameStatsID.AnimalKills, 1 );
            // IncrementStat returns the new total, which is compared with the Poacher requirement;
            // every kill at or past the threshold calls UnlockAchievement.
            if( animalsKilled >= AchievementsData.ACHIEVEMENTINFO[(int)AchievementID.Poacher].m_iRequirement )
            {
              AchievementManager.Singleton.UnlockAchievement( (int)AchievementID.Poacher, player.PlayerNetID );
            }
          }
        }
      }
    }

    public virtual void StateDisapear( FSM.StateStep stateStep, float deltaTime )
    {
      switch( stateStep )
      {
        case FSM.StateStep.Constructor:
          {
            // The animation is frozen, and blinking toggles visibility instead.
            Animator.Paused = true;
            Animator.BlinkType = AnimatedObject2d.BlinkTypes.Visibility;
            Animator.BlinkTime = 0.1f;
            mTimer = 0;

            // Zone damage is stopped as soon as the animal starts to vanish.
            StopZoneDamage();
          }
          break;

        case FSM.StateStep.Tick:
          {
            mTimer += deltaTime;

            if( mTimer > DISAPEAR_TIMER )
            {
              m_fsm.ChangeState( (byte)States.Dead );
            }

            // The blink interval shrinks as time passes: 0.1 at time 0, 0.05 at 1 and 0.025 at 3,
            // so blinking speeds up until the switch to Dead.
            Animator.BlinkTime = ((1 / (mTimer + 1)) * 0.1f);
          }
          break;

        case FSM.StateStep.Destructor:
          {
            // Leaving Disapear hides the sprite, ends blinking, marks the animal dead and disables
            // its body if it has one.
            Animator.Visible = false;
            Animator.BlinkType = AnimatedObject2d.BlinkTypes.None;

            m_bDead = true;
            if( BodyComponent != null )
              BodyComponent.Enabled = false;
          }
          break;
      }
    }
    #endregion
  }
}
