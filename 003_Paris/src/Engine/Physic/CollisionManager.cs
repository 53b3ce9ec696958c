using Microsoft.Xna.Framework;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Scene;
using Paris.System.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NLog;

namespace Paris.Engine.Physic
{
    public class CollisionManager
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        List<RigidBody> m_rigidBodies = new List<RigidBody>();

        public List<RigidBody> Bodies { get { return m_rigidBodies; } }

        public void Init()
        {

        }

        public void Reset()
        {
            // In play mode, overlaps are resolved once on reset, before the timing statistics are
            // cleared.
            if (!ContextManager.Singleton.EditorMode)
            {
                TestCollisions();
            }

            CollisionPeakTime = 0;
            mTotalCollisionTime = 0;
            mTotalCollisionCount = 0;
        }

        public void Uninit()
        {

        }

        public void Tick(float i_fDeltaTime)
        {
            TileLayer l_collisionLayer = Scene2d.Active.Playfield.CollisionLayer;

            // Carried bodies are linked anew by their carriers' ticks below, so a body stays
            // flagged by no carrier whose list was emptied elsewhere (an elevator on arrival).
            for (int i = 0; i < m_rigidBodies.Count; i++)
            {
                m_rigidBodies[i].Linked = false;
            }

            // Every body is moved before collisions are tested, so the tests see this frame's
            // final positions.
            for (int i = 0; i < m_rigidBodies.Count; i++)
            {
                m_rigidBodies[i].Tick(i_fDeltaTime);
            }

            TestCollisions();
        }

        void TestCollisions()
        {
            TileLayer l_collisionLayer = Scene2d.Active.Playfield.CollisionLayer;

            // Tile collision runs for all bodies before any body-versus-body resolution. Body
            // pushes therefore see positions that tiles have already corrected. A body collides
            // with tiles while it collides with anything and names tiles in CollideWithTiles.
            for (int i = 0; i < m_rigidBodies.Count; i++)
            {
                RigidBody l_bodyA = m_rigidBodies[i];

                if (l_bodyA.Enabled && l_bodyA.CollideWith != CollisionMask.NONE && l_bodyA.CollideWithTiles != PlayfieldMask.NONE)
                {
                    l_bodyA.DoPlayfieldCollision(l_collisionLayer);
                }
            }

            for (int i = 0; i < m_rigidBodies.Count; i++)
            {
                RigidBody l_bodyA = m_rigidBodies[i];
                CollisionMask l_cmA = l_bodyA.CollisionType;

                if (!l_bodyA.Enabled || l_cmA == CollisionMask.NONE) continue;

                // Both orderings of every pair are visited, so a pair can be resolved twice per
                // call, once with each body as A.
                for (int j = 0; j < m_rigidBodies.Count; j++)
                {
                    RigidBody l_bodyB = m_rigidBodies[j];
                    CollisionMask l_cmB = l_bodyB.CollideWith;

                    // A's CollisionType must share a bit with B's CollideWith, or A must be a
                    // playfield body whose PlayfieldType is among the tiles B collides with (a
                    // platform is solid for whatever its tiles would stop). This test is not
                    // symmetric, so A may collide with B while B ignores A.
                    bool l_bTileLike = l_cmA.Has(CollisionMask.PLAYFIELD) && l_bodyB.CollideWithTiles.HasSome(l_bodyA.PlayfieldType);
                    if (!l_bodyB.Enabled || l_cmB == CollisionMask.NONE || l_bodyB == l_bodyA || ((l_cmA & l_cmB) == 0 && !l_bTileLike)) continue;

                    Rectangle l_boundsA = l_bodyA.CollisionRect;
                    Rectangle l_boundsB = l_bodyB.CollisionRect;


                    float l_fHIntersectDepth = GetHorizontalIntersectionDepth(l_bodyA.Position, l_boundsA, l_bodyB.Position, l_boundsB);
                    float l_fVIntersectDepth = GetVerticalIntersectionDepth(l_bodyA.Position, l_boundsA, l_bodyB.Position, l_boundsB);
                    bool l_bCollide = l_fHIntersectDepth != 0 && l_fVIntersectDepth != 0;

                    if (l_bCollide)
                    {
                        // B collides with A's type, so B's owner is told of A (a trigger learns
                        // of the player, the player of a ladder). The owner may veto resolution
                        // by returning false. A body with no owner always resolves.
                        if (l_bodyB.Owner == null || l_bodyB.Owner.OnCollision(l_bodyA))
                        {
                            SolveCollision(l_bodyA, l_bodyB);
                        }
                    }
                }
            }
        }

