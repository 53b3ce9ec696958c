/*
 * Ceiling-mounted sentry gun. BaseSentryGun supplies the behaviour; this class provides the
 * action-to-animation table, animation flipping, a muzzle offset of (29, 23), firing on frame 1,
 * and a loot drop offset.
 */
using Paris.Engine;
using Paris.System;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.Graphics;
using Microsoft.Xna.Framework;
using Paris.Game.Actor.Projectiles;
using Paris.Damage;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris.Engine.Audio;

namespace Paris.Game.Actor
{
    public class SentryGunCeiling : BaseSentryGun
    {
        /// <summary>
        /// Indexed directly by the SentryActions value; a value outside these four entries would
        /// throw.
        /// </summary>
        private static readonly int[] SENTRY_ACTION_ANIM = new int[] { 0, 1, 3, 2 };
        private const int BULLET_FRAME = 1;

        private readonly Vector3 BULLET_OFFSET = new Vector3(29.0f, 23.0f, 0.0f);

        public SentryGunCeiling()
        {
            // Loot drops 8 units further along Y than the position.
            m_dropLootOffset = new Vector3(0.0f, 8.0f, 0.0f);
        }

        // overrides BaseSentryGun
        protected override bool UseAnimationFlipping { get { return true; } }

        // overrides BaseSentryGun
        protected override Vector3 BulletOffset { get { return BULLET_OFFSET; } }

        // overrides BaseSentryGun
        protected override int BulletFrameID { get { return BULLET_FRAME; } }

        // overrides BaseSentryGun
        protected override int GetAnimForAction(SentryActions action)
        {
            return SENTRY_ACTION_ANIM[(int)action];
        }

        // overrides Actor2d
        public override void Init()
        {
            base.Init();
        }
    }
}
