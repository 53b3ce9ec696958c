/*
 * Shows an animation set as a menu control by handing its path, flip and timing to one
 * AnimatedObject2d it owns. Before each render and each selection-zone query, the animator is
 * moved to the control's Position2D, so the zone always matches the frame being drawn.
 */
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics.Animations;

namespace Paris.Engine.Menu.Control
{
    /// <summary>
    /// Menu control that plays an animation set at its position, in screen space.
    /// </summary>
    public class AnimatedObjectControl : MenuObject
    {
        AnimatedObject2d m_animator = new AnimatedObject2d();

        public AnimatedObjectControl()
        {
            // The animator is set to align to the screen once, when the control is built.
            m_animator.AlignScreen = true;
        }

        /// <summary>
        /// The empty path keeps the animation set loaded before, as AnimatedObject2d does.
        /// </summary>
        [FilePath("2d\\Animations\\", "JSON (.json)|*.json"),
          GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance),
          global::System.ComponentModel.Category("Instance"),
          global::System.ComponentModel.Description("Animation set file path")]
        public string AnimationPath
        {
            get { return m_animator.AnimationSetPath; }
            set { m_animator.AnimationSetPath = value; }
        }

        public AnimatedObject2d Animator
        {
            get { return m_animator; }
        }

        public override bool HorizontalFlipped
        {
            get { return m_animator.HorizontalFlipped; }
            set
            {
                // The setter updates both the base flag and the animator, but the getter reads
                // only the animator's flag.
                base.HorizontalFlipped = value;
                m_animator.HorizontalFlipped = value;
            }
        }

        public override Rectangle GetSelectionZone()
        {
            m_animator.SetPosition(Position2D);
            return m_animator.GetCurrentFrameRect();
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            m_animator.Tick(i_fDeltaTime);
        }

        public override void Render()
        {
            // The base render runs after the animation, so this control's children are drawn on
            // top of it.
            m_animator.SetPosition(Position2D);
            m_animator.Render();

            base.Render();
        }
    }
}