        #region AtkBoxCollision

        HashSet<GameObject2d> mCacheAtk = new HashSet<GameObject2d>();
        HashSet<GameObject2d> mCacheDef = new HashSet<GameObject2d>();
        HashSet<GameObject2d> mCacheEnemies = new HashSet<GameObject2d>();
        HashSet<GameObject2d> mCacheFriendlies = new HashSet<GameObject2d>();

        HashSet<GameObject2d> mInvalidatedObjects = new HashSet<GameObject2d>();

        double mTotalCollisionTime = 0;
        int mTotalCollisionCount = 0;

        public void InvalidateCollisionCache(GameObject2d obj)
        {
            mInvalidatedObjects.Add(obj);
        }

        public void UpdateCollisionCache()
        {
            // Cache membership is rebuilt only for objects flagged since the last update. An
            // object that changes state without being invalidated keeps its stale membership.
            foreach (GameObject2d objects in mInvalidatedObjects)
            {
                bool disableBody = false;
                //Check if the exact same rule applies to where we add the object in the Scene2d to update the collision cache!
                if (objects is Actor2d)
                {
                    RigidBody body = ((Actor2d)objects).BodyComponent;
                    disableBody = body != null && !body.Enabled;
                }

                // An object with dynamic boxes is kept even when its current box is empty. The
                // attack loop skips empty boxes each frame instead.
                if (!objects.Active || disableBody || objects.GetVulnerabilityType() == CollisionMask.NONE || (!objects.HasDynamicBoxes && objects.GetVulnerabilityBox().IsEmpty))
                {
                    mCacheDef.Remove(objects);
                    mCacheEnemies.Remove(objects);
                    mCacheFriendlies.Remove(objects);
                }
                else
                {
                    mCacheDef.Add(objects);
                    // The HOSTAGE bit places an object in both side-specific caches.
                    if (objects.GetVulnerabilityType().HasSome(CollisionMask.ENEMY | CollisionMask.HOSTAGE))
                        mCacheEnemies.Add(objects);
                    if (objects.GetVulnerabilityType().HasSome(CollisionMask.PLAYER | CollisionMask.HOSTAGE))
                        mCacheFriendlies.Add(objects);
                }

                if (!objects.Active || disableBody || objects.GetAttackBoxType() == CollisionMask.NONE || (!objects.HasDynamicBoxes && objects.GetAttackBox().IsEmpty))
                {
                    mCacheAtk.Remove(objects);
                }
                else
                {
                    mCacheAtk.Add(objects);
                }
            }

            mInvalidatedObjects.Clear();
        }

