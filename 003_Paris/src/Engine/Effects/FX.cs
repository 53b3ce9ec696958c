/*
 * Plays an animation as a scene object. The constructor adds it to the active playfield's object
 * layer, can link it to an owner, and places the animation at the object's position plus an
 * offset. Each Tick advances the animation. When DieOnFinish is set, the object deactivates once
 * the animation reports finished. Setting Active back to true rewinds and unpauses the animation,
 * so the same instance can be replayed. Position and FXOffset both keep the animation at position
 * plus offset, and Render draws it at the object's render priority.
 */
using Paris.Engine.Graphics.Animations;
using Microsoft.Xna.Framework;
using Paris.Engine.Scene;

namespace Paris.Engine.Effects
{
    public class FX : GameObject2d
    {
        Vector3 m_vOffset = Vector3.Zero;
        AnimatedObject2d m_animatedObject = new AnimatedObject2d();
                
        bool m_bDieOnFinish = true;

        public FX() : base()
        {
        }

        public FX(GameObject2d i_owner, string i_sAnimation, Vector3 i_vOffset, 
            bool i_bFollow, bool i_bPlayAndPause, bool i_bDieOnFinish)
        {
            Scene2d.Active.Playfield.GOLayer.AddGameObject(this);
            m_animatedObject.AnimationSetPath = i_sAnimation;
            if(i_bFollow)
            {
                Link = i_owner;
            }
            // The offset is stored before Position is assigned, so the Position setter places the
            // animation at the owner's position plus this offset. With a null owner the animation
            // is not positioned here.
            m_vOffset = i_vOffset;
            if (i_owner != null)
            {
                Position = i_owner.Position;
            }
            m_animatedObject.CycleOnLastFrame = i_bPlayAndPause;
            m_bDieOnFinish = i_bDieOnFinish;
            ClassPriority = PrioritySettings.Priority.Top;
            Init();
        }

        public override bool Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                base.Active = value;
                // Only activation touches the animator: it restarts from frame 0 unpaused.
                // Deactivation leaves the current frame as it is.
                if (value)
                {
                    this.Animator.CurrentFrameID = 0;
                    this.Animator.Paused = false;
                }
            }
        }
        public override GameRenderPriority.GamePriority GamePriority
        {
            get
            {
                return GameRenderPriority.GamePriority.FX;
            }
        }
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [global::System.ComponentModel.Description("Dies when animation is done playing.")]
        [global::System.ComponentModel.Category("Class")]
        public bool DieOnFinish
        {
            get { return m_bDieOnFinish; }
            set { m_bDieOnFinish = value; }
        }

        public override Vector3 Position
        {
            get
            {
                return base.Position;
            }
            set
            {
                // The animation sits at value plus the current offset. For example, position
                // (100,50,0) with offset (0,-20,0) draws at (100,30,0).
                m_animatedObject.SetPosition(value + m_vOffset);
                base.Position = value;
            }
        }

        public Vector3 FXOffset
        {
            get { return m_vOffset; }
            set { m_vOffset = value; m_animatedObject.SetPosition(this.Position + value); }
        }

        public AnimatedObject2d Animator
        {
            get { return m_animatedObject; }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [global::System.ComponentModel.Category("Class")]
        [global::System.ComponentModel.Description("Animation Set")]
        [FilePath(@"2d\Animations\", "JSON (.json)|*.json")]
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

        public virtual bool Visible
        {
            get
            {
                return m_animatedObject.Visible;
            }
            set
            {
                m_animatedObject.Visible = value;
            }
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            m_animatedObject.Tick(i_fDeltaTime);
            // Finished and DieOnFinish together call Stop, which only sets Active to false.
            if (m_animatedObject.Finished && m_bDieOnFinish)
            {
                Stop();
            }
        }
        public override void Render()
        {
            base.Render();

            m_animatedObject.Render(GetRenderPriority());
        }

        public void Stop()
        {
            Active = false;
        }

        public override Microsoft.Xna.Framework.Rectangle GetVisibilityZone()
        {
           Rectangle theRect = Animator.GetCurrentFrameRect();
            return theRect;
        }
    }
}
