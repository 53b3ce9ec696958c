/*
 * A trigger zone that carries one of eight preset camera offsets, chosen per instance in the
 * editor and looked up by GetCameraOffset from a table indexed by the enum value.
 */
using Paris.Engine;
using Microsoft.Xna.Framework;
using Paris.Engine.Messaging;
using System.ComponentModel;

namespace Paris.Game
{
    public class CameraOffsetTrigger : Trigger
    {
        public enum OffsetPosition
        {
            Top,
            TopRight,
            Right,
            BottomRight,
            Bottom,
            BottomLeft,
            Left,
            TopLeft,
            [Browsable(false)]
            Count
        };

        /// <summary>
        /// Entries follow the OffsetPosition order one to one (Top is index 0, TopLeft index 7);
        /// Count has no entry, so the property must never hold Count.
        /// </summary>
        private static readonly Vector2[] CAMERA_OFFSETS = new Vector2[] { 
            new Vector2(0f, 112f),
            new Vector2(128f, 112f),
            new Vector2(128f, 32f),
            new Vector2(128f, -32f),
            new Vector2(0f, -32f),
            new Vector2(-128f, -32f),
            new Vector2(-128f, 32f),
            new Vector2(-128f, 112f)
        };


        OffsetPosition m_offsetPos = OffsetPosition.Top;

        public CameraOffsetTrigger()
        {
            // Replaces Trigger's default 20 by 20 zone with a 480 by 272 one.
            Zone = new Rectangle(0, 0, 480, 272);
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Camera movement zone")]
        public OffsetPosition CameraOffset
        {
            get
            {
                return m_offsetPos;
            }

            set
            {
                m_offsetPos = value;
            }
        }

        public Vector2 GetCameraOffset()
        {
            // The enum is cast straight to the table index, e.g. BottomRight gives index 3, which
            // gives (128, -32).
            return CAMERA_OFFSETS[(int)CameraOffset];
        }
    }
}