        public void DoAttackBoxCollision(List<GameObjectLayer.GameObjectData> i_goData)
        {
            CollisionTestsCount = 0;
            CollisionCount = 0;
            CollisionUselessTest = 0;
            CollisionLastTime = 0;

            mTotalCollisionCount++;

            Stopwatch stopwatch = Stopwatch.StartNew();

            foreach (GameObject2d attacker in mCacheAtk)
            {
                #region Make atk and def lists of the objects we need to check for collision.

                Rectangle atkbox = attacker.GetAttackBox();
                if (atkbox.IsEmpty)
                {
                    continue;
                }

                IEnumerable<GameObject2d> defs;
                
                // These are exact-equality checks, so only the precise combined masks use the
                // narrowed caches. Any other attack type scans every vulnerable object.
                if (attacker.GetAttackBoxType() == (CollisionMask.ENEMY | CollisionMask.HOSTAGE))
                    defs = mCacheEnemies;
                else if (attacker.GetAttackBoxType() == (CollisionMask.PLAYER | CollisionMask.HOSTAGE))
                    defs = mCacheFriendlies;
                else
                    defs = mCacheDef;

                // Positions are bucketed into cells of 256 units. Only victims whose cells are
                // within one of the attacker's cell on both axes are tested. For example, X of 300
                // and X of 700 fall in cells 1 and 2, so that pair is tested.
                Point atkPos = new Point((int)attacker.Position2D.X >> 8, (int)attacker.Position2D.Y >> 8);

                foreach (GameObject2d victim in defs)
                {
                    Point victimPos = new Point((int)victim.Position2D.X >> 8, (int)victim.Position2D.Y >> 8);

                    if (Math.Abs(atkPos.X - victimPos.X) < 2 && Math.Abs(atkPos.Y - victimPos.Y) < 2)
                    {
                        TestAttackBoxCollision(attacker, atkbox, victim);
                        CollisionTestsCount++;
                    }
                }
                #endregion
            }

            // Invalidations made during damage callbacks are applied after the loop. Applying them
            // inside would modify the sets while they are being enumerated.
            UpdateCollisionCache();

            stopwatch.Stop();
            // ElapsedMilliseconds is whole milliseconds, so short passes record 0.
            CollisionLastTime = stopwatch.ElapsedMilliseconds;
            mTotalCollisionTime += CollisionLastTime;
            if (CollisionLastTime > CollisionPeakTime)
            {
                CollisionPeakTime = CollisionLastTime;
            }
        }

        private void TestAttackBoxCollision(GameObject2d attacker, Rectangle atkbox, GameObject2d victim)
        {
            if (attacker == victim)
            {
                CollisionUselessTest++;
                return;
            }

            if (!attacker.Active || attacker.GetAttackBoxType() == CollisionMask.NONE)
            {
                CollisionUselessTest++;
                return;
            }


            if (!victim.Active || victim.GetVulnerabilityType() == CollisionMask.NONE)
            {
                CollisionUselessTest++;
                return;
            }

            // A mask mismatch is expected filtering, so it is not counted as a useless test.
            if ((victim.GetVulnerabilityType() & attacker.GetAttackBoxType()) == 0)
            {
                return;
            }

            Rectangle defbox = victim.GetVulnerabilityBox();
            if (defbox.IsEmpty)
            {
                CollisionUselessTest++;
                return;
            }

            if (atkbox.Intersects(defbox))
            {
                global::Paris.Damage.DamageInfo dmginfo = attacker.GetAttackBoxDamageInfo();
                if (dmginfo != null)
                {
                    CollisionCount++;

                    bool dmgdone = victim.DoDamage(attacker, attacker.GetAttackBoxDamageInfo());
                    if (dmgdone)
                    {
                        attacker.AttackBoxCollided(victim);
                    }
                }
            }
        }

        private int CollisionTestsCount { get; set; }
        private int CollisionCount { get; set; }
        private int CollisionUselessTest { get; set; }
        private double CollisionLastTime { get; set; }
        private double CollisionPeakTime { get; set; }
        /// <summary>
        /// This divides by zero after a reset until the first attack pass, which gives NaN or
        /// infinity.
        /// </summary>
        private double CollisionAverageTime { get { return mTotalCollisionTime / mTotalCollisionCount; } }

        #endregion

