/*
 * Animated hazard object that hurts players. Its attack box comes from the animator and is tested
 * only against the PLAYER collision mask. The damage it deals is fixed into one damage-info object
 * each time it is reset. That damage info is built from the three class-scoped damage properties,
 * refreshed after every attack-box collision, and reused to spawn elemental effects when the
 * object is told it did damage.
 */
using Microsoft.Xna.Framework;
using Paris;
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.GameObject;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Game.Data;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Paris.Game.Actor.Objects {
    public class Hazard : AnimatedGameObject {

        private float m_fRawDamage = 1.0f;
        private float m_fElmDamage = 1.0f;
        /// <summary>
        /// Defaults to ElementalType.Count until the class data sets another value.
        /// </summary>
        private ElementalType m_elmType = ElementalType.Count;

        //--------------------------------------------------------------------------

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class"), Description("Raw Damage")]
        public float RawDamage { get { return m_fRawDamage; } set { m_fRawDamage = value; } }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class"), Description("Elemental Damage")]
        public float ElmDamage { get { return m_fElmDamage; } set { m_fElmDamage = value; } }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class"), Description("Elemental Damage Type")]
        public virtual ElementalType ElmType { get { return m_elmType; } set { m_elmType = value; } }

        //--------------------------------------------------------------------------

        public override void Reset() {
            base.Reset();

            // Damage values are copied in here, so changes to RawDamage, ElmDamage or ElmType only
            // reach the attack after the next Reset.
            m_attackBoxDmgInfo = new MKDamageInfo(this, RawDamage, ElmDamage, ElmType, DamageType.Normal, false);
        }

        /// <summary>
        /// Return AttackBox Type
        /// </summary>
        /// <returns>AttackBox Type</returns>
        public override CollisionMask GetAttackBoxType() {
            return CollisionMask.PLAYER;
        }

        /// <summary>
        /// Return AttackBox
        /// </summary>
        /// <returns>Attack box</returns>
        public override Rectangle GetAttackBox() {
            // The box is taken from the animator, so it changes with the playing animation.
            return Animator.GetAttackBox();
        }

        public override void AttackBoxCollided(GameObject2d i_attackee) {
            base.AttackBoxCollided(i_attackee);

            // RefreshID runs after the base collision handling, on the same damage-info object
            // that Reset created.
            m_attackBoxDmgInfo.RefreshID();
        }

        /// <summary>
        /// Process Message
        /// </summary>
        /// <param name="i_sender">Message sender</param>
        /// <param name="i_messageType">Message type</param>
        /// <param name="i_param">Optional information passed by message</param>
        public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param) {
            base.ProcessMessage(i_sender, i_messageType, i_param);

            MessageType msg = (MessageType)i_messageType;
            switch (msg) {
                // The sender is cast to Character, so for a sender of another type the effect call
                // receives null.
                case MessageType.DidDamage: GameFX.SpawnElementalFX(m_attackBoxDmgInfo as MKDamageInfo, this, i_sender as Character); break;
            }
        }
    }
}
