/*
 * Drives a pooled enemy projectile that a boss fires. The projectile is a missile, bone, flying or
 * walking puppy, or laser, and each type's animation, start state, speed and death effects come
 * from one table. Spawn takes an object from the pool and calls SetType, which reads the table row
 * for that type and enters its start state. The FSM states then move the body until a wall, the
 * floor, a player hit, a knife deflection or 450 units of travel leads to Die. Die either spawns
 * an explosion effect and deactivates the projectile at once, or plays a local animation in the
 * Dead state, which deactivates it when that animation ends.
 */
using Microsoft.Xna.Framework;

using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Messaging;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.AnimationData;
using Paris.Game.Data;
using Paris.System.FSM;
using Paris.Damage;

namespace Paris.Game.Actor
{
    public class MetalWolfProjectile : Actor2d, Paris.Game.Actor.Projectiles.IDeflectable
    {
               /// <summary>
               /// Pool key that Allocate and Spawn both use, so both calls refer to the same pool.
               /// </summary>
               private static readonly string METALWOLF_ACTOR_PROJECT =
            "Bullets\\MetalWolfProjectile";
        /// <summary>
        /// The byte values of this enum are the FSM state ids used in SetState and ChangeState.
        /// AddStates registers the handlers in the same order.
        /// </summary>
        protected enum MetalWolfProjectileStates
        {
            Fly = (byte)0,
            Fall,
            Walk,
            Appear,
            Dead,
            Count,
            Custom = Count
        };

        /// <summary>
        /// One row of per-type settings. Speed is the launch speed before it is turned toward the
        /// shooting side. An ExplodeAnimation of 0 keeps the explosion effect's own animation when
        /// UseExplosionFX is set.
        /// </summary>
        private class Info
        {
            public MetalwolfbulletAnimList Animation;
            public MetalWolfProjectileStates State;
            public Vector3 Speed;
            public bool Deflectable = false;
            public bool DieOnHit = true;
            public bool UseExplosionFX = false;
            public int ExplodeAnimation = 0;
            public int DisapearAnimation = 0;
        }

        /// <summary>
        /// Each value is used as an index into PROJECTILE_INFO, so the order of this enum and of
        /// the table rows must match.
        /// </summary>
        public enum Types
        {
            Missile,
            Bone,
            FlyingPuppy,
            WalkingPuppy,
            Laser,
            Count
        }

        /// <summary>
        /// Has one row for each Types value before Count, in enum order. The two puppy rows differ
        /// only in start state: Fly keeps a flying puppy level, and Fall drops a walking puppy to
        /// the ground so it can walk. The laser starts in Appear, passes through players because
        /// DieOnHit is false, and only disappears.
        /// </summary>
        private static readonly MetalWolfProjectile.Info[] PROJECTILE_INFO = new MetalWolfProjectile.Info[] 
        {
            new MetalWolfProjectile.Info{ Animation=MetalwolfbulletAnimList.ProjectileMissile,   State=MetalWolfProjectileStates.Fly,  Speed=new Vector3(140, -10f,0), ExplodeAnimation=1, UseExplosionFX=true},
            new MetalWolfProjectile.Info{ Animation=MetalwolfbulletAnimList.ProjectileBone,  State=MetalWolfProjectileStates.Fall,  Speed=new Vector3(200, -500,0), ExplodeAnimation=1, UseExplosionFX=true},
            new MetalWolfProjectile.Info{ Animation=MetalwolfbulletAnimList.ProjectilePuppyA,  State=MetalWolfProjectileStates.Fly,   Speed=new Vector3(100, 0,0), Deflectable=true, ExplodeAnimation=8, DisapearAnimation=7},
            new MetalWolfProjectile.Info{ Animation=MetalwolfbulletAnimList.ProjectilePuppyA,  State=MetalWolfProjectileStates.Fall,  Speed=new Vector3(100, 0,0), Deflectable=true, ExplodeAnimation=8, DisapearAnimation=7},
            new MetalWolfProjectile.Info{ Animation=MetalwolfbulletAnimList.LaserProjectileAppear, State=MetalWolfProjectileStates.Appear,Speed=new Vector3(360, 0,0), DieOnHit=false, DisapearAnimation=6}
        };

        /// <summary>
        /// Sum of the lengths of the per-tick displacements. Tick compares it against 450.
        /// </summary>
        private float                   mTravelledDistance = 0f;    
        private Types                   mBulletType        = 0;
        private Info                    mInfo              = null;
        /// <summary>
        /// Set by the first successful Deflect. It blocks later deflections and stops a deflected
        /// walking puppy from walking after it lands.
        /// </summary>
        private bool                    mDeflected         = false;

