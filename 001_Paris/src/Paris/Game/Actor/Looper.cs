/*
 * Drives an enemy that clings to level collision and rolls around its edges. On Init it raycasts
 * in four directions to find the nearest wall and records which side it clings to. While idle it
 * waits for UpdateTarget to report a target, then rolls: it walks the collision tile layer to find
 * the next inner or outer corner and moves toward it at MaxSpeed. Every step shares the clinging
 * side m_vCurrentLatchDir: GetCurrentDirection turns it into the travel direction, corner finding
 * rewrites it, and the hit boxes follow the rotation it produces. If killed while rolling, it
 * drops under gravity before dying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using System.ComponentModel;
using Paris.Engine;
using System.IO;
using Paris;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Game.Data;
using S = Paris.System.FSM.FSM;
using Paris.Engine.Graphics.Playfield;
using Paris.Damage;

namespace Paris.Game.Actor
{
    public class Looper : Enemy
    {
        protected enum LooperStates
        {
            /// <summary>
            /// Roll and Fall follow the base states, and Custom equals Count so later custom states
            /// can start after Fall.
            /// </summary>
            Roll = 3, Fall, Count, Custom = Count

        }

        /// <summary>
        /// Animation indices of the looper's animation set.
        /// </summary>
        protected enum AnimState
        {
            WALK,
            DEATH
        }

        protected override bool GoDirectlyToDeath
		{
			get{ return false; }
		}

        public virtual bool MegaVariant
        {
            get { return false; }
        }

        /// <summary>
        /// Extra reach, beyond half the body's larger side, that the latching raycasts may search
        /// for a wall.
        /// </summary>
        private const int LATCH_DISTANCE = 32;

        /// <summary>
        /// Wall point found at Init; Reset rebuilds the clinging side from it.
        /// </summary>
        private Vector2 m_vInitialLatchOnPos = Vector2.Zero;
        /// <summary>
        /// Unit vector from the body toward the wall it clings to; GetCurrentDirection derives the
        /// travel direction from it.
        /// </summary>
        private Vector2 m_vCurrentLatchDir = Vector2.Zero;
        private bool m_bFoundLatchingPos = false;
        /// <summary>
        /// Point the Roll state is moving toward; it is replaced by GetNextTargetPosition each time
        /// it is reached.
        /// </summary>
        private Vector2 m_vTarget = Vector2.Zero;

        /// <summary>
        /// Five flash frames alternating white and black, handed to the big explosion when the mega
        /// variant dies.
        /// </summary>
        private List<Boss.DieSequenceFlashFrame> FLASH_SEQUENCE = new List<Boss.DieSequenceFlashFrame>
        {
			new Boss.DieSequenceFlashFrame(46, Color.White, false),
            new Boss.DieSequenceFlashFrame(48, Color.Black, false),
            new Boss.DieSequenceFlashFrame(49, Color.White, false),
            new Boss.DieSequenceFlashFrame(50, Color.Black, false),
            new Boss.DieSequenceFlashFrame(52, Color.White, false)
        };

        /// <summary>
        /// Probe order for FindCollisionToLatchOn; when two walls are equally close, the earlier
        /// entry wins because a later hit must be strictly closer.
        /// </summary>
        private static readonly Vector2[] LATCH_DIRECTIONS = new Vector2[] 
        {
            Vector2.UnitY,
            -Vector2.UnitY,
            Vector2.UnitX,
            -Vector2.UnitX
        };

        public Looper()
        {
            ReverseAnimation = false;
            MaxSpeed = 100f;
        }

        /// <summary>
        /// The maximum speed of the enemy.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Maximum speed of the enemy.")]
        public float MaxSpeed
        {
            get;
            set;
        }

        public Vector3 DetectionPosition
        {
            // Centre of the collision box after ParisMath.OffsetExt moves it by this actor, lifted
            // to a Vector3.
            get { return ParisMath.ToVector3(ParisMath.OffsetExt(CollisionBox, this).Center); }
        }

        public override Vector3 Position
        {
            get { return base.Position; }
            set { base.Position = value; }
        }

        /// <summary>
        /// Reverse the animation or not?
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Indicate to play the loop animation in reverse.")]
        public bool ReverseAnimation
        {
            get;
            set;
        }

        public override void Init()
        {
            base.Init();

            // set our bounds on where we can detect the player for latching onto walls
            m_viewDistance.Width = 720;
            // Centring the zone on the actor gives offsets of -360 and -204 for a 720 by 408 box.
            m_viewDistance.Height = 408;
            m_viewDistance.X = -(int)m_viewDistance.Width / 2;
            m_viewDistance.Y = -(int)m_viewDistance.Height / 2;
            UpdateViewZone(ViewDistance);

            // Runs after base.Init so BodyComponent exists; its collision rect sizes the search
            // reach.
            FindCollisionToLatchOn();

            if( MegaVariant )
                MegaBigExplosionFX.AllocateInstances(1);
        }

		public override void Reset()
		{
            base.Reset();
			
			// With zero max speed and acceleration the physics displacement does not move the
			// body; Roll moves it by setting Position2D directly.
			BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
			BodyComponent.Displacement.Acceleration = Vector3.Zero;

            // The clinging side is rebuilt from the stored wall point. For example, a body at
            // (100,100) with a wall point at (100,130) gets (0,30), normalized to (0,1). The
            // length check skips normalizing a zero vector.
            m_vCurrentLatchDir = m_vInitialLatchOnPos - Position2D;
            if (m_vCurrentLatchDir.Length() > 0)
                m_vCurrentLatchDir.Normalize();

            m_fsm.SetState((byte)0);
		}

        protected override void DoHurt(DamageInfo i_dmg)
        {
            base.DoHurt(i_dmg);
            // A kill that lands while rolling goes to Fall, so the body drops off the wall instead
            // of dying in place.
            if (HP <= 0 && m_fsm.IsInState((byte)LooperStates.Roll))
            {
                m_fsm.ChangeState((byte)LooperStates.Fall);
            }
        }

        public override Rectangle GetVulnerabilityBox()
        {
            Rectangle bodyRect = base.GetVulnerabilityBox();

            // mimic the rotation that we were given by animator
            if (Animator.Rotation == MathHelper.PiOver2 || 
                Animator.Rotation == MathHelper.Pi + MathHelper.PiOver2)
            {
                // The box is moved so Position is at the origin, turned 90 degrees, then moved
                // back, which rotates it about the actor's position.
                bodyRect = ParisMath.OffsetExt(bodyRect, -Position);
                bodyRect = ParisMath.Rotate90D(bodyRect);
                bodyRect = ParisMath.OffsetExt(bodyRect, Position);
            }
            return bodyRect;
        }

        public override Rectangle GetAttackBox()
        {
            Rectangle bodyRect = base.GetAttackBox();

            // mimic the rotation that we were given by animator
            if (Animator.Rotation == MathHelper.PiOver2 || 
                Animator.Rotation == MathHelper.Pi + MathHelper.PiOver2)
            {
                // Same rotation about Position as the vulnerability box, so the damaging area
                // matches the drawn orientation.
                bodyRect = ParisMath.OffsetExt(bodyRect, -Position);
                bodyRect = ParisMath.Rotate90D(bodyRect);
                bodyRect = ParisMath.OffsetExt(bodyRect, Position);
            }
            return bodyRect;
        }

		protected override void AddStates()
		{
			base.AddStates();
			
			// Roll is added before Fall, matching the order of LooperStates where Fall follows
			// Roll.
			m_fsm.AddState(new S.State(StateRoll));
			m_fsm.AddState(new S.State(StateFall));
		}

        public override void CreateBody()
        {
            base.CreateBody();
            // remove the collision with the player if we have a body
            if (BodyComponent != null)
            {
                // Only the PLAYER bit is cleared, so the roller passes through the player while
                // still colliding with everything else; StateFall sets the mask back to PLAYER.
                BodyComponent.CollideWith &= ~CollisionMask.PLAYER;
            }
        }

        private bool FindCollisionToLatchOn()
        {
            RayCastInfo rayCastInfo = new RayCastInfo(Position2D, Position2D + LATCH_DIRECTIONS[0], PlayfieldMask.AI, CollisionMask.PLAYER);
            // For a 24 by 16 collision rect the reach is max(12, 8) + 32 = 44.
            float latchMaxDist = Math.Max(BodyComponent.CollisionRect.Width / 2, BodyComponent.CollisionRect.Height / 2) + LATCH_DISTANCE;
            m_bFoundLatchingPos = false;
            foreach (Vector2 dir in LATCH_DIRECTIONS)
            {
                Vector2 collisionPos = Vector2.Zero;
                // The same RayCastInfo is reused for each direction; only its end point changes.
                rayCastInfo.End = Position2D + dir * latchMaxDist;
                if (Scene2d.Active.CollisionManager.RayCast(rayCastInfo, out collisionPos))
                {
                    Vector2 collisionDist = collisionPos - Position2D;
                    // get the closest point to us
                    if (collisionDist.Length() < latchMaxDist)
                    {
                        // Multiplying by the absolute direction keeps only the offset along the
                        // probed axis, so the stored wall point sits exactly above, below or
                        // beside the body.
                        m_vInitialLatchOnPos.X = Position2D.X + Math.Abs(dir.X) * collisionDist.X;
                        m_vInitialLatchOnPos.Y = Position2D.Y + Math.Abs(dir.Y) * collisionDist.Y;
                        m_vCurrentLatchDir = dir;
                        // Shrinking the reach to this hit means a later direction only replaces it
                        // if its wall is strictly nearer.
                        latchMaxDist = collisionDist.Length();
                        m_bFoundLatchingPos = true;
                    }
                }
            }

            if (m_bFoundLatchingPos)
            {
                UpdateRotation();
            }

            return m_bFoundLatchingPos;
        }

        private void UpdateRotation()
        {
            // The sprite angle comes from the travel direction, not the clinging side.
            Animator.Rotation = ParisMath.Angle(GetCurrentDirection());
        }

        private Vector2 GetNextTargetPosition(Vector2 i_vPos, bool i_bChangeDir)
        {
            // Full body size; half of it is used to find the body's edge that touches the wall.
            Vector2 vHBbSize = new Vector2(BodyComponent.CollisionRect.Width, BodyComponent.CollisionRect.Height);
            
            Vector2 vDir = GetCurrentDirection();
            if (vDir.Length() > 0f)
            {
                TileLayer layer = Scene2d.Active.Playfield.CollisionLayer;

                // get the next tile that we could land on by finding the right collision 
                // coordinates in tile world
                Vector2 vTileSize = vHBbSize / 2f * (-vDir + m_vCurrentLatchDir);
                Vector2 vTile = layer.ConvertCoordToTile(i_vPos + vTileSize);
                // Tile one step toward the wall from the scanned tile; it tells whether there is
                // still surface under the body.
                Vector2 vLatchTile = vTile + m_vCurrentLatchDir;

                bool bLatchTileCollide = false;

                // Tiles are scanned forward along the travel direction until one of the corner
                // cases fires or the scan leaves the layer, in which case Vector2.Zero is
                // returned.
                while (vTile.X >= 0 && vTile.Y >= 0 && vTile.X < layer.Width && vTile.Y < layer.Height)
                {
                    Tile tile = layer.TileMap[(int)vTile.X][(int)vTile.Y];

                    // if we're still going, stop and start moving after updating where we should be
                    if (tile.CollidableWithTile(PlayfieldMask.AI))
                    {
                        // Keeps the position on the axis across the movement and zeroes the axis
                        // along it; the next lines fill in the along-movement coordinate from the
                        // tile map.
                        Vector2 tilePos = i_vPos * new Vector2(Math.Abs(vDir.Y), Math.Abs(vDir.X));
                        // get the position in coord that we should be on the wall
                        Vector2 axis = new Vector2(Math.Abs(vDir.X), Math.Abs(vDir.Y));
                        // Inner corner: a solid tile lies ahead, so the stop is at the free tile
                        // just before it.
                        tilePos += layer.ConvertTileToCoord(vTile - vDir) * axis;
                        
                        // offset with how big we are
                        Vector2 vHalfTileSize = new Vector2(layer.TileScale - 2, layer.TileScale - 2) / 2f;
                        // Backs off by the gap between half the body and half a tile (tile scale
                        // minus 2), so the body's front edge stops at the wall instead of its
                        // centre.
                        tilePos -= (vHBbSize / 2f - vHalfTileSize) * vDir;
                        // Rotation is updated before the clinging side changes, so the sprite
                        // faces the segment now being travelled toward this target.
                        if (i_bChangeDir)
                            UpdateRotation();
                        // The wall ahead becomes the new clinging side. Moving (1,0) on a floor
                        // with side (0,1), the side becomes (1,0), and facing right
                        // GetCurrentDirection then gives (0,-1).
                        m_vCurrentLatchDir = vDir;
                        return tilePos;
                    }
                    else if  (vLatchTile.X >= 0 && vLatchTile.Y >= 0 && vLatchTile.X < layer.Width && vLatchTile.Y < layer.Height)
                    {
                        Tile nextTile = layer.TileMap[(int)vLatchTile.X][(int)vLatchTile.Y];
                        // The flag turns on only once surface has been seen under the scan, so an
                        // outer corner needs solid then open in that order.
                        if (!bLatchTileCollide)
                        {
                            bLatchTileCollide = nextTile.CollidableWithTile(PlayfieldMask.AI);
                        }
                        else if (!nextTile.CollidableWithTile(PlayfieldMask.AI))
                        {
                            // Outer corner: the surface under the scan has ended at this tile.
                            Vector2 tilePos = i_vPos * new Vector2(Math.Abs(vDir.Y), Math.Abs(vDir.X));
                            // get the position in coord that we should be on the wall
                            Vector2 axis = new Vector2(Math.Abs(vDir.X), Math.Abs(vDir.Y));
                            tilePos += layer.ConvertTileToCoord(vTile) * axis;
                            
                            // offset with how big we are
                            Vector2 vHalfTileSize = new Vector2(layer.TileScale - 2, layer.TileScale - 2) / 2f;
                            // Here the offset is added, carrying the body past the edge by the
                            // same gap so it can wrap around it.
                            tilePos += (vHBbSize / 2f - vHalfTileSize) * vDir;
                            if (i_bChangeDir)
                                UpdateRotation();
                            // The body now clings to the face it just left the top of. Moving
                            // (1,0) with side (0,1), the side becomes (-1,0), and facing right the
                            // travel direction becomes (0,1).
                            m_vCurrentLatchDir = -vDir;
                            return tilePos;
                        }
                    }

                    vTile += vDir;
                    vLatchTile += vDir;
                }
            }
            return Vector2.Zero;
        }

        private Vector2 GetCurrentDirection()
        {
            Vector2 latchDir = m_vCurrentLatchDir;
            latchDir.Normalize();

            // if we're facing right, we go right
            Vector2 vDir = IsFacingRight ? new Vector2(latchDir.Y, -latchDir.X) : 
                new Vector2(-latchDir.Y, latchDir.X);
            return vDir;
        }

        public override void WritePacket(BinaryWriter i_packetWriter)
        {
            base.WritePacket(i_packetWriter);
            // Written after the base data: clinging side then target, each as X then Y; ReadPacket
            // must read them in this same order.
            i_packetWriter.Write(m_vCurrentLatchDir.X);
            i_packetWriter.Write(m_vCurrentLatchDir.Y);
            i_packetWriter.Write(m_vTarget.X);
            i_packetWriter.Write(m_vTarget.Y);
        }

        public override bool ReadPacket(BinaryReader i_packetReader)
        {
            bool success = base.ReadPacket(i_packetReader);
            // On a failed base read the Looper fields are not read from the stream.
            if (!success) return success;

            m_vCurrentLatchDir = new Vector2(i_packetReader.ReadSingle(), i_packetReader.ReadSingle());
            m_vTarget = new Vector2(i_packetReader.ReadSingle(), i_packetReader.ReadSingle());

            return success;
        }

        public override void RenderEditor()
        {
            base.RenderEditor();
            if (Selected)
            {
                RenderDebug();
            }
        }

        public override void StateIdle(S.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateIdle(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case S.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (byte)AnimState.WALK;
                    }
                    break;
                case S.StateStep.Tick:
                    {
                        if (HP <= 0)
                        {
                            GoToDeadState(true);
                        }
                        // HP <= 0 skips the target check, so a target cannot switch the state in
                        // the same update.
                        else if (UpdateTarget(true))
                        {
                            // The zone is refreshed with ViewDistance just before switching to
                            // Roll.
                            UpdateViewZone(ViewDistance);
                            m_fsm.ChangeState((byte)LooperStates.Roll);
                        }
                    }
                    break;
                case S.StateStep.Destructor:
                    {
                        
                    }
                    break;
            }
        }

        public void StateRoll(S.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case S.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (byte)AnimState.WALK;
                        if (ReverseAnimation)
                            Animator.PlayReversed();
                        // Flip is set from FaceRightOnStart.
                        Animator.HorizontalFlipped = !FaceRightOnStart;

                        // The first target is computed on entry; passing true also sets the sprite
                        // angle for the first segment.
                        m_vTarget = GetNextTargetPosition(Position2D, true);
                        StopZoneDamage();
                        // The attack box only deals damage while rolling; the destructor clears
                        // this damage info again.
                        m_attackBoxDmgInfo = new MKDamageInfo(this, RawDamage, ElementalDamage, ElementalDamageType, DamageType.Normal, false);
                        m_attackBoxDmgInfo.DamageID = int.MinValue;
                    }
                    break;
                case S.StateStep.Tick:
                    {
                        // Distance budget for this frame, e.g. 100 * 0.016 = 1.6 units at the
                        // default speed.
                        float fDist = MaxSpeed * i_fDeltaTime;
                        while (fDist > 0f)
                        {
                            bool bReachTarget = false;
                            Vector2 vPos = m_vTarget - Position2D;
                            float l = vPos.Length();
                            float d = fDist;
                            // When the budget reaches past the target, the body snaps onto it and
                            // the leftover is spent toward the next target in the same frame, so
                            // corners cost no speed.
                            if (d >= l)
                            {
                                d = l;
                                bReachTarget = true;
                            }

                            Vector2 vC = vPos;
                            vC.Normalize();
                            Position2D += vC * d;
                            fDist -= d;

                            if (bReachTarget)
                            {
                                m_vTarget = GetNextTargetPosition(Position2D, true);
                            }
                        }
                    }
                    break;
                case S.StateStep.Destructor:
                    {
                        m_attackBoxDmgInfo = null;
                    }
                    break;
            }
        }

        public override void StateFall(S.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case S.StateStep.Constructor:
                    {
                        // Gravity replaces the zeroed displacement set in Reset, and tile and
                        // player collision are turned on so the body can land.
                        BodyComponent.Displacement.Speed = Vector3.Zero;
                        BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX;
                        BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL;
                        BodyComponent.FallThru = false;
                        BodyComponent.CollideWithTiles = PlayfieldMask.PLAYER | PlayfieldMask.AI | PlayfieldMask.AI | PlayfieldMask.BULLET;
						BodyComponent.CollideWith = CollisionMask.PLAYER;
                        BodyComponent.Displacement.Enabled = true;
                    }
                    break;
                case S.StateStep.Tick:
                    {
                        // The fall ends on touching ground vertically or on leaving the screen,
                        // whichever comes first.
                        if (BodyComponent.HasCollidedWithPlayfieldOnY || !IsVisibleOnScreen)
                        {
                            GoToDeadState(false);
                        }
                    }
                    break;
                case S.StateStep.Destructor:
                    {
                        
                    }
                    break;
            }
        }

        public override void StateDead(S.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateDead(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case S.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = (byte)AnimState.DEATH;
                        // The body is disabled so the dead roller no longer collides during the
                        // death animation.
                        BodyComponent.Enabled = false;
                        if (MegaVariant)
                        {
                            // Only the mega variant spawns the large explosion, using the instance
                            // reserved in Init and the flash frames above.
                            MegaBigExplosionFX.SpawnWithActor(this, 51, FLASH_SEQUENCE, BigExplosionFX.Patterns.MegaLooperPattern);
                        }
                    }
                    break;
                case S.StateStep.Tick:
                    {
                    }
                    break;
                case S.StateStep.Destructor:
                    {
                        
                    }
                    break;
            }
        }
    }
}
