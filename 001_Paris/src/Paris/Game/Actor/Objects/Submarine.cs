/*
 * Object that, once on screen and with no current mission or its main mission completed, fades
 * between its Stand pose and a black copy of its frame, according to Reaction. Reveal starts fully
 * black, clears the overlay over 2 seconds, plays FadeOut and settles in Idle. Hide plays FadeOut
 * first, then darkens the overlay over 2 seconds and settles in Idle still black. An Idle reaction
 * stays in WaitForPlayer on the Idle animation.
 */
using System.ComponentModel;

using Paris.Engine;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.System.Helper;
using Paris.Engine.Scene;
using Paris.Game.Data;

using Paris.System.FSM;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Paris.Game.Actor.Objects
{
    public class Submarine : Actor2d
    {
        protected new enum SubmarineStates
        {
            /// <summary>
            /// Numbering starts at 0: Actor2d registers no states of its own.
            /// </summary>
            WaitForPlayer = 0,
            Fade,
            Idle,
            Count,
            Custom = Count
        }

        /// <summary>
        /// Animation indices of the submarine's animation set.
        /// </summary>
        protected enum Anims
        {
            Idle,
            Stand,
            FadeOut
        }

        /// <summary>
        /// Chosen per instance in the editor; Reset, WaitForPlayer and Fade branch on it.
        /// </summary>
        public enum ReactionTypes
        {
            Reveal,
            Hide,
            Idle
        }

        /// <summary>
        /// Counts down from 2 seconds in Fade and drives the overlay alpha.
        /// </summary>
        float mTimer = 0f;
        /// <summary>
        /// Opacity of the black overlay, from 0 to 1; Render skips the overlay at 0.
        /// </summary>
        float mOverlayAlpha = 0f;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Determine behavior when player arrive in range.")]
        public ReactionTypes Reaction { get; set; }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateWaitForPlayer));
            m_fsm.AddState(new FSM.State(StateFade));
            m_fsm.AddState(new FSM.State(StateIdle));
        }

        public override void Reset()
        {
            base.Reset();
            // Reveal starts under a fully black overlay; Hide and Idle start with none.
            mOverlayAlpha = Reaction == ReactionTypes.Reveal ? 1 : 0;
            mTimer = 0;
            m_fsm.SetState((byte)SubmarineStates.WaitForPlayer);
        }

        public override void Render()
        {
            base.Render();
            if (mOverlayAlpha > 0)
            {
                Color color = Microsoft.Xna.Framework.Color.Black.WithAlpha(mOverlayAlpha);
                // Redraws the current frame tinted black at the overlay alpha, at a render
                // priority just below the object's own.
                Animator.Render(GetRenderPriority() - 0.0009999999f, Animator.CurrentAnimation, Animator.CurrentFrameID, Animator.CurrentAnimationTexture, color);
            }
        }

        public void StateWaitForPlayer(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = Reaction == ReactionTypes.Idle ? (int)Anims.Idle : (int)Anims.Stand;
                    break;
                case FSM.StateStep.Tick:
                    // Leaving this state needs the object on screen and either no current mission
                    // or a completed main mission; with Reaction set to Idle it never leaves.
                    if (IsVisibleOnScreen && (MissionData.CurrentMission == null || MissionData.CurrentMission.MainMission.Completed))
                    {
                        if (Reaction != ReactionTypes.Idle)
                            m_fsm.ChangeState((byte)SubmarineStates.Fade);
                    }
                    break;
            }
        }

        public void StateFade(FSM.StateStep stateStep, float deltaTime)
        {
            float colorTransitionDuration = 2f;
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Hide opens with the FadeOut animation and Reveal with Stand; the overlay
                    // timer starts at 2 seconds either way.
                    Animator.CurrentAnimation = Reaction == ReactionTypes.Hide ? (int)Anims.FadeOut : (int)Anims.Stand;
                    mTimer = colorTransitionDuration;
                    break;
                case FSM.StateStep.Tick:
                    // In Stand, the timer maps to alpha: 0.5 seconds in, mTimer is 1.5 and alpha
                    // is 0.75 for Reveal or 0.25 for Hide. Once the timer is spent, Reveal moves
                    // on to the FadeOut animation and Hide goes to Idle. Because the last step
                    // clamps at 0, Reveal ends at alpha 0 and Hide at 1.
                    if (Animator.CurrentAnimation == (int)Anims.Stand)
                    {
                        if (mTimer > 0)
                        {
                            mTimer -= deltaTime;
                            mOverlayAlpha = (mTimer / colorTransitionDuration).Clamp(0, 1);
                            if (Reaction == ReactionTypes.Hide) mOverlayAlpha = 1f - mOverlayAlpha;
                        }
                        else if (Reaction == ReactionTypes.Reveal)
                        {
                            Animator.CurrentAnimation = (int)Anims.FadeOut;
                        }
                        else if (Reaction == ReactionTypes.Hide)
                        {
                            m_fsm.ChangeState((byte)SubmarineStates.Idle);
                        }
                    } else {
                        // After the FadeOut animation finishes, Hide switches to Stand to run the
                        // darkening timer, and Reveal ends in Idle.
                        if (Reaction == ReactionTypes.Hide && Animator.Finished)
                        {
                            Animator.CurrentAnimation = (int)Anims.Stand;
                        } else if (Reaction == ReactionTypes.Reveal && Animator.Finished)
                        {
                            m_fsm.ChangeState((byte)SubmarineStates.Idle);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Final state: holds Stand and leaves the overlay at its last value.
        /// </summary>
        public void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)Anims.Stand;
                    break;
            }
        }
    }
}
