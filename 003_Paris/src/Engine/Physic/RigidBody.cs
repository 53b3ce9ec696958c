using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Scene;
using Paris.Engine.Types;

namespace Paris.Engine.Physic
{
    /// <summary>
    /// An axis aligned box (CollisionRect, relative to Position) moved by its Displacement and
    /// kept out of the playfield tiles its CollideWithTiles mask names. It registers with the
    /// active scene's CollisionManager when built and leaves it on Destroy.
    /// CollisionType is what the body is, CollideWith what it tests against, PlayfieldType what
    /// it counts as when another body resolves against it like a tile.
    /// </summary>
    public class RigidBody
    {
        private GameObject2d m_owner;
        private Rectangle m_collisionRect;
        private Vector3 m_vPosition = Vector3.Zero;
        private Vector3 m_vPreviousPosition = Vector3.Zero;
        private Vector3 m_vDisplacementStart = Vector3.Zero;
        private Vector3 m_vPreviousDisplacement = Vector3.Zero;
        private Vector3Displacement m_displacement = new Vector3Displacement();
        private List<RigidBody> m_linkedBodies = new List<RigidBody>();
        private CollisionManager m_collisionManager;
        private bool m_bEnabled;

        public RigidBody(GameObject2d i_owner, Rectangle i_collisionRect)
        {
            m_owner = i_owner;
            m_collisionRect = i_collisionRect;

            Enabled = true;
            CollisionType = CollisionMask.NONE;
            CollideWith = CollisionMask.NONE;
            CollideWithTiles = PlayfieldMask.NONE;
            PlayfieldType = PlayfieldMask.NONE;

            if (i_owner != null)
            {
                Position = i_owner.Position;
                m_vPreviousPosition = Position;
            }

            if (Scene2d.Active != null)
            {
                m_collisionManager = Scene2d.Active.CollisionManager;
                m_collisionManager.AddBody(this);
            }
        }

        #region Properties

        public GameObject2d Owner
        {
            get { return m_owner; }
        }

