/*
 * Game object that owns an AnimatedObject2d and forwards its lifecycle, rendering and network
 * calls to it, keeping the animator at Position + AnimationOffset. Init, Reset and RenderDebug run
 * the base step before the animator. Tick, Uninit and Render run the animator first. Packets carry
 * the base object's data followed by the animator's, so reading must follow the same order as
 * writing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.ComponentModel;

using System.Xml.Serialization;
using Paris.Engine.Scene;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;

namespace Paris.Engine.GameObject
{
    public class AnimatedGameObject : GameObject2d, IAnimatedGameObject
    {
        public AnimatedObject2d             Animator
        {
            get
            {
                return m_animatedObject;
            }
            protected set
            {
                m_animatedObject = value;
            }
        }

        virtual public Vector3 AnimationOffset
        {
            get
            {
                // A zero offset by default, so the sprite sits exactly on Position unless a
                // subclass overrides it.
                return new Vector3();
            }
        }

        public override Vector3             Position
        {
            get
            {
                return base.Position;
            }
            set
            {
                base.Position = value;
                // Every position change also moves the animator, so the sprite follows the object
                // without an extra call.
                Animator.SetPosition(value + AnimationOffset);
            }
        }

        [Description("Animation Set")]
        [FilePath(@"2d\Animations\", @"JSON (.json)|*.json")]
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        public string AnimationSet
        {
            get
            {
                // The path is kept in the animator itself, so this property has no field of its
                // own.
                return m_animatedObject.AnimationSetPath;
            }
            set
            {
                m_animatedObject.AnimationSetPath = value;
            }
        }

        public override void Init()
        {
            base.Init();
            Animator.Init();
        }
        public override void Tick(float i_fDeltaTime)
        {
            Animator.Tick(i_fDeltaTime);
            base.Tick(i_fDeltaTime);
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
            // Re-applies the position after the animator's own reset so the sprite matches
            // Position + AnimationOffset.
            Animator.SetPosition(Position + AnimationOffset);
        }

        public override void Render()
        {
            Animator.Render(GetRenderPriority());
            base.Render();
        }

        public override void RenderDebug()
        {
            base.RenderDebug();
            Animator.RenderDebug();

            // Renders attack and vulnerability boxes
            Renderer pRenderer = Renderer.Singleton;
            Rectangle attackBox = GetAttackBox();
            // A zero width means the current frame has no such box, so nothing is drawn for it.
            if (attackBox.Width > 0)
            {
                pRenderer.DrawRectangle(attackBox, Color.Red);
            }

            Rectangle vulnerabilityBox = GetVulnerabilityBox();
            if (vulnerabilityBox.Width > 0)
            {
                pRenderer.DrawRectangle(vulnerabilityBox, Color.Blue);
            }
        }

        #region PacketWriting
        // Writing network packet information
        public override void WritePacket(global::System.IO.BinaryWriter i_packetWriter)
        {
            base.WritePacket(i_packetWriter);
            // Animator data comes after the base data; ReadPacket consumes them in the same order.
            Animator.WritePacket(i_packetWriter);
        }

        // Reading packet information
        public override bool ReadPacket(global::System.IO.BinaryReader i_packetReader)
        {
            base.ReadPacket(i_packetReader);
            Animator.ReadPacket(i_packetReader);
            // Reports success whatever the base or animator reads did.
            return true;
        }
        #endregion

        #region GetZone
        public override Rectangle GetSelectionZone()
        {
            Rectangle rect = Animator.GetCurrentFrameRect();
                      
            // A frame 2 pixels wide or less is widened to 10 x 10 so the object can still be
            // clicked in the editor, e.g. (50, 80, 0, 0) becomes (50, 80, 10, 10).
            if (rect.Width <= 2)
            {
                rect.Width = 10;
                rect.Height = 10;
            }
                

            return rect;
        }

        public override Rectangle GetVisibilityZone()
        {
            Rectangle rect = Animator.GetCurrentFrameRect();
            // Visibility uses the raw frame rectangle, without the minimum size used for
            // selection.
            return rect;
        }
        #endregion

        /// <summary>
        /// Created with the object, so AnimationSet can be assigned before Init.
        /// </summary>
        private AnimatedObject2d                    m_animatedObject = new AnimatedObject2d();
    }
}
