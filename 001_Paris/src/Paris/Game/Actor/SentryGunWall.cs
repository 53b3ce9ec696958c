/*
 * Wall-mounted sentry gun. BaseSentryGun supplies the behaviour; this class sets animation
 * flipping, a muzzle offset of (45, 1.5), firing on frame 1, and no turning when hit from behind.
 */
using System.Linq;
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
    public class SentryGunWall : BaseSentryGun
    {
        /// <summary>
        /// Indexed directly by the SentryActions value; two actions share animation 0 in this
        /// table.
        /// </summary>
        private static readonly int[] SENTRY_ACTION_ANIM = new int[] { 0, 1, 0, 2 };
        private const int BULLET_FRAME = 1;

        private readonly Vector3 BULLET_OFFSET = new Vector3(45.0f, 1.5f, 0.0f);

        // overrides BaseSentryGun
        protected override bool UseAnimationFlipping { get { return true; } }

        // overrides BaseSentryGun
        protected override Vector3 BulletOffset { get { return BULLET_OFFSET; } }

        // overrides BaseSentryGun
        protected override int BulletFrameID { get { return BULLET_FRAME; } }

        // Can't turn when hit from behind - see FB 3341
        protected override bool TurnWhenHitFromBehind { get { return false; } }

        /// <summary>
        /// Indexing outside the four entries would throw.
        /// </summary>
        protected override int GetAnimForAction(SentryActions action)
        {
            return SENTRY_ACTION_ANIM[(int)action];
        }
    }
}
