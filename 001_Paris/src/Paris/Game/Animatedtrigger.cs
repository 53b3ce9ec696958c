/*
 * Couples a trigger zone with an animated sprite. Init, Reset, Tick and Render run the Trigger
 * logic first and then forward to one owned AnimatedObject2d. Uninit tears down the animator
 * before the base. Position writes are pushed into the animator so the sprite follows the trigger.
 * The editor selection and visibility rectangles come from the current animation frame rather than
 * from the trigger Zone.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Graphics.Playfield;
using System.ComponentModel;

namespace Paris.Game
{
    public class AnimatedTrigger : Trigger
    {
        AnimatedObject2d m_animatedObject = new AnimatedObject2d();

        protected AnimatedObject2d Animator
        {
            get
            {
                return m_animatedObject;
            }
        }

        public override bool IsFacingRight
        {
            get
            {
                // Facing comes from the sprite flip: an animation that is not horizontally flipped
                // counts as facing right.
                return !Animator.HorizontalFlipped;
            }
        }

        /// <summary>
        /// Class-scoped editor property, picked as a .json file under the 2d Animations folder; it
        /// reads and writes the animator's AnimationSetPath directly, so there is no separate
        /// field.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Animation Set")]
        [FilePathAttribute("2d\\Animations\\", "JSON (.json)|*.json")]
        public string AnimationSet
        {
            get
            {
                return m_animatedObject.AnimationSetPath;
            }

            set
            {
                m_animatedObject.AnimationSetPath = value;
            }
        }

        public override Vector3 Position
        {
            get
            {
                return base.Position;
            }

            set
            {
                // The base is updated first and then the animator, so the sprite is drawn where
                // the trigger is.
                base.Position = value;
                Animator.SetPosition(value);
            }
        }

        public override void Init()
        {
            base.Init();

            Animator.Init();
        }

        public override void Uninit()
        {
            Animator.Uninit();
            base.Uninit();
        }

        public override void Reset()
        {
            base.Reset();

            Animator.Reset();
            // Re-syncs the sprite position after the animator reset so it matches the trigger's
            // current Position.
            Animator.SetPosition(Position);
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            Animator.Tick(i_fDeltaTime);
        }

        public override void Render()
        {
            base.Render();

            Animator.Render(GetRenderPriority());
        }

        public override Rectangle GetSelectionZone()
        {
            // The rectangle of the current animation frame serves as the editor pick area.
            Rectangle selectionZone = Animator.GetCurrentFrameRect(true);

            // Frames two pixels wide or narrower would be nearly impossible to click, so they get
            // a 10 by 10 box that keeps the frame's X and Y; e.g. a 1-pixel frame at (40, 60)
            // becomes (40, 60, 10, 10).
            if (selectionZone.Width <= 2)
            {
                selectionZone.Width = 10;   // width of the selection box
                selectionZone.Height = 10; // height of the selection box
            }

            return selectionZone;
        }

        public override Rectangle GetVisibilityZone()
        {
            Rectangle selectionZone = Animator.GetCurrentFrameRect(true);
            return selectionZone;
        }
    }
}
