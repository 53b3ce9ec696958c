/*
 * Runs a pooled, thrown grenade whose per-type behaviour comes from a fixed settings table. Throw
 * takes an instance from the pool, copies the settings for the requested GrenadeTypes value, sets
 * up gravity-scaled motion, and enters the Idle state, optionally announcing the throw over the
 * network. While idle, the grenade bounces off walls and floors, losing speed by the type's bounce
 * ratio, until it rests on the floor. Resting with its delay used up, hitting something with its
 * attack box, or an outside Kill call moves it to Explode. Explode stops all motion, plays the
 * next animation and goes inactive when that animation ends.
 */
using Paris.Damage;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Engine.System.Networking;
using Paris.Game.Data;
using Paris.Game.System.Network.Packets;
using Paris.System.FSM;
using Microsoft.Xna.Framework;
using Paris.Game.Actor;
using Paris.Engine.Messaging;
using Paris.AnimationData;
namespace Paris.Game.Actor.Projectiles
{
    /// <summary>
    /// Sprenades and Shinkenades, in all their different forms.
    /// </summary>
    public class Grenade : Actor2d, IDeflectable
    {
        /// <summary>
        /// Throw indexes this table with the numeric GrenadeTypes value, so entry order must follow
        /// that enum's order; the eight entries cover values 0 to 7.
        /// </summary>
        private static readonly GrenadeSettings[] GRENADE_SETTINGS =
        {
            new GrenadeSettings(GrenadeAnimList.Fly),
            new GrenadeSettings(GrenadeAnimList.Shockfly) {StunEnemyTime = 5f, ExplodeSound = SndID.ShockExplode},
            new GrenadeSettings(GrenadeAnimList.Gordon),
            new GrenadeSettings(GrenadeAnimList.Ball) {BounceRatio = 0f, ExplodeTimer = .5f},
            new GrenadeSettings(GrenadeAnimList.BaronFly) {BounceRatio = 0, ExplodeTimer = 0},
            new GrenadeSettings(GrenadeAnimList.AcidFly) {ExplodeTimer = 0, BounceRatio = 0},
            new GrenadeSettings(GrenadeAnimList.ElectricityFly) {ExplodeTimer = 0, BounceRatio = 0},
            new GrenadeSettings(GrenadeAnimList.FireFly) {ExplodeTimer = 0, BounceRatio = 0},
        };
        #region GrenadeSettings

        private struct GrenadeSettings
        {
            public GrenadeAnimList IdleAnimID;
            /// <summary>
            /// Time after which the grenade explodes (in seconds).
            /// </summary>
            public float ExplodeTimer;

            /// <summary>
            /// Bounce ratio of the grenade, when they bounce on flat surfaces.
            /// </summary>
            public float BounceRatio;

            /// <summary>
            /// Time the enemy is stunned for when hit.
            /// 0 for no stun.
            /// </summary>
            public float StunEnemyTime;

            /// <summary>
            /// SoundID played during the explode state.
            /// </summary>
            public SndID ExplodeSound;

            /// <summary>
            /// Defaults used by every entry unless overridden: explode 2 seconds after resting,
            /// keep half the speed on each bounce, no stun, and the standard explosion sound.
            /// </summary>
            public GrenadeSettings(GrenadeAnimList anim)
            {
                IdleAnimID = anim;
                ExplodeTimer = 2f;
                BounceRatio = .5f;
                StunEnemyTime = 0f;
                ExplodeSound = SndID.GrenadeExplode;
            }
        }

        #endregion

        private const float GRENADE_MIN_SPEED = -10; //Below this speed, the grenade stops bouncing in the air.

        /// <summary>
        /// Copied from the table on each Throw, so a pooled grenade takes on the new type's values.
        /// </summary>
        private GrenadeSettings m_settings;

        /// <summary>
        /// Counts down from ExplodeTimer on every idle tick, but only triggers the explosion once
        /// the grenade has stopped moving.
        /// </summary>
        private float m_fExplodeDelay = 0f;

        /// <summary>
        /// Vertical bounce speed; Throw starts it at the negated, gravity-scaled vertical speed
        /// cap, and each floor bounce multiplies it by the bounce ratio.
        /// </summary>
        private float m_fSpeed = 0f;

        /// <summary>
        /// Scales gravity's acceleration and its speed cap. Throw sets it from its gravity argument
        /// before reading it, so a pooled instance never keeps the value from its last use.
        /// </summary>
        public float GravityFactor { get; set; }

        public Character Owner { get; protected set; }

        public GrenadeTypes GrenadeType { get; protected set; }

        /// <summary>
        /// Only the Shockfly entry sets a stun time, so only that type reports true.
        /// </summary>
        public bool IsStunning
        {
            get
            {
                return m_settings.StunEnemyTime > 0f;
            }
        }

