/*
 * Runs an item dropped by an enemy, which is thrown out in an arc, falls under gravity, lands,
 * blinks and then deactivates. Instances come from an object pool keyed by the project paths in
 * ITEM_PROJECTS. Allocate must fill that pool before Spawn can return anything. Spawn sets the
 * launch velocity. Reset restarts the Fall state, whose tick moves to Land on touching the ground.
 * The Land state counts the fade-out.
 */
using System;
using System.ComponentModel;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Graphics.Animations;
using Paris.AnimationData;
using Paris.Damage;
using Paris.Game.Actor.Projectiles;
using Paris.Engine.Audio;
using Paris.Engine.Physic;
using Paris.System.FSM;

namespace Paris.Game.Actor.Objects
{
   public class EnemyItem : Actor2d
   {
      private static readonly float DISAPEAR_DURATION = 2.0f;
      /// <summary>
      /// Indexed by the Types enum, so the order of the array entries must follow the enum's order.
      /// </summary>
      private static readonly String[] ITEM_PROJECTS = { @"Objects\ShamanStaff",  @"Objects\CattleProd" };
      /// <summary>
      /// Scales the launch direction per component: 130 horizontally and -300 vertically, upward
      /// because negative Y is up.
      /// </summary>
      private static readonly Vector3 IMPULSE = new Vector3(130, -300, 0);
      private float mTimer = 0;

      [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
      [Category("Class"), Description("Base Animation.")]
      public EnemyitemsAnimList BaseAnimation { get; set; }

      public EnemyItem()
         : base()
      {                   
      }

      public static void Allocate(Types type, int count)
      {
         Paris.Engine.Scene.GameObjectPoolManager.Singleton.AddPool(ITEM_PROJECTS[(int)type], count);
      }

      public static EnemyItem Spawn(Types type, Vector3 position, bool goRight)
      {
         // SpawnObject returns null when the pool yields nothing, and the caller then gets null.
         EnemyItem result = Paris.Engine.Scene.GameObjectPoolManager.Singleton.SpawnObject(ITEM_PROJECTS[(int)type], position, false, false) as EnemyItem;
         if (result != null)
         {
            result.Position = position;
            // Launch direction starts at 67.5 degrees, is randomized by 11.25 degrees, is mirrored
            // for the facing and is then scaled by IMPULSE.
            Vector3 impulse = ParisMath.Vector3FromAngle(MathHelper.ToRadians(67.5f));
            impulse = ParisMath.GetRandom(impulse, MathHelper.ToRadians(11.25f));
            impulse = ParisMath.InvertFacing(impulse, goRight);
            impulse *= IMPULSE;
            result.Animator.HorizontalFlipped = !goRight;
            result.BodyComponent.Displacement.Speed = impulse;
            // The speed cap keeps the horizontal launch speed and adds the gravity cap, so the
            // item drifts sideways while falling.
            result.BodyComponent.Displacement.MaxSpeed = impulse * Vector3.UnitX + PlayerSettings.GRAVITY_MAX;
            result.BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
         }
         return result;
      }

      protected override void AddStates()
      {
         // States are added in the order of the States enum, whose values are passed to
         // ChangeState.
         m_fsm.AddState(new FSM.State(StateFall));
         m_fsm.AddState(new FSM.State(StateLand));
      }

      public override void Reset()
      {
         base.Reset();
         m_fsm.ChangeState((byte)States.Fall);
      }

      private enum States
      {
         Fall,
         Land,
      }
      public void StateFall(FSM.StateStep stateStep, float deltaTime)
      {
         switch (stateStep)
         {
            case FSM.StateStep.Constructor:
               Animator.CurrentAnimation = (int)BaseAnimation;
               // Keeps the current horizontal cap and acceleration while reapplying the gravity
               // values vertically.
               BodyComponent.Displacement.MaxSpeed = BodyComponent.Displacement.MaxSpeed * Vector3.UnitX + PlayerSettings.GRAVITY_MAX;
               BodyComponent.Displacement.Acceleration = BodyComponent.Displacement.Acceleration * Vector3.UnitX + PlayerSettings.GRAVITY_ACCEL;
               break;
            case FSM.StateStep.Tick:
               // Lands only on a playfield contact while the previous displacement was downward,
               // so a hit while rising does not count.
               if (BodyComponent.HasCollidedWithPlayfieldOnY && BodyComponent.PreviousDisplacement.Y > 0)
               {
                  m_fsm.ChangeState((byte)States.Land);
               }
               break;
            case FSM.StateStep.Destructor:
               break;

         }
      }
      public void StateLand(FSM.StateStep stateStep, float deltaTime)
      {
         switch (stateStep)
         {
            case FSM.StateStep.Constructor:
               // Expects the landing animation to follow the base animation in the animation list.
               Animator.CurrentAnimation++;
               mTimer = 0;
               BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
               break;
            case FSM.StateStep.Tick:
               if (Animator.Finished)
               {
                  mTimer += deltaTime;
                  if (Animator.BlinkType != AnimatedObject2d.BlinkTypes.Visibility)
                     Animator.BlinkType = AnimatedObject2d.BlinkTypes.Visibility;
                  // With a 2 second duration this gives a blink time of 1/3 × 0.1, about 0.033.
                  Animator.BlinkTime = 1 / (DISAPEAR_DURATION + 1) * 0.1f;
                  if (mTimer > DISAPEAR_DURATION)
                  {
                     // Deactivates once more than DISAPEAR_DURATION seconds have passed after the
                     // landing animation ends.
                     Active = false;
                  }
               }
               break;
            case FSM.StateStep.Destructor:
               break;

         }
      }


      public enum Types
      {
         ShamanStaff,
         Electrode,
      }
   }
}
