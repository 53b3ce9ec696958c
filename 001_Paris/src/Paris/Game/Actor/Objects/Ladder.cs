using Microsoft.Xna.Framework.Input;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Scene;
using Paris.Engine.Physic;
using System;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;

namespace Paris.Game.Actor.Objects {
    /// <summary>
    /// A trigger that climbing actors collide with. Its top, bottom and centre come from Zone plus
    /// the position.
    /// </summary>
    public class Ladder : Trigger {

        // Bottom of ladder
        public float Bottom {
            get { return Position.Y + Zone.Bottom; }
        }
        // Top of ladder
        public float Top {
            get { return Position.Y + Zone.Y; }
        }
        // Center of ladder
        public float Center {
            get { return Position.X + Zone.X + Zone.Width * 0.5f; }
        }

        // Ladders are collidable by ladder triggers
        public override void Init() {
            base.Init();
            BodyComponent.CollisionType = CollisionMask.LADDER;
            BodyComponent.CollideWith = CollisionMask.NONE;
            var r = BodyComponent.CollisionRect;
            // Adds one pixel above the collision rect, so an actor standing right at the top edge
            // still touches the ladder.
            r.Y--;
            r.Height++;
            BodyComponent.CollisionRect = r;
        }

        public override string GetEditorTexture() {
            return @"Editor\Objects\Ladder";
        }

        // Value between 0..1 depending on actor's distance to top
        public float GetActorPosition(Actor2d i_actor) {
            // The lowest value an actor's Y can have is the top plus the actor's height, because
            // an actor's Y sits at its feet. That point gives 1.
            var pmin = Top + i_actor.CollisionBox.Height;
            var ppos = i_actor.Position.Y - pmin;
            // The usable climb range is the zone height minus the actor's height. Nothing clamps
            // the result, and if the actor is as tall as the zone this divides by zero.
            var mpos = ppos / (Zone.Height - i_actor.CollisionBox.Height);
            return 1 - mpos;
        }

        // Value between 0..1 depending on player position to cram the ladder sprite in the right location
        public float GetLoopPosition(Actor2d i_actor) {
            var p1 = Bottom - i_actor.Position.Y;
            // Ladder sprite tiles repeat every 64 pixels, measured from the bottom. For example,
            // 100 above the bottom gives 36/64.
            var frac = Math.Abs(p1 % 64);
            return frac / 64;
        }

        // Snap only on floors and vertical walls
        static readonly TileLayer.SnapMode[] msSnapModes = new[] { TileLayer.SnapMode.Floor, TileLayer.SnapMode.VerticalWall };
        public override TileLayer.SnapMode[] GetSnapMode() { return msSnapModes; }
    }
}