        public override bool HasDynamicBoxes
        {
            get { return true; }
        }

        #region States
        /// <summary>
        /// Custom starts numbering at Count so derived classes can add states after Idle and
        /// Explode.
        /// </summary>
        protected enum States
        {
            Idle,
            Explode,
            Count,

            Custom = Count
        }

        public Grenade()
        {
            GrenadeType = GrenadeTypes.Normal;
            GravityFactor = 1;
        }

        #endregion

        public bool IsFriendly
        {
            get
            {
                return Owner is Player;
            }
        }

        public bool KnifeCanDeflect
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The angle is not used; both overloads only reverse the horizontal motion.
        /// </summary>
        public void Deflect(float angle)
        {
            BounceOnX();
        }

        public void Deflect()
        {
            BounceOnX();
        }

        /// <summary>
        /// The state check keeps repeated calls, such as a hit and an expired timer in the same
        /// frame, from restarting the explosion.
        /// </summary>
        public void Kill()
        {
            if (!m_fsm.IsInState((byte)States.Explode))
                m_fsm.ChangeState((byte)States.Explode);
        }

        /// <summary>
        /// The Explode state turns displacement off, so a pooled grenade has to get it and its
        /// collision masks back before reuse.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            if(BodyComponent != null)
            {
                BodyComponent.CollideWithTiles = PlayfieldMask.PHYSICALS;
                BodyComponent.CollideWith = CollisionMask.PLAYER;
                BodyComponent.Displacement.Enabled = true;
            }
            m_fsm.SetState((byte)States.Idle);
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateIdle));  // 0
            m_fsm.AddState(new FSM.State(StateExplode));  // 1
        }

        public override GameRenderPriority.GamePriority GamePriority
        {
            get 
            {
                return Owner is Player ? GameRenderPriority.GamePriority.PlayerProjectile : GameRenderPriority.GamePriority.EnemyProjectile; 
            }
        }

        public override PrioritySettings.Priority ObjectPriority
        {
            get
            {
                // Lifted to the top priority while exploding; StateExplode calls UpdatePriority so
                // the change takes effect.
                if (m_fsm.IsInState((byte)States.Explode)) return PrioritySettings.Priority.Top;
                return base.ObjectPriority;
            }
        }

        public override void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            base.ProcessMessage(i_sender, i_messageType, i_param);

            switch ((MessageType)i_messageType)
            {
                case MessageType.DidDamage:
                    // Stun applies only when the damaged object is an Enemy, the type has a stun
                    // time, and the owning player is local.
                    if (i_sender is Enemy && m_settings.StunEnemyTime > 0f && Owner != null && ((Player)Owner).PlayerInfo.IsLocalPlayer)
                    {
                        ((Enemy)i_sender).Stun(m_settings.StunEnemyTime);
                    }
                    // Forwards the hit to the thrower.
                    if (Owner != null) 
                    {
                        SendMessage(Owner, (int)MessageType.DidDamage, null);
                    }
                    break;
            }
        }

        public override CollisionMask GetAttackBoxType()
        {
            // A grenade with no owner produces an attack box that collides with nothing.
            if (Owner != null)
            {
                CollisionMask mask = Owner.GetAttackBoxType();
                mask &= ~CollisionMask.NONE;  //grenades trump the knife
                return mask;
            }
            else return CollisionMask.NONE;
        }

        public override void AttackBoxCollided(GameObject2d i_attackee)
        {
            base.AttackBoxCollided(i_attackee);
            // Any attack-box hit also sets off the explosion.
            Kill();
        }

        public static Grenade Throw(GameObject2d owner, Vector3 position, Vector3 direction, GrenadeTypes grenadeType, MKDamageInfo dmg, bool sendOverNetwork = false, float gravity = 1)
        {
            // Spawn the object (pooling enabled)
            Grenade gren = GameObjectPoolManager.Singleton.SpawnObject("Objects\\Grenade", position, false, false) as Grenade;

            // The pool can return null; callers then get null back and nothing is set up.
            if (gren != null)
            {
                gren.Owner = owner as Character;
                gren.GrenadeType = grenadeType;
                gren.m_settings = GRENADE_SETTINGS[(int)grenadeType];
                gren.GravityFactor = gravity;
                // Starts the bounce speed at the gravity cap's vertical value, negated and scaled
                // by the gravity factor.
                gren.m_fSpeed = -PlayerSettings.GRAVITY_MAX.Y * gren.GravityFactor;
                gren.m_attackBoxDmgInfo = dmg;
                gren.BodyComponent.Displacement.Speed = direction;

                // Only the X part of the throw direction is added to the gravity cap, so the
                // horizontal speed cap equals the thrown horizontal speed.
                Vector3 horizontalSpeed = direction * Vector3.UnitX;
                gren.BodyComponent.Displacement.MaxSpeed = PlayerSettings.GRAVITY_MAX * gren.GravityFactor + horizontalSpeed;
                gren.BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL * gren.GravityFactor;

                // The state is set after the settings are copied because the Idle constructor
                // reads IdleAnimID and ExplodeTimer.
                gren.m_fsm.SetState((byte)States.Idle);

                // The packet is built from the fully set-up grenade, so it has to come last.
                if (sendOverNetwork && NetworkManagerBase.Singleton.IsConnected)
                {
                    NetworkManagerBase.Singleton.PacketMan.Write((byte)GamePacketType.ShootGrenade, new ShootGrenadeExtraInfo(gren), false);
                }
            }

            return gren;
        }

        /// <summary>
        /// Reverses the horizontal motion and scales it by the bounce ratio, taking the current
        /// horizontal cap as the starting value. For example, 200 with a ratio of 0.5 becomes -100.
        /// The current vertical speed is kept. The cap is then rebuilt so the new X speed stays
        /// within it.
        /// </summary>
        private void BounceOnX()
        {
            Vector3 speed = BodyComponent.Displacement.MaxSpeed;
            speed.X = speed.X * -m_settings.BounceRatio;
            speed.Y = BodyComponent.Displacement.Speed.Y;

            Vector3 horizontalSpeed = Vector3.UnitX * speed.X;

            BodyComponent.Displacement.Speed = speed;
            BodyComponent.Displacement.MaxSpeed = horizontalSpeed + PlayerSettings.GRAVITY_MAX * GravityFactor;
        }

        public void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)m_settings.IdleAnimID;
                    // An ExplodeTimer of 0 makes the grenade explode on the first tick it is at
                    // rest.
                    m_fExplodeDelay = m_settings.ExplodeTimer;

                    break;

                case FSM.StateStep.Tick:
                    if (BodyComponent.CollidingWithPlayfield && BodyComponent.Enabled)
                    {
                        if (BodyComponent.Displacement.Speed.X != 0)
                            Animator.HorizontalFlipped = BodyComponent.Displacement.Speed.X < 0;
                        // Wall hits are checked first, so in a frame that touches both a wall and
                        // the floor only the wall bounce runs.
                        if (BodyComponent.HasCollidedWithPlayfieldOnX)
                        {
                            BounceOnX(); 
                        }
                        else if (BodyComponent.HasCollidedWithPlayfieldOnY)
                        {
                            // For example, starting from -40 with ratio 0.5, floor hits give -20,
                            // -10 and -5, and at the fourth hit -5 is above -10, so the grenade
                            // freezes. With ratio 0 it rises at zero speed once and freezes on the
                            // next floor contact.
                            if (m_fSpeed > GRENADE_MIN_SPEED)
                            {
                                BodyComponent.Displacement.Enabled = false;
                                Animator.Paused = true;  //Frozen on the floor
                            }
                            else
                            {
                                //When bouncing on the floor, always reverses speed on Y
                                m_fSpeed *= m_settings.BounceRatio;
                                Vector3 speed = BodyComponent.Displacement.MaxSpeed;
                                speed.X *= m_settings.BounceRatio;
                                speed.Y = m_fSpeed;

                                Vector3 horizontalSpeed = Vector3.UnitX * speed.X;

                                BodyComponent.Displacement.Speed = speed;
                                BodyComponent.Displacement.MaxSpeed = horizontalSpeed + PlayerSettings.GRAVITY_MAX * GravityFactor;
                            }
                        }

                    }

                    // The delay keeps running in the air, so a grenade whose delay has run out
                    // explodes on the same tick it comes to rest.
                    m_fExplodeDelay -= i_fDeltaTime;
                    if (!BodyComponent.Displacement.Enabled && m_fExplodeDelay <= 0f)
                        Kill();

                    break;
            }
        }

        public void StateExplode(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                // The explosion animation is taken to be the entry right after the idle one, so
                // each idle animation must be followed by its explosion animation in the list.
                case FSM.StateStep.Constructor:
                    this.UpdatePriority();

                    //Stop the grenade
                    BodyComponent.Displacement.Enabled = false;
                    BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    BodyComponent.Displacement.Speed = Vector3.Zero;

                    //Play the explosion animation
                    Animator.CurrentAnimation = Animator.CurrentAnimation + 1;

                    // The sound is skipped when off screen, but the explosion still plays out.
                    if (IsVisibleOnScreen)
                        AudioManager.Singleton.PlaySound((int)m_settings.ExplodeSound);

                    break;

                case FSM.StateStep.Tick:
                    //When reaching the end of the explosion sequence, enter sleep mode.
                    if (Animator.Finished)
                        Active = false;
                    break;
            }
        }
    }
}