        /// <summary>
        /// Determines the collision between a ray and all collidable objects in the scene, and returns the closest intersection point.
        /// 
        /// Returns true if the ray intersects with any playfield and/or a collidable rigidbody.
        /// That means if the ray intersects with only playfield, it will still return 'true'.
        /// </summary>
        /// <param name="i_ray"> The ray that will be cast to determine the collision. </param>
        /// <param name="i_vIntersection"> The point of intersection, or the end of the ray in no intersection. </param>
        /// <returns></returns>
        public bool RayCast(RayCastInfo i_ray, out Vector2 i_vIntersection)
        {
            // If nothing is hit, the output stays at zero, not at the end of the ray.
            i_vIntersection = Vector2.Zero;

            bool l_bHasPlayfieldRayCastHit = false;
            bool l_bHasRigidBodyRayCastHit = false;

            Vector2 l_vEndPointPlayfield = Vector2.Zero;
            Vector2 l_vEndPointRigidBody = Vector2.Zero;

            /// Do raycast on the playfield 
            if ((i_ray.CollisionMask & CollisionMask.PLAYFIELD) != 0)
            {
                l_bHasPlayfieldRayCastHit = Scene2d.Active.Playfield.CollisionLayer.RayCast(i_ray, out l_vEndPointPlayfield);
            }

            /// Do raycast on any rigidbody in the collided masks
            if ((i_ray.CollisionMask & CollisionMask.ALL) != 0)
            {
                // The closest hit is tracked by its distance from the ray start. The first hit is
                // always taken, because l_bHasRigidBodyRayCastHit is still false at that point.
                float l_vClosestDistance = 0;
                for (int i = 0; i < m_rigidBodies.Count; i++)
                {
                    Vector2 l_vRigidBodyEndPoint = Vector2.Zero;

                    if (m_rigidBodies[i].RayCast(i_ray, out l_vRigidBodyEndPoint))
                    {
                        float l_vDistance = (l_vRigidBodyEndPoint - i_ray.Start).Length();

                        if (!l_bHasRigidBodyRayCastHit || l_vClosestDistance > l_vDistance)
                        {
                            l_vClosestDistance = l_vDistance;
                            l_vEndPointRigidBody = l_vRigidBodyEndPoint;
                            l_bHasRigidBodyRayCastHit = true;
                        }
                    }
                }
            }

            /// ----------- RAY CAST Results Processing -------------
            /// Return the closest of the 2 intersection point if the ray did hit an object.
            if (l_bHasPlayfieldRayCastHit && l_bHasRigidBodyRayCastHit != false)
            {
                // On an equal distance, the rigid body hit point wins.
                i_vIntersection = (l_vEndPointPlayfield - i_ray.Start).Length() < (l_vEndPointRigidBody - i_ray.Start).Length() ? l_vEndPointPlayfield : l_vEndPointRigidBody;
            }
            /// The ray didn't hit a rigidbody so return the hit point of the playfield
            else if (l_bHasPlayfieldRayCastHit)
            {
                i_vIntersection = l_vEndPointPlayfield;
            }
            /// The ray didn't hit the playfield so return the hit point of the rigidbody
            else if (l_bHasRigidBodyRayCastHit)
            {
                i_vIntersection = l_vEndPointRigidBody;
            }

            return l_bHasPlayfieldRayCastHit || l_bHasRigidBodyRayCastHit;
        }