        /// <summary>
        /// The collision manager caches bodies by whether they are enabled, so a change flags the
        /// owner for its next cache update.
        /// </summary>
        public bool Enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled != value && m_collisionManager != null && m_owner != null)
                    m_collisionManager.InvalidateCollisionCache(m_owner);
                m_bEnabled = value;
            }
        }

        public CollisionMask CollisionType { get; set; }

        public CollisionMask CollideWith { get; set; }

        public PlayfieldMask CollideWithTiles { get; set; }

        public PlayfieldMask PlayfieldType { get; set; }

        /// <summary>
        /// Set to let the body drop through fall-through tiles and bodies.
        /// </summary>
        public bool FallThru { get; set; }

        public Rectangle CollisionRect
        {
            get { return m_collisionRect; }
            set { m_collisionRect = value; }
        }

        public Vector3 Position
        {
            get { return m_vPosition; }
            set { m_vPosition = value; }
        }

        /// <summary>
        /// Position at the start of the last Tick.
        /// </summary>
        public Vector3 PreviousPosition
        {
            get { return m_vPreviousPosition; }
        }

        public Vector3Displacement Displacement
        {
            get { return m_displacement; }
        }

        /// <summary>
        /// How far the displacement moved the body during the last Tick.
        /// </summary>
        public Vector3 PreviousDisplacement
        {
            get { return m_vPreviousDisplacement; }
        }

        /// <summary>
        /// Sum of the pushes the playfield (tiles and tile-like bodies) gave the body this frame;
        /// a negative Y means it was pushed up, onto the ground.
        /// </summary>
        public Vector2 PlayfieldCollision { get; set; }

        public bool HasCollidedWithPlayfieldOnX { get; private set; }

        public bool HasCollidedWithPlayfieldOnY { get; private set; }

        public bool CollidingWithPlayfield
        {
            get { return HasCollidedWithPlayfieldOnX || HasCollidedWithPlayfieldOnY; }
        }

        /// <summary>
        /// When set, bodies standing on this one are listed in LinkedBodies and carried along.
        /// </summary>
        public bool LinkWithCollidedObjects { get; set; }

        public List<RigidBody> LinkedBodies
        {
            get { return m_linkedBodies; }
        }

        /// <summary>
        /// True while another body carries this one.
        /// </summary>
        public bool Linked { get; set; }

        #endregion

        public Rectangle GetCollisionAtWorldPos()
        {
            return m_collisionRect.OffsetExt(m_vPosition);
        }

        public void Reset()
        {
            m_vPreviousPosition = m_vPosition;
            m_vPreviousDisplacement = Vector3.Zero;
            m_displacement.Speed = Vector3.Zero;
            FallThru = false;
            ResetPlayfieldCollision();
            UnlinkAll();
            Linked = false;
        }

        public void ResetPlayfieldCollision()
        {
            PlayfieldCollision = Vector2.Zero;
            HasCollidedWithPlayfieldOnX = false;
            HasCollidedWithPlayfieldOnY = false;
        }

        public void Destroy()
        {
            UnlinkAll();

            if (m_collisionManager != null)
            {
                m_collisionManager.RemoveBody(this);
                m_collisionManager = null;
            }
        }

        private void UnlinkAll()
        {
            foreach (RigidBody body in m_linkedBodies)
            {
                body.Linked = false;
            }
            m_linkedBodies.Clear();
        }

        public void Tick(float i_fDeltaTime)
        {
            m_vPreviousPosition = m_vPosition;
            ResetPlayfieldCollision();

            if (!Enabled)
            {
                m_vPreviousDisplacement = Vector3.Zero;
                return;
            }

            if (m_displacement.Enabled)
            {
                m_displacement.Position = m_vPosition;
                m_displacement.Tick(i_fDeltaTime);
                m_vPosition = m_displacement.Position;
            }

            m_vPreviousDisplacement = m_vPosition - m_vPreviousPosition;

            if (LinkWithCollidedObjects)
            {
                UpdateLinkedBodies();
            }
        }

        /// <summary>
        /// Lists the bodies standing on top of this one where it stood before its move, and moves
        /// them (their previous position too, so they still stood on it) by this body's last move.
        /// </summary>
        private void UpdateLinkedBodies()
        {
            UnlinkAll();

            if (m_collisionManager == null)
            {
                return;
            }

            Rectangle top = m_collisionRect.OffsetExt(m_vPreviousPosition);

            foreach (RigidBody body in m_collisionManager.Bodies)
            {
                if (body == this || !body.Enabled || body.Linked || body.CollideWithTiles == PlayfieldMask.NONE)
                {
                    continue;
                }

                Rectangle rect = body.GetCollisionAtWorldPos();
                bool onTop = Math.Abs(rect.Bottom - top.Top) <= 1 && rect.Right > top.Left && rect.Left < top.Right;

                if (onTop && body.CollideWithTiles.HasSome(PlayfieldType))
                {
                    m_linkedBodies.Add(body);
                    body.Linked = true;
                    body.Position += m_vPreviousDisplacement;
                    body.m_vPreviousPosition += m_vPreviousDisplacement;
                }
            }
        }

        /// <summary>
        /// Pushes the body out of the tiles of its CollideWithTiles mask, X first (at the previous
        /// height) then Y, so it slides along walls and floors. Speed on a blocked axis is zeroed
        /// in the blocked direction; speed-modifier tiles change the speed instead when not solid.
        /// </summary>
        public void DoPlayfieldCollision(TileLayer i_collisionLayer)
        {
            if (i_collisionLayer == null || i_collisionLayer.Width == 0 || CollideWithTiles == PlayfieldMask.NONE)
            {
                return;
            }

            Vector3 move = m_vPosition - m_vPreviousPosition;

            // X pass at the previous Y.
            Vector2 xPos = new Vector2(m_vPosition.X, m_vPreviousPosition.Y);
            float xDepth = GetPlayfieldDepth(i_collisionLayer, xPos, true, move);
            if (xDepth != 0)
            {
                m_vPosition.X += xDepth;
                PlayfieldCollision += new Vector2(xDepth, 0);
                HasCollidedWithPlayfieldOnX = true;

                Vector3 speed = m_displacement.Speed;
                if (Math.Sign(speed.X) == -Math.Sign(xDepth))
                {
                    speed.X = 0;
                    m_displacement.Speed = speed;
                }
            }

            // Y pass at the corrected X.
            Vector2 yPos = new Vector2(m_vPosition.X, m_vPosition.Y);
            float yDepth = GetPlayfieldDepth(i_collisionLayer, yPos, false, move);
            if (yDepth != 0)
            {
                m_vPosition.Y += yDepth;
                PlayfieldCollision += new Vector2(0, yDepth);
                HasCollidedWithPlayfieldOnY = true;

                Vector3 speed = m_displacement.Speed;
                if (Math.Sign(speed.Y) == -Math.Sign(yDepth))
                {
                    speed.Y = 0;
                    m_displacement.Speed = speed;
                }
            }

            ApplySpeedModifiers(i_collisionLayer);

            if (CollidingWithPlayfield && m_owner != null)
            {
                m_owner.PostCollision(this);
            }
        }

        /// <summary>
        /// Deepest push, on one axis, out of the solid tiles the box overlaps at i_vPos, to the
        /// fraction of a pixel, so a body resting on the ground is pushed back, its fall stopped,
        /// every frame. A fall-through tile only counts when the body falls onto it from above
        /// (its previous box in whole pixels, so a body resting on it a fraction deep stays on it).
        /// </summary>
        private float GetPlayfieldDepth(TileLayer i_layer, Vector2 i_vPos, bool i_bXAxis, Vector3 i_vMove)
        {
            float previousBottom = m_collisionRect.OffsetExt(m_vPreviousPosition).Bottom;

            int minX = Math.Max(0, (int)Math.Floor((i_vPos.X + m_collisionRect.Left) / i_layer.TileScale));
            int minY = Math.Max(0, (int)Math.Floor((i_vPos.Y + m_collisionRect.Top) / i_layer.TileScale));
            int maxX = Math.Min(i_layer.Width - 1, (int)Math.Ceiling((i_vPos.X + m_collisionRect.Right) / i_layer.TileScale) - 1);
            int maxY = Math.Min(i_layer.Height - 1, (int)Math.Ceiling((i_vPos.Y + m_collisionRect.Bottom) / i_layer.TileScale) - 1);

            float depth = 0;

            for (int i = minX; i <= maxX; ++i)
            {
                for (int j = minY; j <= maxY; ++j)
                {
                    Tile tile = i_layer.TileMap[i][j];
                    if (!tile.CollidableWithTile(CollideWithTiles))
                    {
                        continue;
                    }

                    PlayfieldMask tileMask = tile.Mask;
                    if (tileMask.HasSome(PlayfieldMask.MODIFY_SPEED) && !tile.Modifier.Solid)
                    {
                        continue;
                    }

                    Rectangle bounds = i_layer.GetTileBounds(i, j);

                    if (tileMask.HasSome(PlayfieldMask.FALLTHRU))
                    {
                        if (i_bXAxis || FallThru || i_vMove.Y < 0 || previousBottom > bounds.Top)
                        {
                            continue;
                        }
                    }

                    float tileDepth = i_bXAxis ? tile.GetHorizontalIntersectionDepth(i_vPos, m_collisionRect, bounds)
                                               : tile.GetVerticalIntersectionDepth(i_vPos, m_collisionRect, bounds);

                    if (Math.Abs(tileDepth) > Math.Abs(depth))
                    {
                        depth = tileDepth;
                    }
                }
            }

            return depth;
        }

        /// <summary>
        /// Applies the speed modifier of a non-solid speed tile the body overlaps (the first one
        /// found).
        /// </summary>
        private void ApplySpeedModifiers(TileLayer i_layer)
        {
            Rectangle rect = GetCollisionAtWorldPos();

            int minX = Math.Max(0, (int)Math.Floor((float)rect.Left / i_layer.TileScale));
            int minY = Math.Max(0, (int)Math.Floor((float)rect.Top / i_layer.TileScale));
            int maxX = Math.Min(i_layer.Width - 1, (int)Math.Ceiling((float)rect.Right / i_layer.TileScale) - 1);
            int maxY = Math.Min(i_layer.Height - 1, (int)Math.Ceiling((float)rect.Bottom / i_layer.TileScale) - 1);

            for (int i = minX; i <= maxX; ++i)
            {
                for (int j = minY; j <= maxY; ++j)
                {
                    Tile tile = i_layer.TileMap[i][j];
                    if (!tile.CollidableWithTile(CollideWithTiles) || !tile.Mask.HasSome(PlayfieldMask.MODIFY_SPEED) || tile.Modifier.Solid)
                    {
                        continue;
                    }

                    SpeedModifer modifier = tile.Modifier;
                    Vector3 speed = m_displacement.Speed;

                    speed.X = (speed.X < 0) ? speed.X * modifier.MultLeft + modifier.AddLeft : speed.X * modifier.MultRight + modifier.AddRight;
                    speed.Y = (speed.Y < 0) ? speed.Y * modifier.MultUp + modifier.AddUp : speed.Y * modifier.MultDown + modifier.AddDown;

                    m_displacement.Speed = speed;
                    return;
                }
            }
        }

        /// <summary>
        /// Where the body can stand near its position: it is moved back (against the facing) and
        /// up out of the solid tiles it overlaps, a few tries at most.
        /// </summary>
        public Vector2 GetSpawnSpot(bool i_bFacingRight)
        {
            Vector2 spot = new Vector2(m_vPosition.X, m_vPosition.Y);

            if (Scene2d.Active == null)
            {
                return spot;
            }

            PlayfieldMask mask = (CollideWithTiles != PlayfieldMask.NONE) ? CollideWithTiles : PlayfieldMask.PHYSICALS;

            for (int i = 0; i < 8; ++i)
            {
                Vector2 colDir;
                if (!Scene2d.Active.CollisionManager.IsRectCollidingWithPlayfield(m_collisionRect.OffsetExt(spot), mask, true, out colDir))
                {
                    break;
                }

                if (colDir.X != 0)
                {
                    spot.X += i_bFacingRight ? -Math.Abs(colDir.X) : Math.Abs(colDir.X);
                }
                else
                {
                    spot.Y += colDir.Y;
                }
            }

            return spot;
        }

        /// <summary>
        /// Entry point of the ray into the box, for a body whose CollisionType is in the ray's
        /// mask.
        /// </summary>
        public bool RayCast(RayCastInfo i_ray, out Vector2 i_vIntersection)
        {
            i_vIntersection = i_ray.End;

            if (!Enabled || (CollisionType & i_ray.CollisionMask) == 0)
            {
                return false;
            }

            Rectangle rect = GetCollisionAtWorldPos();
            Vector2 dir = i_ray.End - i_ray.Start;

            float tMin = 0f;
            float tMax = 1f;

            if (!ClipAxis(i_ray.Start.X, dir.X, rect.Left, rect.Right, ref tMin, ref tMax) ||
                !ClipAxis(i_ray.Start.Y, dir.Y, rect.Top, rect.Bottom, ref tMin, ref tMax))
            {
                return false;
            }

            i_vIntersection = i_ray.Start + dir * tMin;
            return true;
        }

        private static bool ClipAxis(float i_fStart, float i_fDir, float i_fMin, float i_fMax, ref float io_tMin, ref float io_tMax)
        {
            if (i_fDir == 0)
            {
                return i_fStart >= i_fMin && i_fStart <= i_fMax;
            }

            float t1 = (i_fMin - i_fStart) / i_fDir;
            float t2 = (i_fMax - i_fStart) / i_fDir;
            if (t1 > t2)
            {
                float t = t1; t1 = t2; t2 = t;
            }

            io_tMin = Math.Max(io_tMin, t1);
            io_tMax = Math.Min(io_tMax, t2);
            return io_tMin <= io_tMax;
        }

        public void RenderDebug()
        {
            Renderer.Singleton.DrawRectangle(GetCollisionAtWorldPos(), Enabled ? Color.Yellow : Color.Gray);
        }
    }
}
