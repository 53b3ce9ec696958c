/*
 * Healing station that adds regeneration to a fractional pool once per second of accumulated time.
 * It hands whole hit points to every living player standing inside the camera zone it sits in,
 * skipping exosuit players. Reset looks up that camera zone and, outside the editor, casts a ray
 * 64 units down to drop the station onto the ground.
 */
using Paris.Engine.Context;
using Paris.Engine.GameObject;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Messaging;
using Paris.Engine.Graphics.Playfield;
using System.Linq;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System.Helper;
using Paris.Game.Data;

namespace Paris.Game.Actor.Objects {
    class Infirmary : GameObject2d {
        float mTimer = 0.0f;
        float mRegenHP = 0.0f;
        Rectangle mZone;

        public override string GetEditorTexture() { return @"Editor\Objects\Infirmary"; }

        public override void Reset() {
            base.Reset();

            mTimer = 0.0f;
            mRegenHP = 0.0f;

            // The first camera-zone trigger containing the position is used; with none, mZone
            // keeps its previous value, which starts empty, so nobody is healed.
            var zoneTrigger = Scene2d.Active.GetGameObjectsOfType<CameraZoneTrigger>().FirstOrDefault(t => t.GetCameraZone().Contains(Position2D));
            if (zoneTrigger != null) {
                mZone = zoneTrigger.GetCameraZone();
            }

            // Cheap way to try to position the infirmary at the ground
            if (!ContextManager.Singleton.EditorMode) {
                var ray = new RayCastInfo(Position2D, Position2D + Vector2.UnitY * 64, PlayfieldMask.PHYSICALS | PlayfieldMask.PHYSICALS | PlayfieldMask.PHYSICALS, CollisionMask.PLAYFIELD);
                Vector2 res;
                if (Scene2d.Active.CollisionManager.RayCast(ray, out res))
                    Position2D = res;
            }
        }

        public override void Tick(float i_fDeltaTime) {
            base.Tick(i_fDeltaTime);

            mTimer += i_fDeltaTime;
            if (mTimer >= 1.0f) {
                // Subtracting one instead of zeroing keeps the overshoot, so a 1.02 s total leaves
                // 0.02 s toward the next second.
                mTimer--;
                // Fractional gains pile up: with a regen value of 0.3, each second adds 0.6, so
                // the pool reads 0.6 and then 1.2, which heals 1 HP and leaves 0.2.
                mRegenHP += ModData.Value(ModFX.HealthRegen) * 2.0f;
                if (mRegenHP >= 1.0f) {
                    var i = (int)global::System.Math.Floor(mRegenHP);
                    mRegenHP -= i;

                    foreach (var player in PlayerSpawner.Singleton.Players) {
                        if (player.IsAlive && mZone.Contains(player.Position2D))
                            if (player is ExosuitPlayer)
                            { }
                            else
                                player.HP += i;
                    }
                }
            }
        }

        public override void RenderDebug() {
            base.RenderDebug();
            RenderHealthZone();
        }

        public override void RenderEditor() {
            base.RenderEditor();
            if (Selected)
                RenderHealthZone();
        }

        void RenderHealthZone() {
            Renderer.Singleton.DrawBox(mZone, Color.BlueViolet.WithAlpha(0.2f));
        }
    }
}