        /// <summary>
        /// Determines if a rectangle is colliding with the active playfield.
        /// 
        /// It's possible that the rectangle collides both on the X and on the Y axis (on corners),
        /// in Y we still return.
        /// </summary>
        /// <param name="i_rect"> Rectangle data that we want to test the collision on. (checks only if the rectangle pass the tile top) </param>
        /// <param name="i_collisionMask"> The mask type that the rectangle collides with. </param>
        /// <param name="i_vColDir"> This returns us a value indicating on which orientation was the collision. </param>
        /// <returns></returns>
        public bool IsRectCollidingWithPlayfield(Rectangle i_rect, PlayfieldMask i_collisionMask, bool i_bIgnoreFallThru,
            out Vector2 i_vColDir)
        {
            TileLayer l_collisionLayer = Scene2d.Active.Playfield.CollisionLayer;

            // Max is used so the bottom edge is found even for a rectangle with negative height.
            float l_fMaxY = Math.Max(i_rect.Top, i_rect.Bottom);

            i_vColDir = Vector2.Zero;

            /// Clamp the minimum and maximum tile index (otherwise we might get out of range on the map indices)
            /// set the scan range to only the ones we need.
            int minTileIndexX = Math.Max(0, (int)((float)i_rect.X / (float)l_collisionLayer.TileScale));
            int minTileIndexY = Math.Max(0, (int)((l_fMaxY - Math.Abs(i_rect.Height)) / l_collisionLayer.TileScale));

            // Clamping is against the map bounds. TileMap is indexed [x][y], so its count bounds X
            // and each column's count bounds Y.
            int maxTileIndexX = Math.Min(l_collisionLayer.TileMap.Length - 1, (int)Math.Ceiling((float)i_rect.Right / (float)l_collisionLayer.TileScale) - 1);
            int maxTileIndexY = Math.Min((l_collisionLayer.TileMap.Length > 0 ? l_collisionLayer.TileMap[0].Length - 1 : 0),
                (int)Math.Ceiling((float)l_fMaxY / (float)l_collisionLayer.TileScale) - 1);

            // The tiles are scanned row by row, and the first overlapping tile ends the scan. Only
            // one axis is ever reported, X first, so a corner hit gives X.
            for (int j = minTileIndexY; j <= maxTileIndexY; j++)
            {
                for (int i = minTileIndexX; i <= maxTileIndexX; i++)
                {
                    ///--------------------------
                    ///COMPUTE COLLISION
                    Tile l_tile = l_collisionLayer.TileMap[i][j];

                    if (!l_tile.CollidableWithTile(i_collisionMask)) continue;

                    PlayfieldMask l_tileMask = l_tile.Mask;
                    if (i_bIgnoreFallThru && l_tileMask.Has(PlayfieldMask.FALLTHRU))
                            continue;
                    // Speed-modifier tiles block only when their modifier is marked solid.
                    if (l_tileMask.Has(PlayfieldMask.MODIFY_SPEED) && !l_tile.Modifier.Solid)
                        continue;

                    Rectangle l_tileBounds = l_collisionLayer.GetTileBounds(i, j);

                    float l_fHIntersectDepth = l_tile.GetHorizontalIntersectionDepth(Vector2.Zero, i_rect, l_tileBounds);
                    if (l_fHIntersectDepth != 0)
                    {
                        i_vColDir.X = l_fHIntersectDepth;
                        return true;
                    }

                    float l_fVIntersectDepth = l_tile.GetVerticalIntersectionDepth(Vector2.Zero, i_rect, l_tileBounds);
                    if (l_fVIntersectDepth != 0)
                    {
                        i_vColDir.Y = l_fVIntersectDepth;
                        return true;
                    }
                    ///--------------------------
                }
            }
            return false;
        }

