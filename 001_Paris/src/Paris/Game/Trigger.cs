/*
 * The base game object for rectangular trigger areas. Init builds a rigid body from Zone that only
 * collides with the player. Each contact sends a Trigger message to the touching object and calls
 * OnTriggered on the Target object when it implements ITriggerable. Subclasses change this by
 * overriding OnCollision, the Zone default or GetSnapMode, which can snap the zone to the tile
 * grid. Reset dereferences the body, so Init has to run before it; Uninit destroys the body.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.GameObject;
using System;
using System.ComponentModel;
using System.Linq;
using Paris.Engine.Graphics.Playfield;
using Microsoft.Xna.Framework.Graphics;

namespace Paris.Game
{
    public class Trigger: Paris.Engine.GameObject2d, IObjectWithBodyComponent
    {
        public Trigger()
        {
            // The default zone is 20 by 20 and centred on Position; Target starts as an invalid
            // handle, so no object is triggered.
            Zone = new Rectangle(-10, -10, 20, 20);
            Target = GameObjectHandle.Invalid;
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Zone to trigger")]
        public Rectangle Zone
        {
            get;
            set;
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

                // The null check covers Active being set before Init or after Uninit.
                if (BodyComponent != null)
                    BodyComponent.Enabled = value;
            }
        }

        /// <summary>
        /// Need to be overriden to allow properties to be editor if the game object derive from another one.
        /// </summary>
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Triggerable object")]
        public virtual GameObjectHandle Target
        {
            get;
            set;
        }

        public RigidBody BodyComponent { get; set; }

        public override void Init()
        {
            TileLayer.SnapMode[] snapModes = GetSnapMode();
            // Snap modes come as a pair, indices 0 and 1; when present, Zone itself is replaced by
            // the snapped rectangle before the body is built from it.
            if (snapModes != null)
                Zone = TileLayer.SnapRectToTile(Position, Zone, snapModes[0], snapModes[1]);
            
            BodyComponent = new RigidBody(this, Zone);

            // The body has no collision type of its own and only reports contacts with PLAYER
            // bodies.
            BodyComponent.CollisionType = CollisionMask.NONE;
            BodyComponent.CollideWith = CollisionMask.PLAYER;

            // The body is placed at Position before base.Init runs.
            BodyComponent.Position = Position;

            base.Init();
        }

        public override void Uninit()
        {
            base.Uninit();
            if (BodyComponent != null)
            {
                BodyComponent.Destroy();
                BodyComponent = null;
            }
        }

        public override void Reset()
        {
            // Re-enables a body that a subclass or the Active setter switched off; this throws if
            // Init has not created the body yet.
            BodyComponent.Enabled = true;
            base.Reset();
        }

        public override bool OnCollision(RigidBody i_bodyContact)
        {
            GameObject2d i_goOwner = i_bodyContact.Owner;
            if (i_goOwner != null)
            {
                SendMessage(i_goOwner, (int)MessageType.Trigger, null);
            }

            // Target is resolved on every contact; an invalid handle or an object that is not
            // ITriggerable is skipped, and the method returns false either way.
            ITriggerable triggerObj = Target.Object as ITriggerable;
            if (triggerObj != null)
            {
                triggerObj.OnTriggered(this);
            }

            return false;
        }

        public override string GetEditorTexture() { return "Editor\\Objects\\Trigger"; }

        public override void RenderEditor()
        {
            base.RenderEditor();

            if (Selected)
            {
                RenderTriggerBox(Color.Red);
            }
        }

        protected void RenderTriggerBox(Color color)
        {
            Rectangle zone = Zone;
            // Snapping is recomputed here from the stored Zone, and the local rectangle is then
            // moved into world space; e.g. the default (-10, -10, 20, 20) at Position (100, 50) is
            // drawn at (90, 40, 20, 20).
            TileLayer.SnapMode[] snapModes = GetSnapMode();
            if (snapModes != null)
                zone = TileLayer.SnapRectToTile(Position, Zone, snapModes[0], snapModes[1]);
            zone.X += (int)Position.X;
            zone.Y += (int)Position.Y;
            Paris.Engine.Graphics.Renderer.Singleton.DrawRectangle(zone, color);
        }

        /// <summary>
        /// Null means no snapping; overrides return the two snap modes used by Init and
        /// RenderTriggerBox.
        /// </summary>
        public virtual TileLayer.SnapMode[] GetSnapMode()
        {
            return null;
        }
    }
}