        /// <summary>
        /// Registers count pooled instances under the projectile's pool key so that Spawn has
        /// objects to hand out.
        /// </summary>
        public static void Allocate(int count)
        {
            GameObjectPoolManager.Singleton.AddPool(METALWOLF_ACTOR_PROJECT, count);
        }

        /// <summary>
        /// The pooled object is cast with as and then used at once, so the pool under this key must
        /// hold MetalWolfProjectile instances. SetType must run before the first tick because Die
        /// and the states read mInfo.
        /// </summary>
        public static MetalWolfProjectile Spawn(Vector3 pos, Types bulletTypes, MKDamageInfo dmg, bool shootRight)
        {
            MetalWolfProjectile bullet = GameObjectPoolManager.Singleton.SpawnObject(
                METALWOLF_ACTOR_PROJECT, pos, false, false)  as MetalWolfProjectile;       
            bullet.SetType(bulletTypes, shootRight, dmg);
            return bullet;
        }

        public override void Init()
        {
            // Reserves the single explosion effect only on the first Init, so a pooled projectile
            // that is set up again does not allocate more.
            if (!Initialized)
            {
                GameFX.AllocateFX(GameFX.Types.Explosion, 1);
            }
            base.Init();
        }
        
        /// <summary>
        /// Registration order follows MetalWolfProjectileStates: Fly, Fall, Walk, Appear, Dead.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateFly));
            m_fsm.AddState(new FSM.State(StateFall));
            m_fsm.AddState(new FSM.State(StateWalk));
            m_fsm.AddState(new FSM.State(StateAppear));
            m_fsm.AddState(new FSM.State(StateDead));
        }

        /// <summary>
        /// The projectile's body collides only with players, and it registers itself with the enemy
        /// collision type.
        /// </summary>
        public override void CreateBody()
        {
            base.CreateBody();
            if (BodyComponent != null)
            {
                BodyComponent.CollideWithTiles = PlayfieldMask.PHYSICALS | PlayfieldMask.PHYSICALS;
                BodyComponent.CollideWith = CollisionMask.PLAYER;
                BodyComponent.CollisionType = CollisionMask.ENEMY;
            }
        }