        /// <summary>
        /// Determines the collision between two rigidbody.
        /// 
        /// Handling the collision detection on the x axis first, then handles the y axis later, 
        /// allow an actor to slide only in a single direction.
        /// => Cannot slide with both direction. 
        /// </summary>
        /// <param name="bodyA"> The rigidbody #1 to solve collision for the X and Y axis. </param>
        /// <param name="bodyB"> The rigidbody #2 to solve collision for the X and Y axis. </param>
        public void SolveCollision(RigidBody bodyA, RigidBody bodyB)
        {
            // A body is pushed only by an opponent that is playfield-typed and whose tile mask
            // includes that body's type. If neither direction applies, the pair is left
            // overlapping.
            bool l_bAtileCollision = bodyA.CollisionType.Has(CollisionMask.PLAYFIELD) && bodyB.CollideWithTiles.HasSome(bodyA.PlayfieldType);
            bool l_bBtileCollision = bodyB.CollisionType.Has(CollisionMask.PLAYFIELD) && bodyA.CollideWithTiles.HasSome(bodyB.PlayfieldType);
            if(!l_bBtileCollision && !l_bAtileCollision) return;

            // One pass per axis. A larger count would alternate axes again and could resolve the
            // same axis twice.
            const int iterationCount = 2;
            int iterCount = iterationCount;
            bool isXAxis = false;
            bool hasCollided = false;

            var boundA = bodyA.CollisionRect;
            var boundB = bodyB.CollisionRect;
            Vector3 aVel = (bodyA.Position - bodyA.PreviousPosition);
            Vector3 bVel = (bodyB.Position - bodyB.PreviousPosition);
            float totalXSpeed = Math.Abs(aVel.X) + Math.Abs(bVel.X);
            float totalYSpeed = Math.Abs(aVel.Y) + Math.Abs(bVel.Y);
            // These depths are measured with each body moved back by its own last-frame X motion
            // (or Y motion for the next line). The axis that already overlapped before this
            // frame's motion on it is the one that is not used to separate the bodies.
            float xDepth = GetHorizontalIntersectionDepth((bodyA.Position - new Vector3(aVel.X, 0, 0)), boundA, (bodyB.Position - new Vector3(bVel.X, 0, 0)), boundB);
            float yDepth = GetVerticalIntersectionDepth((bodyA.Position - new Vector3(0, aVel.Y, 0)), boundA, (bodyB.Position - new Vector3(0, bVel.Y, 0)), boundB);

            // When true, the first loop pass resolves along Y. The flag is flipped at the end of
            // each pass, so the second pass resolves along X, giving one resolution per axis in a
            // fixed order.
            isXAxis = Math.Abs(xDepth) > Math.Abs(yDepth);

            // If neither body moved, there is no way to split the push between them, so nothing is
            // resolved and no collision callbacks fire.
            if (totalXSpeed != 0 || totalYSpeed != 0)
            {
                // These are sampled before the loop, because the loop moves the bodies. Each one
                // records whether a body's previous Y lay at or above the other body's top edge,
                // which is what lets a body land on a fall-through platform.
                bool bPrevAaboveB = (float)Math.Floor(bodyA.PreviousPosition.Y) <= ParisMath.OffsetExt(boundB, bodyB.Position).Top;
                bool bPrevBaboveA = (float)Math.Floor(bodyB.PreviousPosition.Y) <= ParisMath.OffsetExt(boundA, bodyA.Position).Top;

                while (iterCount > 0)
                {
                    bool dontResolve = false;
                    // Depths are recomputed on every pass, because the first pass may already have
                    // separated the bodies along one axis.
                    xDepth = GetHorizontalIntersectionDepth(bodyA.Position, boundA, bodyB.Position, boundB);
                    yDepth = GetVerticalIntersectionDepth(bodyA.Position, boundA, bodyB.Position, boundB);
                    //Check if there is a collision between the 2 bodies
                    if (xDepth != 0 && yDepth != 0)
                    {
                        //if body B is a one way, we want to take a decision on our fate to get our body out.
                        if (bodyB.PlayfieldType.Has(PlayfieldMask.FALLTHRU))
                        {
                            //if our speed is going down, idc we always resolve the y axis
                            if (bodyA.Displacement.Speed.Y < 0 || bodyA.FallThru
                                //if it's not going down and we want to resolve on the x axis, idc we always resolve it on the x!
                                || !isXAxis
                                //if it's not going down and we want to resolve on the y axis, we want to make sure they don't touch tho
                                || !bPrevAaboveB)
                            {
                                dontResolve = true;
                            }
                        }

                        // This clears A's side-of-push flag, which stops B from being moved when B
                        // is already blocked by tiles on the axis being resolved.
                        if (!isXAxis && bodyB.HasCollidedWithPlayfieldOnX
                            || isXAxis && bodyB.HasCollidedWithPlayfieldOnY)
                            l_bAtileCollision = false;

                        if (bodyA.PlayfieldType.Has(PlayfieldMask.FALLTHRU))
                        {
                            if (bodyB.Displacement.Speed.Y < 0 || bodyB.FallThru
                                || !isXAxis
                                || !bPrevBaboveA)
                            {
                                dontResolve = true;
                            }
                        }

                        // This clears B's side-of-push flag, which stops A from being moved when A
                        // is already blocked by tiles on the axis being resolved.
                        if (!isXAxis && bodyA.HasCollidedWithPlayfieldOnX ||
                            isXAxis && bodyA.HasCollidedWithPlayfieldOnY)
                            l_bBtileCollision = false;

                        if (!dontResolve)
                        {
                            if (!isXAxis && totalXSpeed > 0)
                            {
                                //--------------------------- COLLISION
                                //Proportional distance between both actorVolumes to resolve first.
                                float tA = Math.Abs(aVel.X) / totalXSpeed;
                                if (tA > 0)
                                {
                                    if (l_bBtileCollision)
                                    {
                                        bodyA.Position = bodyA.Position + xDepth * tA * new Vector3(1, 0, 0);
                                        bodyA.PlayfieldCollision += (new Vector2((float)(tA * xDepth), 0));
                                        hasCollided = true;
                                    }
                                    else
                                        tA = 0f;
                                }
                                //---------------------------
                                //Proportional distance between both actorVolumes to resolve second.
                                float tB = 1 - tA;

                                if (tB > 0)
                                {
                                    if (l_bAtileCollision)
                                    {
                                        bodyB.Position = bodyB.Position + tB * (-xDepth) * new Vector3(1, 0, 0);
                                        bodyB.PlayfieldCollision += (new Vector2((float)(tB * -xDepth), 0));
                                        hasCollided = true;
                                    }
                                    else
                                        tB = 0f;
                                }
                            }

                            if (isXAxis && totalYSpeed > 0)
                            {
                                //--------------------------- COLLISION
                                //Proportional distance between both actorVolumes to resolve first.
                                float tA = Math.Abs(aVel.Y) / totalYSpeed;
                                if (tA > 0)
                                {
                                    if (l_bBtileCollision)
                                    {
                                        bodyA.Position = bodyA.Position + yDepth * tA * new Vector3(0, 1, 0);
                                        bodyA.PlayfieldCollision += (new Vector2(0, (float)(tA * yDepth)));

                                        // Vertical speed is zeroed only on the body that was
                                        // pushed on Y, so it stops falling or rising into the
                                        // other body.
                                        bodyA.Displacement.Speed = new Vector3(bodyA.Displacement.Speed.X, 0f, bodyA.Displacement.Speed.Z);

                                        hasCollided = true;
                                    }
                                    else
                                        tA = 0f;
                                }
                                //---------------------------
                                //Proportional distance between both actorVolumes to resolve second.
                                float tB = 1 - tA;
                                if (tB > 0)
                                {
                                    if (l_bAtileCollision)
                                    {
                                        bodyB.Position = bodyB.Position + tB * (-yDepth) * new Vector3(0, 1, 0);
                                        bodyB.PlayfieldCollision += (new Vector2(0, (float)(tB * -yDepth)));

                                        bodyB.Displacement.Speed = new Vector3(bodyB.Displacement.Speed.X, 0f, bodyB.Displacement.Speed.Z);

                                        hasCollided = true;
                                    }
                                    else
                                        tB = 0f;
                                }
                            }
                        }

                    }

                    isXAxis = !isXAxis;
                    iterCount--;
                }

                // The callbacks and contact damage need A to have an owner. Damage is dealt only
                // by B's owner to A's owner, and only while B's attack box is not empty.
                if (hasCollided && bodyA.Owner != null)
                {
                    bodyA.Owner.HasCollidedWith(bodyB);
                    if (bodyB.Owner != null)
                    {
                        if (!bodyB.Owner.GetAttackBox().IsEmpty)
                        {
                            bool dmgdone = bodyA.Owner.DoDamage(bodyB.Owner, bodyB.Owner.GetAttackBoxDamageInfo());
                            if (dmgdone)
                            {
                                bodyB.Owner.AttackBoxCollided(bodyA.Owner);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the depth of intersection between 2 rectangle on the X axis.
        /// </summary>
        /// <param name="i_vPosA"></param>
        /// <param name="rectA"></param>
        /// <param name="i_vPosB"></param>
        /// <param name="rectB"></param>
        /// <returns></returns>
        private float GetHorizontalIntersectionDepth(Vector3 i_vPosA, Rectangle rectA, Vector3 i_vPosB, Rectangle rectB)
        {
            // Half-width is taken from Width / 2, so the result is the signed distance body A must
            // move along X to stop overlapping body B. For example, A is 10 wide with center 5 and
            // B is 10 wide with center 12: distanceX = -7, minDistanceX = 10, and the result is
            // -3, meaning A moves 3 to the left. A return of 0 means no overlap, and touching
            // edges also give 0.
            float halfWidthA = rectA.Width / 2f;
            float halfWidthB = rectB.Width / 2f;

            float centerA = i_vPosA.X + rectA.Left + halfWidthA;
            float centerB = i_vPosB.X + rectB.Left + halfWidthB;

            float distanceX = centerA - centerB;
            float minDistanceX = Math.Abs(halfWidthA) + Math.Abs(halfWidthB);
            if (Math.Abs(distanceX) >= minDistanceX)
                return 0;

            return distanceX > 0 ? (minDistanceX - distanceX) : (-minDistanceX - distanceX);
        }

        /// <summary>
        /// Get the depth of intersection between 2 rectangle on the Y axis.
        /// </summary>
        /// <param name="i_vPosA"></param>
        /// <param name="rectA"></param>
        /// <param name="i_vPosB"></param>
        /// <param name="rectB"></param>
        /// <returns></returns>
        private float GetVerticalIntersectionDepth(Vector3 i_vPosA, Rectangle rectA, Vector3 i_vPosB, Rectangle rectB)
        {
            // Same rule as the horizontal depth, applied on Y. A positive result pushes A down
            // (toward larger Y) and a negative one pushes it up. A return of 0 means the boxes are
            // apart or only touching.
            float halfHeightA = rectA.Height / 2f;
            float halfHeightB = rectB.Height / 2f;

            float centerA = i_vPosA.Y + rectA.Top + halfHeightA;
            float centerB = i_vPosB.Y + rectB.Top + halfHeightB;

            float distanceY = centerA - centerB;
            float minDistanceY = Math.Abs(halfHeightA) + Math.Abs(halfHeightB);
            if (Math.Abs(distanceY) >= minDistanceY)
                return 0;

            return distanceY > 0 ? (minDistanceY - distanceY) : (-minDistanceY - distanceY);
        }

        /// <summary>
        /// Add a new rigid body to the list to process collision AABB.
        /// </summary>
        /// <param name="i_rigidBody"> Listed rigidBody that require collision. </param>
        public void AddBody(RigidBody i_rigidBody)
        {
            m_rigidBodies.Add(i_rigidBody);
        }

        /// <summary>
        /// Remove a new rigid body to the list to process collision AABB.
        /// </summary>
        /// <param name="i_rigidBody"> Rigid Body that require collision. </param>
        public void RemoveBody(RigidBody i_rigidBody)
        {
            // Removing a body that is not in the list does nothing.
            if (m_rigidBodies.Contains(i_rigidBody))
            {
                m_rigidBodies.Remove(i_rigidBody);
            }
        }

        public void RenderDebug()
        {
            if (Scene2d.Active.CurrentCamera == null)
                return;

            Vector2 l_vCameraPos = Scene2d.Active.CurrentCamera.Position2D;

            foreach(RigidBody l_rigidBody in m_rigidBodies)
            {
                l_rigidBody.RenderDebug();
            }
        }
    }
}
