/*
 * Plays a sprite animation for a scene object by owning an AnimatedObject2d and forwarding its
 * instance-scope properties to it. Those properties are the animation set path, the animation
 * index, the horizontal flip and the initial frame. The Position override keeps the animator at
 * the object's position. Reset, Tick and Render each run the animator together with the
 * GameObject2d base. GetSelectionZone takes its zone from the current animation frame.
 */
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Animations;

namespace Paris.Engine.GameObject
{
    public class BasicAnimatedGameObject : GameObject2d
    {
        /// <summary>
        /// Owned by this object for its whole life, and every animation property below reads and
        /// writes it directly, so only the initial frame is also kept here.
        /// </summary>
        private AnimatedObject2d m_animatedObject = new AnimatedObject2d();
        private int m_iInitialFrame;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Animation Set")]
        [FilePath("2d\\Animations\\","JSON (.json)|*.json")]
        public string AnimationSet
        {
            get { return m_animatedObject.AnimationSetPath; }
            set
            {
                m_animatedObject.AnimationSetPath = value;
            }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Category("Instance")]
        [global::System.ComponentModel.Description("Animation to play")]
        public int CurrentAnimation
        {
            get { return m_animatedObject.CurrentAnimation; }
            set {
                m_animatedObject.CurrentAnimation = value; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [global::System.ComponentModel.Description("Flip animation horizontally")]
        [global::System.ComponentModel.Category("Instance")]
        public bool HorizontalFlip
        {
            get { return m_animatedObject.HorizontalFlipped; }
            set {
                m_animatedObject.HorizontalFlipped = value; }
        }

        [global::System.ComponentModel.Description("Initial animtion frame")]
        [global::System.ComponentModel.Category("Instance")]
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        public int InitialFrame
        {
            get { return m_iInitialFrame; }
            set
            {
                // The value is stored here as well as pushed to the animator, because Reset must
                // write it back after the animator's own reset.
                m_iInitialFrame = value;
                m_animatedObject.CurrentFrameID = value;
            }
        }

        public override Vector3 Position
        {
            get { return base.Position; }
            set
            {
                // The animator is moved before the base setter runs. Base Reset and UpdateLink
                // both move the object through this property, so they carry the sprite along too.
                m_animatedObject.SetPosition(value);
                base.Position = value;
            }
        }

        public AnimatedObject2d Animator
        {
            get { return m_animatedObject; }
        }

        public override void Reset()
        {
            // Calls base.Reset first, so the base reset steps such as Active,
            // hit memory and position run here.
            base.Reset();

            m_animatedObject.Reset();
            // This runs after the animator reset, so whatever frame that reset leaves is replaced
            // by InitialFrame.
            m_animatedObject.CurrentFrameID = InitialFrame;
        }

        public override void Tick(float i_fDeltaTime)
        {
            // The animator advances before the base tick.
            m_animatedObject.Tick(i_fDeltaTime);

            base.Tick(i_fDeltaTime);
        }

        public override void Render()
        {
            // The render priority is m_fPriority, which Init computes through UpdatePriority.
            m_animatedObject.Render(GetRenderPriority());

            base.Render();
        }

        public override Rectangle GetSelectionZone()
        {
            Rectangle collider = m_animatedObject.GetCurrentFrameRect();
            // A frame two pixels wide or narrower gets a 10 by 10 zone at the same origin, so it
            // is never too thin to select. For example, a 1x40 rect at (3,4) becomes 10x10 at
            // (3,4).
            if (collider.Width <= 2)
            {
                collider.Width = 10;
                collider.Height = 10;
            }
            return collider;
        }
    }
}
