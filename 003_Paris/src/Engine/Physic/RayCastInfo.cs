/*
 * Describes a ray between two points, with masks choosing which tiles and collision categories it
 * tests and which sides to check. Assigning Start or End rederives the side mask from the ray's
 * displacement, so an explicit mask lasts only until an endpoint changes.
 */
using Microsoft.Xna.Framework;

namespace Paris.Engine.Physic
{
    public class RayCastInfo
    {
        private Vector2 m_vStart, m_vEnd;
        public PlayfieldMask TileMask;
        public CollisionMask CollisionMask;
        public DirectionTests TestMask;

        /// <summary>
        /// Neither constructor sets this, so it stays false unless assigned.
        /// </summary>
        public bool IgnoreFallThru;

        public RayCastInfo(Vector2 i_vStart, Vector2 i_vEnd, DirectionTests i_testMask, PlayfieldMask i_tileMask, CollisionMask i_collisionMask)
        {
            this.Start = i_vStart;
            this.End = i_vEnd;
            this.TileMask = i_tileMask;
            // Assigned after Start and End so the caller's mask replaces the one their setters
            // derived.
            this.TestMask = i_testMask;
            this.CollisionMask = i_collisionMask;
        }

        public RayCastInfo(Vector2 i_vStart, Vector2 i_vEnd, PlayfieldMask i_tileMask, CollisionMask i_collisionMask)

        {
            // The Start setter runs while End still holds its default; the End assignment then
            // derives the final mask.
            this.Start = i_vStart;
            this.End = i_vEnd;
            this.TileMask = i_tileMask;
            this.CollisionMask = i_collisionMask;
        }

        public Vector2 Start 
        {
            get { return m_vStart; }
            set { m_vStart = value; SetCollisionTests(); }
        }

        public Vector2 End
        {
            get { return m_vEnd; }
            set { m_vEnd = value; SetCollisionTests(); }
        }

        /// <summary>
        /// Only the ray's direction sets TestMask, and an axis with no movement adds no test. A
        /// zero-length ray gets no test; a displacement of (-3, 5) gives Left | Bottom.
        /// </summary>
        private void SetCollisionTests()
        {
            // Cleared first so direction bits from earlier endpoints never carry over.
            this.TestMask = 0;
            Vector2 vDisplacement = End - Start;
            if (vDisplacement.X != 0)
                this.TestMask |= (vDisplacement.X < 0) ? DirectionTests.Left : DirectionTests.Right;

            if (vDisplacement.Y != 0)
                this.TestMask |= (vDisplacement.Y < 0) ? DirectionTests.Top : DirectionTests.Bottom;
        }
    }
}
