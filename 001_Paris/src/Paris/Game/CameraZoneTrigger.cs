/*
 * A trigger that stores a camera rectangle relative to its own Position, converts it to world
 * space on request, and outlines it in aqua in the editor while selected.
 */
using Paris.Engine;
using Microsoft.Xna.Framework;
using Paris.Engine.Messaging;
using System.ComponentModel;
using Paris.Engine.Graphics;
using Paris.Game.Data;
using Paris.Engine.Context;

namespace Paris.Game
{
    public class CameraZoneTrigger : Trigger
    {
        /// <summary>
        /// Local to Position; the default covers 480 by 272 starting at the trigger origin.
        /// </summary>
        Rectangle m_cameraZone = new Rectangle(0, 0, 480, 272);

        public CameraZoneTrigger()
        {
            Zone = new Rectangle(0, 0, 480, 272);
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Camera movement zone")]
        public Rectangle CameraZone
        {
            get
            {
                return m_cameraZone;
            }

            set
            {
                m_cameraZone = value;
            }
        }

        public Rectangle GetCameraZone()
        {
            // Offsets the local rectangle by Position, truncating to int; e.g. zone (0, 0, 480,
            // 272) at Position (960.7, 16) gives (960, 16, 480, 272).
            Rectangle zone = m_cameraZone;
            zone.X += (int)Position.X;
            zone.Y += (int)Position.Y;
            return zone;
        }

        public override void RenderEditor()
        {         
            base.RenderEditor();

            if (Selected)
            {
                Renderer renderer = Renderer.Singleton;
                renderer.DrawRectangle(GetCameraZone(), Color.Aqua);
            }
        }
    }
}
