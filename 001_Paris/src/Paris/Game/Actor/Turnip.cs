/*
 * Enemy that waits in the air with physics off until a player enters a column below it, then falls
 * under gravity, plays a landing animation and stays planted. The flow is Idle, then Fall, then
 * Land, then Planted, each state moving to the next only on its own condition: a target in the
 * view zone, touching ground while not rising, and the landing animation ending. Reset freezes the
 * body and puts it back in Idle, so a reused turnip hangs again. Death uses the base dead state,
 * with its own animation laid on top.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Game.Data;
using Paris.System.FSM;

using AnimList = Paris.AnimationData.TurnipAnimList;

namespace Paris.Game.Actor
{
    /// <summary>
    /// Enemy that hangs still until a player passes below it, then drops, plants itself in the
    /// ground where it lands and stays there, hurting on contact.
    /// </summary>
    public class Turnip : Enemy
    {
        protected enum TurnipStates
        {
            /// <summary>
            /// These ids continue after the base enemy's states, so they never collide with them;
            /// Custom lets a subclass continue numbering after Planted.
            /// </summary>
            Fall = (byte)EnemyStates.Custom,
            Land,
            Planted,
            Count,
            Custom = Count
        }

        public Turnip()
            : base()
        {
            // A column 64 wide and 12 tiles deep under the turnip.
            m_viewDistance.Width = 4 * 16;
            m_viewDistance.Height = 12 * 16;
            // X = -32 centres the 64-unit-wide column on the turnip, and Y = 0 starts the column
            // at the turnip and extends it 192 units downward.
            m_viewDistance.X = -32;
            m_viewDistance.Y = 0;
        }

        public override void Init()
        {
            base.Init();
            // The view zone is built from the distance set in the constructor, after the base Init
            // has run.
            UpdateViewZone(ViewDistance);
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateFall));
            m_fsm.AddState(new FSM.State(StateLand));
            m_fsm.AddState(new FSM.State(StatePlanted));
        }

        public override void Reset()
        {
            base.Reset();

            // Hangs in place until it drops.
            BodyComponent.Displacement.Speed = Vector3.Zero;
            // With displacement off, the body stays still in the air, with no gravity, until
            // StateFall turns it on.
            BodyComponent.Displacement.Enabled = false;

            // Reset always returns to Idle, so a turnip that has already dropped hangs and waits
            // again.
            m_fsm.SetState((byte)States.Idle);
        }

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Idle;
                    break;
                case FSM.StateStep.Tick:
                    // Both a target must be found and it must stand inside the column below; only
                    // then does the drop start.
                    if (UpdateTarget(true) && IsTargetInViewZone())
                        m_fsm.ChangeState((byte)TurnipStates.Fall);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateFall(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Fall;
                    // Gravity is applied only from here; the cap limits the falling speed to the
                    // standard fall limit.
                    BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                    BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                    BodyComponent.Displacement.Enabled = true;
                    break;
                case FSM.StateStep.Tick:
                    // Landed when not rising and the tiles pushed the body up.
                    if (BodyComponent.Displacement.Speed.Y >= 0 && BodyComponent.PlayfieldCollision.Y < 0)
                        m_fsm.ChangeState((byte)TurnipStates.Land);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateLand(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Land;
                    // The planting sound plays only when the turnip is on screen, so drops out of
                    // view stay silent.
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)SndID.TurnipPlant);
                    break;
                case FSM.StateStep.Tick:
                    // Planted is entered only after the landing animation has played to its end.
                    if (Animator.Finished)
                        m_fsm.ChangeState((byte)TurnipStates.Planted);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StatePlanted(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)AnimList.Idleground;
                    break;
                // Planted never changes state by itself; the turnip stays in the ground until
                // another state, such as death, replaces it.
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateDead(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateDead(i_stateStep, i_fDeltaTime);
            // The Die animation is set after the base constructor step, so it is the one left
            // playing.
            if (i_stateStep == FSM.StateStep.Constructor)
                Animator.CurrentAnimation = (int)AnimList.Die;
        }
    }
}
