/*
 * Drives a ground enemy that stands still until a target enters a large activation zone, then
 * patrols. It speeds up while a target is in its narrow view strip and slows again when the target
 * is lost. Idle swaps the view zone to ACTIVATION_RECTANGLE, then back to ViewDistance once a
 * target is found. After that, Walk and Run switch between NORMAL_SPEED and FAST_SPEED on each
 * UpdateTarget(false) result. Tick reverses the sprite and the horizontal speed whenever the body
 * hits the playfield on X.
 */
namespace Paris.Game.Actor
{
    using Paris;
    using Paris.AnimationData;
    using Paris.Game.Data;
    using Paris.Engine;
    using Paris.Engine.Audio;
    using Paris.System.FSM;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    using Paris.Damage;
    using Paris.Engine.Scene;
    using Paris.Game.Actor.Projectiles;

    using AnimList = Paris.AnimationData.ScannerAnimList;


    public class Scanner : Enemy {
        private const float NORMAL_SPEED = 30.000f;
        private const float FAST_SPEED   = 120.0f;

        /// <summary>
        /// Spans -360 to 360 horizontally and -204 to 204 vertically around the scanner, and is
        /// used only while idle.
        /// </summary>
        private Rectangle ACTIVATION_RECTANGLE = new Rectangle(-360, -204, 720, 408);

        public Scanner() : base() {
            // View strip 480 wide and 24 tall, covering X -240 to 240 and Y -24 to 0, so while
            // moving only targets at about its own level are seen.
            this.m_viewDistance.Width   = 480;
            this.m_viewDistance.Height  = 24;
            this.m_viewDistance.X       = -240;
            this.m_viewDistance.Y       = -24;
        }

        public override void Init() {
            base.Init();
            base.UpdateViewZone(this.ViewDistance);
        }

        public override void Reset() {
            base.Reset();

            // MaxSpeed is set to the gravity maximum before Idle is forced, and Idle's constructor
            // then sets the walk speed to zero.
            base.BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;

            // Change initial state to idle
            this.m_fsm.SetState((byte)States.Idle);
        }

        protected override void AddStates() {
            base.AddStates();

            // Add new states
            this.m_fsm.AddState(new FSM.State(this.StateRun));
            this.m_fsm.AddState(new FSM.State(this.StateWalk));
        }

        public override void Tick(float i_fDeltaTime) {
            base.Tick(i_fDeltaTime);

            if (base.BodyComponent.HasCollidedWithPlayfieldOnX) {
                // Flipping the sprite and negating MaxSpeed's X together turn the scanner round;
                // for example, an X of 30 becomes -30, while Y and Z are kept.
                base.Animator.HorizontalFlipped = !base.Animator.HorizontalFlipped;
                base.BodyComponent.Displacement.MaxSpeed *= new Vector3(-1.0f, 1.0f, 1.0f);
            }
        }

        public override void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            base.StateIdle(i_stateStep, i_fDeltaTime);

            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                // The wide activation zone applies only while idle; it is swapped back to
                // ViewDistance as soon as a target is found.
                base.UpdateViewZone(this.ACTIVATION_RECTANGLE);
                base.Animator.CurrentAnimation = (int)AnimList.Idle;
                base.SetWalkSpeed(0.0f, 0.0f);
                break;
            case FSM.StateStep.Tick: {
                    if (base.UpdateTarget()) {
                        base.UpdateViewZone(this.ViewDistance);
                        this.m_fsm.ChangeState((int)ScannerStates.Walk);
                        break;
                    }
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public void StateWalk(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            // Runs the base class's idle handling, not this class's StateIdle override, before its
            // own steps.
            base.StateIdle(i_stateStep, i_fDeltaTime);

            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation = (int)AnimList.Slow;
                base.SetWalkSpeed(0.0f, NORMAL_SPEED); // Set the scanner's walking speed
                break;
            case FSM.StateStep.Tick: {
                    // A target seen in the narrow strip switches the scanner to Run at FAST_SPEED.
                    if (base.UpdateTarget(false)) {
                        this.m_fsm.ChangeState((int)ScannerStates.Run);
                        break;
                    }
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public void StateRun(FSM.StateStep i_stateStep, float i_fDeltaTime) {
            switch(i_stateStep) {
            case FSM.StateStep.Constructor:
                base.Animator.CurrentAnimation = (int)AnimList.Fast;
                base.SetWalkSpeed(0.0f, FAST_SPEED); // Set the scanner's walking speed
                break;
            case FSM.StateStep.Tick: {
                    // Losing the target falls back to Walk at NORMAL_SPEED; once patrolling, the
                    // scanner never returns to Idle through these states.
                    if (base.UpdateTarget(false) == false) {
                        this.m_fsm.ChangeState((int)ScannerStates.Walk);
                        break;
                    }
                }
                break;
            case FSM.StateStep.Render:
                break;
            }
        }

        public override void StateDead(FSM.StateStep stateStep, float deltaTime) {
            base.StateDead(stateStep, deltaTime);
            if (stateStep == FSM.StateStep.Constructor) {
                // Stops movement before the death animation plays.
                base.SetWalkSpeed(0.0f, 0.0f);
                base.Animator.CurrentAnimation = (int)AnimList.Die;
            }
        }


        /// <summary>
        /// Run and Walk start at 3, in the order AddStates appends them; Custom leaves room for
        /// further states.
        /// </summary>
        protected enum ScannerStates {
            Run         = 3,
            Walk        = 4,
            Count       = 5,
            Custom      = 5,
        }
    }
}
