/*
 * A trap door that opens after a player lands in its detection zone and closes again after a set
 * time. The state machine starts in Close. Once the close animation finishes, Close waits for a
 * living player, not moving upward, whose feet box meets DetectionZone. It then counts
 * DetectionDelay seconds and switches to Open. Open plays animation 1 and sets the collision tiles
 * under CollisionZone to ID 0 once the animation reaches OPEN_FRAME. After the animation ends and
 * OpenDuration passes, it returns to Close, which plays animation 0 and sets those tiles to ID 9
 * at CLOSE_FRAME. mTimer is shared by both states and sent in network packets.
 */
using System.IO;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.System.Helper;
using Paris.Engine.System.Networking;
using Paris.Game;
using Paris.System.FSM;

namespace  Paris.Game.Actor.Objects
{
	class TrapDoor : Actor2d
	{
        /// <summary>
        /// These are cast to byte as state IDs, in the same order AddStates registers StateOpen and
        /// StateClose.
        /// </summary>
        private enum TrapDoorState
        {
            Open,
            Close
        }

        /// <summary>
        /// Frames at which the collision tiles are rewritten, so the tile change happens on a
        /// specific animation frame rather than at state entry.
        /// </summary>
        private const int OPEN_FRAME = 2;
        private const int CLOSE_FRAME = 3;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Time before the trap door open.")]
        public virtual float DetectionDelay { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Duration which the trap stay open.")]
        public virtual float OpenDuration { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Collision zone to modify.")]
        public virtual Rectangle CollisionZone { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Detection with which to check for player presence.")]
        public virtual Rectangle DetectionZone { get; set; }

        // The current trap door delay
        protected float mTimer;
        /// <summary>
        /// Makes the tile rewrite happen once per state entry. Each state's constructor clears it.
        /// </summary>
        protected bool mHasUpdatedTiles;

        public TrapDoor() : base()
        {
            DetectionDelay = 1.0f;
            OpenDuration = 2.0f;
        }

        public override bool ShouldUpdateNetwork
        {
            get
            {
                // In a Playing session, only the host sends updates, only for doors within a
                // player's reach, and only when the state changed or on every 30th frame.
                if (NetworkManagerBase.Singleton.CurrentNetState == NetworkSessionState.Playing)
                    return ( m_fsm.HasChanged || NetworkManagerBase.Singleton.FramesCounter % 30 == 0) && PlayerSpawner.Singleton.IsObjectInPlayerReach(m_vSectoPos) && NetworkManagerBase.Singleton.IsHost;
                else
                    return base.ShouldUpdateNetwork;
            }
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(this.StateOpen));
            m_fsm.AddState(new FSM.State(this.StateClose));
        }

        public override void Reset()
        {
            base.Reset();
            m_fsm.SetState((byte)TrapDoorState.Close);
            Animator.CurrentFrameID = CLOSE_FRAME;
        }


		public override void Init()
		{
			base.Init();

            Animator.CurrentFrameID = CLOSE_FRAME;
		}

        public override void RenderEditor()
        {
            base.RenderEditor();
		
		if (Selected)
		{
            var renderer = Renderer.Singleton;
			// The collision zone is snapped to the tile grid and drawn as a faint box, and the
			// detection zone is drawn as an outline.
			var box = ParisMath.OffsetExt(Paris.Engine.Graphics.Playfield.TileLayer.SnapRectToTile(Position, CollisionZone), Position);
			renderer.DrawBox(box, Color.PaleVioletRed.WithAlpha(0.1f));
			
			box = ParisMath.OffsetExt(DetectionZone, Position);
			renderer.DrawRectangle(box, Color.Peru);
		}
		
        }

        public override void WritePacket(BinaryWriter writer)
        {
            base.WritePacket(writer);

            // mTimer follows the base data, and ReadPacket reads it back in the same position.
            writer.Write(mTimer);
        }

        public override bool ReadPacket(BinaryReader rdr)
        {
            bool succ = base.ReadPacket(rdr);

            mTimer = rdr.ReadSingle();

            return succ;
        }

        #region State Methods

        public void StateOpen(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {

                case FSM.StateStep.Constructor:
                    {
                        Animator.CurrentAnimation = 1;
                        // The same timer counts open time here and the trigger delay in Close, so
                        // each state restarts it.
                        mTimer = 0.0f;
                        mHasUpdatedTiles = false;
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        // Tiles change only once the animation reaches OPEN_FRAME, and the flag
                        // keeps later ticks from rewriting them.
                        if (Animator.CurrentFrameID >= OPEN_FRAME && !mHasUpdatedTiles)
                        {
                            mHasUpdatedTiles = true;
                            var pl = Paris.Engine.Scene.Scene2d.Active.Playfield.CollisionLayer;
                            pl.SetTilesId(ParisMath.OffsetExt(CollisionZone, this), 0);
                        }
                        // Open time counts only after the animation finishes. With OpenDuration 2,
                        // the door closes a little over 2 seconds after the opening animation
                        // ends.
                        if (Animator.Finished)
                        {
                            mTimer += deltaTime;
                            if (mTimer > OpenDuration)
                            {
                                m_fsm.ChangeState((byte)TrapDoorState.Close);
                            }
                        }

                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        public void StateClose(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {

                case FSM.StateStep.Constructor:
                    {
                        mHasUpdatedTiles = false;
                        mTimer = 0.0f;
                        Animator.CurrentAnimation = 0;
						// In the editor, the door jumps to the last frame of the closing
						// animation.
						if (ContextManager.Singleton.EditorMode) Animator.CurrentFrameID = Animator.CurrentAnimationFrameCount - 1;
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        if (Animator.CurrentFrameID >= CLOSE_FRAME && !mHasUpdatedTiles)
                        {
                            mHasUpdatedTiles = true;
                            var pl = Paris.Engine.Scene.Scene2d.Active.Playfield.CollisionLayer;
                            pl.SetTilesId(ParisMath.OffsetExt(CollisionZone, this), 9);
                        }
                        if (Animator.Finished)
                        {
                            var detZone = ParisMath.OffsetExt(DetectionZone, Position);
                            // Players are scanned only while the timer is zero. Once triggered,
                            // the countdown continues even if the player leaves the zone.
                            if (mTimer == 0.0f)
                            {
                                foreach (Player p in PlayerSpawner.Singleton.Players)
                                {
                                    // Speed.Y >= 0 skips players moving toward negative Y, so only
                                    // players standing or descending trigger the door.
                                    if (p.IsAlive && p.BodyComponent.Displacement.Speed.Y >= 0.0f && detZone.Intersects(p.FeetBox))
                                    {
                                        // A tiny non-zero value marks the trigger, so the check
                                        // below starts adding deltaTime on this same tick.
                                        mTimer = 0.00001f;
                                        break;
                                    }
                                }
                            }
                            // if a player has stepped in the box, start timer
                            if (mTimer > 0.0f)
                                mTimer += deltaTime;

                            // With DetectionDelay 1, the door opens on the first tick after more
                            // than 1 second of accumulated time.
                            if (mTimer > DetectionDelay)
                            {
                                m_fsm.ChangeState((byte)TrapDoorState.Open);
                            }
                        }

                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        #endregion

	}
}
