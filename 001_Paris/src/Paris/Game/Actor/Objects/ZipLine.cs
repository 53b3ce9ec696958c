/*
 * A straight zip line from the object's position to End that actors can catch. CanActorUse checks
 * that the actor's X lies within the line's horizontal span. It also checks that the line's height
 * at that X lies between the body's previous and current Y, both shifted by the hold offset, which
 * means the actor crossed the line this frame. GetYAtPos finds that height from the line's slope.
 * GetMaxSpeed gives the ride direction by sign. In the editor, moving the object moves End by the
 * same amount, so the line keeps its shape.
 */
using System.ComponentModel;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Microsoft.Xna.Framework;

namespace Paris.Game.Actor.Objects
{
    public class ZipLine : GameObject2d
    {
        private const float ACCEL_SPEED = 680.0f;
        private const float MAX_SPEED = 240.0f;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Zip line end position.")]
        public Vector2 End { get { return m_vEnd; } set { m_vEnd = value; } }

        public override Vector3 Position
        {
            get { return base.Position; }
            set
            {
                // offset is old minus new position, so subtracting it from End adds the move to
                // End.
                Vector3 offset = Position - value;
                base.Position = value;
                if (Initialized && ContextManager.Singleton.EditorMode)
                    End -= new Vector2(offset.X, offset.Y);
            }
        }

        public bool CanActorUse(Actor2d i_actor, float i_fHoldOffset)
        {
            if (IsActorInsideZipLineRange(i_actor.Position.X))
            {
                if (i_actor.BodyComponent != null)
                {
                    float fYAtPos = GetYAtPos(i_actor.Position.X);
                    if (fYAtPos >= i_actor.BodyComponent.PreviousPosition.Y - i_fHoldOffset &&
                        fYAtPos <= i_actor.BodyComponent.Position.Y - i_fHoldOffset)
                        return true;
                }
            }
            return false;
        }

        public float GetMaxSpeed()
        {
            // Positive when End.Y is greater than the start's Y, and negative otherwise, including
            // for a level line.
            return MAX_SPEED * (Position.Y < End.Y ? 1.0f : -1.0f);
        }

        public float GetAcceleration()
        {
            return ACCEL_SPEED;
        }

        public bool IsActorInsideZipLineRange(float i_fX)
        {
            float fMin = global::System.Math.Min(Position.X, End.X);
            float fMax = global::System.Math.Max(Position.X, End.X);

            // The lower bound is inclusive and the upper bound exclusive. When Position.X equals
            // End.X the range is empty, so CanActorUse never reaches GetYAtPos for a vertical
            // line.
            return i_fX >= fMin && i_fX < fMax;
        }

        public float GetYAtPos(float i_fX)
        {
            Vector2 vDir = End - Position2D;
            // This is the slope dy/dx. For example, a start of (0,100) and End of (200,200) give
            // 0.5, so X = 50 yields 50 × 0.5 + 100 = 125.
            float fAngle = vDir.Y / vDir.X;

            float fOffsetX = i_fX - Position.X;
            return fOffsetX * fAngle + Position.Y;
        }

        public override string GetEditorTexture()
        {
            return @"Editor\Objects\ZipLine";
        }

        public override void RenderDebug()
        {
            base.RenderDebug();

            var render = Renderer.Singleton;
            render.DrawLine(Position2D, End, Color.Red);
            render.DrawCircle(End, 3.0f, Color.Red);
        }

        public override void RenderEditor()
        {
            base.RenderEditor();
            if (Selected)
            {
                RenderDebug();
            }
        }

        public override void EditProperty(string i_propertyName, Vector2 i_vMousePos)
        {
            base.EditProperty(i_propertyName, i_vMousePos);
            // When the "End" property is edited, End is set straight to the mouse position.
            if (i_propertyName == "End" )
            {
                End = i_vMousePos;
            }
        }

        private Vector2 m_vEnd = Vector2.Zero;
    }
}
