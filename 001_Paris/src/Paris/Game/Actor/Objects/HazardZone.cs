/*
 * Editor-placed damage zone: an instance-scoped rectangle, relative to the object's position, that
 * hurts players only while the object is within player reach. PostTick samples the reach test each
 * frame and, when the result changes, invalidates the collision cache. GetAttackBoxType and
 * GetAttackBox are both driven by the cached flag. Damage settings are frozen into a damage-info
 * object on Reset, refreshed after each hit and reused for elemental effects. In the editor the
 * zone is always returned, and it is drawn in red while selected.
 */
using Paris;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Messaging;
using Paris.Game.Data;
using System;
using System.ComponentModel;
using Microsoft.Xna.Framework.Input;
using Paris.Engine.Scene;
using Paris.Engine.Physic;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.System.Helper;
using Paris.Damage;

namespace Paris.Game.Actor.Objects
{
    public class HazardZone : GameObject2d
    {
        /// <summary>
        /// Reach state from the last PostTick; GetAttackBoxType and GetAttackBox read this flag
        /// instead of querying reach themselves.
        /// </summary>
        bool mWasInReach = false;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Zone to inflict damage")]
        public Rectangle Zone { get; set; }
        
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Raw Damage")]
        public float RawDamage { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Elemental Damage")]
        public float ElmDamage { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance"), Description("Elemental Damage Type")]
        public ElementalType ElmType { get; set; }

        public HazardZone()
        {
            ElmType = ElementalType.Count;
            ElmDamage = 1.0f;
            RawDamage = 1.0f;
            // The default zone is a 20 by 20 square centered on the object's position.
            Zone = new Rectangle(-10, -10, 20, 20);
        }

        public override void Reset()
        {
            base.Reset();

            mWasInReach = false;
            m_attackBoxDmgInfo = new MKDamageInfo(this, RawDamage, ElmDamage, ElmType, DamageType.Normal, false);
        }

        public override void PostTick(float i_fDeltaTime)
        {
            base.PostTick(i_fDeltaTime);

            bool inReach = PlayerSpawner.Singleton.IsObjectInPlayerReach(m_vSectoPos);

            if (inReach != mWasInReach)
            {
                mWasInReach = inReach;
                // Only a change of reach invalidates the cache, once per transition rather than
                // every frame; the mask and box below both depend on the new flag.
                Scene2d.Active.CollisionManager.InvalidateCollisionCache(this);
            }
        }

        public override CollisionMask GetAttackBoxType() { return mWasInReach ? CollisionMask.PLAYER : CollisionMask.NONE; }

        public override Rectangle GetAttackBox()
        {
            // Outside the editor an out-of-reach zone has no box; in the editor the box is always
            // produced so RenderEditor can draw it.
            if (!ContextManager.Singleton.EditorMode && !mWasInReach) return Rectangle.Empty;

            var pos = Position2D;
            var z = Zone;
            // Position is truncated to int before offsetting: the default zone at position (100.7,
            // 50) becomes (90, 40, 20, 20).
            z.X += (int)pos.X;
            z.Y += (int)pos.Y;
            return z;
        }

        public override void AttackBoxCollided(GameObject2d i_attackee) {
            base.AttackBoxCollided(i_attackee);

            m_attackBoxDmgInfo.RefreshID();
        }

        public override string GetEditorTexture()
        {
            return "Editor\\Objects\\Hazard";
        }

        public override void RenderEditor()
        {
            base.RenderEditor();

            if (Selected)
            {
                var r = Renderer.Singleton;
                var z = GetAttackBox();
                r.DrawRectangle(z, Color.Red);
            }
        }

        /// <summary>
        /// Process Message
        /// </summary>
        /// <param name="i_sender">Message sender</param>
        /// <param name="i_messageType">Message type</param>
        /// <param name="i_param">Optional information passed by message</param>
        public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            base.ProcessMessage(i_sender, i_messageType, i_param);

            MessageType msg = (MessageType)i_messageType;
            switch (msg)
            {
                case MessageType.DidDamage: GameFX.SpawnElementalFX(m_attackBoxDmgInfo as MKDamageInfo, this, i_sender as Character); break;
            }
        }
    }
}