        /// <summary>
        /// Clears the travel distance and the deflect flag for the next pooled use. mInfo and
        /// mBulletType are replaced in SetType.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            mTravelledDistance = 0f;
            mDeflected = false;
        }
        
        /// <summary>
        /// Runs through one of three paths. Types with UseExplosionFX spawn a separate explosion
        /// and deactivate at once, whatever exploding says. Otherwise exploding plays
        /// ExplodeAnimation on the projectile itself, and a false value plays DisapearAnimation.
        /// Both of those paths go to Dead, which removes the projectile when the animation
        /// finishes.
        /// </summary>
        private void Die(bool exploding)
        {
            // Stops a second call, such as a wall hit during the death animation, from restarting
            // the death animation.
            if (m_fsm.IsInState((byte)MetalWolfProjectileStates.Dead)) return;
            
            // Only the bone plays the explosion sound, and only when it is visible on screen.
            if (mBulletType == Types.Bone && IsVisibleOnScreen)
                AudioManager.Singleton.PlaySound((int)SndID.Explosion);

            if (exploding || mInfo.UseExplosionFX)
            {
                if (mInfo.UseExplosionFX)
                {
                    GameFX fx = GameFX.Spawn(GameFX.Types.Explosion, Position);
                    if (mInfo.ExplodeAnimation != 0) fx.Animator.CurrentAnimation = mInfo.ExplodeAnimation;
                    // This path skips the Dead state, so the projectile disappears in the same
                    // frame as the explosion appears.
                    Active = false;
                }
                else
                {
                    Animator.CurrentAnimation = mInfo.ExplodeAnimation;
                    m_fsm.ChangeState((byte)MetalWolfProjectileStates.Dead);                    
                }
            }
            else
            {
                Animator.CurrentAnimation = mInfo.DisapearAnimation;
                m_fsm.ChangeState((byte)MetalWolfProjectileStates.Dead);                      
            }
        }

        /// <summary>
        /// When a player is hit, the projectile explodes unless the row's DieOnHit is false. For
        /// the laser that means it keeps going through players.
        /// </summary>
        public override void AttackBoxCollided(GameObject2d i_attackee)
        {
            base.AttackBoxCollided(i_attackee);
            if (i_attackee is Player && mInfo.DieOnHit) Die(true);
        }

        public override CollisionMask GetAttackBoxType()
        {
            return CollisionMask.PLAYER;
        }

        public override CollisionMask GetVulnerabilityType()
        {
            return CollisionMask.ENEMY;
        }

        public override GameRenderPriority.GamePriority GamePriority
        {
            get
            {
                return GameRenderPriority.GamePriority.EnemyProjectile;
            }
        }

        /// <summary>
        /// Travel distance counts the actual displacement, so a projectile that stands still adds
        /// nothing. The 450-unit cap ends projectiles that never hit a wall or the floor. Die's
        /// Dead-state guard keeps later ticks over the cap from restarting the death.
        /// </summary>
        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            mTravelledDistance += BodyComponent.PreviousDisplacement.Length();
            if (mTravelledDistance > 450f)
            {
                Die(false);
            }
        }

        /// <summary>
        /// When the base accepts the hit, its DamageID is recorded so the same hit is not handled
        /// twice. A DeflectKnife message is then sent back to the attacker, and the projectile
        /// itself is not killed here.
        /// </summary>
        public override bool DoDamage(GameObject2d hurtFrom, DamageInfo dmg)
        {
            if (!base.DoDamage(hurtFrom, dmg))
                return false;

            base.AddHitToProcessed(dmg.DamageID);
            SendMessage(hurtFrom, (int)MessageType.DeflectKnife, null);

            return true;
        }

        /// <summary>
        /// The animation is set before CollisionBox is read, so the box comes from the new
        /// animation's first frame. The table speed goes through ParisMath.InvertFacing with the
        /// shooting direction, and the sprite is flipped when shooting left. The row's start state
        /// is entered last, after speed and animation are in place, because its constructor reads
        /// MaxSpeed.
        /// </summary>
        private void  SetType(Types bullettype,bool shootright, MKDamageInfo dmg)
        {
            mInfo = PROJECTILE_INFO[(int)bullettype];

            mBulletType                        = bullettype;
            Animator.CurrentAnimation          = (int)mInfo.Animation;
            Animator.HorizontalFlipped         = !shootright;
            BodyComponent.Displacement.MaxSpeed= ParisMath.InvertFacing(mInfo.Speed, shootright);
            CollisionBox                       = Animator.CurrentFrame.VulnerabilityBox;

            m_attackBoxDmgInfo                 = dmg;
            m_fsm.SetState((byte)mInfo.State);
        }

        public bool IsFriendly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True only for the two puppy rows in PROJECTILE_INFO.
        /// </summary>
        public bool KnifeCanDeflect
        {
            get
            {
                return mInfo.Deflectable;
            }
        }

        /// <summary>
        /// Takes effect once and only for deflectable types. It reverses the horizontal part of
        /// MaxSpeed, sets the vertical part to -300, and resets playfield collision. It then
        /// restores the PuppyA animation, which a walking puppy has swapped for PuppyB. Last it
        /// enters Fall, whose constructor turns that velocity into a gravity arc, and because
        /// mDeflected is set, landing ends in Die rather than Walk.
        /// </summary>
        public void Deflect(float angle)
        {
            if (KnifeCanDeflect && !mDeflected)
            {
                mDeflected = true;
                Vector3 vel = BodyComponent.Displacement.MaxSpeed;
                vel = ParisMath.InvertX(vel);
                vel.Y = -300;
                BodyComponent.Displacement.MaxSpeed = vel;
                BodyComponent.ResetPlayfieldCollision();
                if (Animator.CurrentAnimation != (int)MetalwolfbulletAnimList.ProjectilePuppyA)
                    Animator.CurrentAnimation = (int)MetalwolfbulletAnimList.ProjectilePuppyA;
                m_fsm.ChangeState((byte)MetalWolfProjectileStates.Fall);
            }
        }

        /// <summary>
        /// Deflection with no angle given uses 135.
        /// </summary>
        public void Deflect()
        {
            Deflect(135f);
        }

        /// <summary>
        /// Removes the projectile with the disappear path, or with the explosion path for types
        /// that use UseExplosionFX.
        /// </summary>
        public void Kill()
        {
            Die(false);
        }

        /// <summary>
        /// Used by the laser only. It holds the laser in place while the appear animation plays,
        /// then switches to the next animation id and starts Fly.
        /// </summary>
        public void StateAppear(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                //-------------------------------------------------------------------------------
                case FSM.StateStep.Constructor:
                //-------------------------------------------------------------------------------
                    BodyComponent.Displacement.MaxSpeed = Vector3.Zero;
                    BodyComponent.Displacement.Acceleration = Vector3.Zero;
              
                    break;
                //-------------------------------------------------------------------------------
                case FSM.StateStep.Tick:
                //-------------------------------------------------------------------------------                    
                    if (Animator.Finished)
                    { 
                        // Depends on the flight animation directly following LaserProjectileAppear
                        // in the animation list.
                        Animator.CurrentAnimation++;
                        m_fsm.ChangeState((byte)MetalWolfProjectileStates.Fly);
                    }
                    break;
                // Restores the table speed turned toward the current facing, which Fly's
                // constructor copies into Speed. It also replaces the collision box with the
                // frame's attack box flipped for facing and invalidates the cached collisions so
                // the new box is used.
                case FSM.StateStep.Destructor:
                    BodyComponent.Displacement.MaxSpeed =
                        ParisMath.InvertFacing(mInfo.Speed, IsFacingRight);
                    CollisionBox = ParisMath.Flip(Animator.CurrentFrame.AttackBox, IsFacingRight);
                    Scene2d.Active.CollisionManager.InvalidateCollisionCache(this);

                    break;
            }
        }

        /// <summary>
        /// Straight flight at constant velocity: Speed is set to MaxSpeed and acceleration is zero.
        /// A horizontal wall hit makes the projectile disappear.
        /// </summary>
        public void StateFly(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {         
                    //-------------------------------------------------------------------------------
                case FSM.StateStep.Constructor:
                    //-------------------------------------------------------------------------------
                    BodyComponent.Displacement.Speed        = BodyComponent.Displacement.MaxSpeed;
                    BodyComponent.Displacement.Acceleration = Vector3.Zero;
              
                    break;
                //-------------------------------------------------------------------------------
                case FSM.StateStep.Tick:
                //-------------------------------------------------------------------------------
                     if (BodyComponent.HasCollidedWithPlayfieldOnX)
                     {
                         Die(false);
                     }
                    break;
                case FSM.StateStep.Destructor:
                   
                    break;
            }
        }
        /// <summary>
        /// Gravity arc. The current MaxSpeed becomes the launch speed, and MaxSpeed keeps only its
        /// X part with the gravity limit on Y. For example, a bone's (200, -500, 0) launches at
        /// that speed with MaxSpeed (200, GRAVITY_MAX, 0) and accelerates by GRAVITY_ACCEL.
        /// </summary>
        public void StateFall(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                //-------------------------------------------------------------------------------
                case FSM.StateStep.Constructor:
                //-------------------------------------------------------------------------------
                    Vector3 speed = BodyComponent.Displacement.MaxSpeed;
                    BodyComponent.Displacement.Speed        = speed;
                    // The component-wise product with UnitX zeroes the Y and Z parts of speed
                    // before the gravity cap is added on Y.
                    BodyComponent.Displacement.MaxSpeed     = Vector3.UnitY * PlayerSettings.GRAVITY_MAX + speed * Vector3.UnitX;
                    BodyComponent.Displacement.Acceleration = PlayerSettings.GRAVITY_ACCEL; 

                    break;
                //-------------------------------------------------------------------------------
                case FSM.StateStep.Tick:
                    //-------------------------------------------------------------------------------
                    if (BodyComponent.HasCollidedWithPlayfieldOnY)
                     {
                         // An undeflected walking puppy starts walking when it reaches the ground.
                         // Any other falling projectile, including a deflected puppy, disappears.
                         if (mBulletType == Types.WalkingPuppy && !mDeflected)
                             m_fsm.ChangeState((byte)MetalWolfProjectileStates.Walk);
                         else
                            Die(false);
                     }
                    break;
                case FSM.StateStep.Destructor:

                    break;
            }
        }
        /// <summary>
        /// Ground movement for the walking puppy. It switches to the PuppyB animation and uses that
        /// frame's attack box as its collision box, and a horizontal wall hit makes it disappear.
        /// </summary>
        public void StateWalk(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                //-------------------------------------------------------------------------------
                case FSM.StateStep.Constructor:
                    //-------------------------------------------------------------------------------
                    Animator.CurrentAnimation = (int)MetalwolfbulletAnimList.ProjectilePuppyB;
                    CollisionBox = Animator.CurrentFrame.AttackBox;
                   

                    break;
                //-------------------------------------------------------------------------------
                case FSM.StateStep.Tick:
                    //-------------------------------------------------------------------------------
                    if (BodyComponent.HasCollidedWithPlayfieldOnX)
                    {
                        Die(false);
                    }

                    break;
                case FSM.StateStep.Destructor:

                    break;
            }
        }
    
        /// <summary>
        /// Stops all motion so the explode or disappear animation plays in place. The projectile is
        /// deactivated only when that animation finishes.
        /// </summary>
        public void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                   //-------------------------------------------------------------------------------
                    case FSM.StateStep.Constructor:
                    //-------------------------------------------------------------------------------
                    BodyComponent.Displacement.MaxSpeed     = Vector3.Zero;
                    BodyComponent.Displacement.Acceleration = Vector3.Zero;

                    break;
                //-------------------------------------------------------------------------------
                 case FSM.StateStep.Tick:
                //-------------------------------------------------------------------------------
                    if (Animator.Finished)
                    {

                        Active = false;
                    }
                    break;
                case FSM.StateStep.Destructor:

                    break;
            }
        }

    }
}
