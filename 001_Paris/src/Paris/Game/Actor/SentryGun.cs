/*
 * Configures the basic sentry turret. It uses separate left-facing animations instead of sprite
 * flipping, so BaseSentryGun adds 3 to each index when it faces left. It fires from BULLET_OFFSET
 * on frame 1 of the shoot animation.
 */
namespace Paris.Game.Actor {
    using Paris;
    using Paris.AnimationData;
    using Paris.Game.Data;
    using Paris.Engine;
    using Paris.Engine.Audio;
    using Paris.Engine.Scene;
    using Paris.System.FSM;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Paris.Damage;
    using Paris.Game.Actor.Projectiles;

    using AnimList = Paris.AnimationData.SentrygunAnimList;

    public class SentryGun : BaseSentryGun {

        private readonly Vector3 BULLET_OFFSET = new Vector3(29.0f, -25.5f, 0.0f);

        /// <summary>
        /// Indexed by SentryActions value, so the entries must stay in Idle, Shoot, Turn, Die
        /// order; SentryActions.Count has no entry.
        /// </summary>
        private static readonly int[] SENTRY_ACTION_ANIM = new int[] { 
            (int)AnimList.IdleA, 
            (int)AnimList.FireA, 
            (int)AnimList.TurnA, 
            (int)AnimList.Die
        };

        private const int BULLET_FRAME = 1;

        public SentryGun() : base() {
        }

        protected override bool UseAnimationFlipping {
            get {
                return false;
            }
        }

        protected override Vector3 BulletOffset {
            get {
                return BULLET_OFFSET;
            }
        }

        protected override int BulletFrameID {
            get {
                return BULLET_FRAME;
            }
        }

        protected override int GetAnimForAction(SentryActions action) {
            return SentryGun.SENTRY_ACTION_ANIM[(int)action];
        }
    }
}
