/*
 * Pooled visual effects (explosion, smoke, hit, elemental, shock, blood and oil) are allocated and
 * spawned by type through the object pool. Each can carry a rigid body, so it can be thrown, fall
 * under gravity and bounce on the playfield. Spawn places an instance, Reset rearms its bounce
 * count, timers and body speed, Throw sets the launch speed and gravity limits, and Tick reacts to
 * playfield hits and decides when to Stop. The object and its body share one position: PostTick
 * and PostCollision copy the body's position back, and the Position setter pushes it to the body
 * again. An effect ends when its animation finishes or, with FlashOnStop, after blinking for
 * FlashDuration once its animation is paused.
 */
using System;
using System.ComponentModel;

using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Effects;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Physic;
using Paris.Engine.Scene;

using Microsoft.Xna.Framework;

using Paris.Game.Data;
using Paris.Engine.Audio;

using NLog;

namespace Paris.Game.Actor
{
    public class GameFX : FX, IObjectWithBodyComponent
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Each value is used as an index into FX_PROJECTS, so both must keep the same order and
        /// length.
        /// </summary>
        public enum Types
        {
            Explosion   = 0,
            Smoke       = 1,
            HitSolid    = 2,
            Elemental   = 3,
            Shock       = 4,
            Blood       = 5,
            Oil         = 6,
        }
        /// <summary>
        /// Pool keys, one per Types value, used for allocating, checking availability and spawning.
        /// </summary>
        private static readonly string[] FX_PROJECTS = new string[]
        {
            "FX\\ExplosionFX",
            "FX\\SmokeFX",
            "FX\\HitSolid",
            "FX\\ElementalFX",
            "FX\\ShockFX",
            "FX\\BloodFX",
            "FX\\OilFX"
        };

        private const float BOUNCING_MIN_SPEED = -10.0f;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Bounce percentage when hit the playfield")]
        public Vector2 BounceRatio { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Number of time allowed to bounce")]
        public int MaxBounceTimes { get; set; }

        public RigidBody BodyComponent { get; set; }

        /// <summary>
        /// Setting the position also moves the body so the two stay aligned, including when
        /// PostTick copies the body's position back.
        /// </summary>
        public override Vector3 Position
        {
            get { return base.Position; }
            set
            {
                base.Position = value;
                if (BodyComponent != null)
                    BodyComponent.Position = this.Position;
            }
        }

        /// <summary>
        /// Enabling or disabling the effect also turns the body's simulation on or off.
        /// </summary>
        public override bool Active
        {
            get { return base.Active; }
            set
            {
                base.Active = value;
                if (BodyComponent != null)
                    BodyComponent.Enabled = value;
            }
        }
        Rectangle m_collisionBox = Rectangle.Empty;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Collision box")]
        public Rectangle CollisionBox
        {
            get { return m_collisionBox; }
            // Outside the editor only Init creates the body, so a box assigned at runtime only
            // updates the rectangle of an existing body. CreateBody does nothing if a body already
            // exists or the box is empty.
            set
            {
                m_collisionBox = value;

                if (ContextManager.Singleton != null && ContextManager.Singleton.EditorMode) // can be null when opening a tile from the tilemap window in editor
                    CreateBody();

                if (BodyComponent != null)
                    BodyComponent.CollisionRect = value;
            }
        }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Tell if gravity applies to this FX.")]
        public bool HasGravity { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Tell if the game FX need to collide with playfield.")]
        public bool IsCollidingWithPlayfield { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("How much normal gravity need to be applied to the GameFX.")]
        public float GravityFactor { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Flash the animation when finishing.")]
        public bool FlashOnStop { get; set; }

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Class)]
        [Category("Class")]
        [Description("Time during which the .")]
        public float FlashDuration { get; set; }

        /// <summary>
        /// Bounces left before the body stops. Reset rearms it from MaxBounceTimes and each floor
        /// hit decrements it.
        /// </summary>
        private int mCurrentBounceCount = 0;
        /// <summary>
        /// -1 means no override, so GetRenderPriority falls back to the base value.
        /// SetPriorityOverride sets it and Reset clears it.
        /// </summary>
        private float mRenderPriority = -1.0f;
        /// <summary>
        /// Largest positive Y speed seen since the last bounce. The next rebound is scaled from
        /// this fall speed.
        /// </summary>
        private float mReboundSpeed;
        /// <summary>
        /// Remaining blink time, counted down from FlashDuration once the animator is paused.
        /// </summary>
        private float mTimer;

        public override float GetRenderPriority()
        {
            return mRenderPriority == -1.0f ? base.GetRenderPriority() : mRenderPriority;
        }

        #region LifeCycle

        /// <summary>
        /// With these defaults an effect has no gravity, no playfield collision, no bounces and no
        /// flash; class properties can override them.
        /// </summary>
        public GameFX()
            : base()
        {
            BounceRatio = 0.5f * Vector2.One;
            GravityFactor = 1.0f;
            HasGravity = false;
            IsCollidingWithPlayfield = false;
            MaxBounceTimes = 0;

            FlashOnStop = false;
            FlashDuration = 0.0f;
        }
        
        public static void AllocateFX(Types type, int count)
        {
            GameObjectPoolManager.Singleton.AddPool(FX_PROJECTS[(int)type], count);
        }

        public static bool Available(Types type)
        {
            return GameObjectPoolManager.Singleton.ObjectAvailable(FX_PROJECTS[(int)type]);
        }

        public static GameFX Spawn(Types type, Vector3 position)
        {
            return GameObjectPoolManager.Singleton.SpawnObject(
                                FX_PROJECTS[(int)type], position, false, false) as GameFX;
        }

        /// <summary>
        /// Places the effect at a random point inside the overlap of two boxes, such as an attack
        /// box and a vulnerability box.
        /// </summary>
        public static GameFX Spawn(Types type, Rectangle box1, Rectangle box2)
        {
            Rectangle overlap = Rectangle.Intersect(box1, box2);
            return Spawn(type, overlap.GetRandom().ToVector3());
        }

        /// <summary>
        /// An ElmType equal to ElementalType.Count marks damage with no element, so nothing spawns.
        /// The element's value picks the animation of the spawned effect and its sound from
        /// ItemData.ELEMENT_SND_ID. The sound plays only if the effect is on screen, and nothing
        /// happens when Spawn returns null.
        /// </summary>
        public static void SpawnElementalFX(MKDamageInfo dmg, Paris.Engine.GameObject2d attacker, Character victim)
        {
            if (victim == null)
                return;

            if (dmg.ElmType == ElementalType.Count)
                return;

            ElementalType elementType = dmg.ElmType;

            GameFX effect = Spawn(
                Types.Elemental,
                attacker.GetAttackBox(), victim.GetVulnerabilityBox());

            if (effect != null)
            {
                if (effect.IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound(ItemData.ELEMENT_SND_ID[(int)elementType]);

                effect.Animator.CurrentAnimation = (int)elementType;
            }
        }

        public override void Init()
        {
            base.Init();
            // The body is built here from the class CollisionBox, and only when that box is not
            // empty.
            CreateBody();
        }

        /// <summary>
        /// Returns a pooled effect to a fresh state. The body is re-enabled at the current position
        /// with zero speed, and the bounce count, rebound speed, flash timer, priority override and
        /// blinking are all restored.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            mCurrentBounceCount = 0;

            if (BodyComponent != null)
            {
                BodyComponent.Enabled = true;
                BodyComponent.FallThru = false;

                BodyComponent.Position = this.Position;
                BodyComponent.Displacement.Enabled = true;
                BodyComponent.Displacement.Speed = Vector3.Zero;
            }

            mRenderPriority = -1;
            mReboundSpeed = 0f;
            mTimer = FlashDuration;
            mCurrentBounceCount = MaxBounceTimes;
            this.Animator.BlinkType = AnimatedObject2d.BlinkTypes.None;

            // This only logs; Reset continues as normal.
            if (!FlashOnStop && !DieOnFinish)
            {
                log.Warn("GameFX doesn't die when animation is done and doesn't die when finished, this will probably result in a GameFX that will never disappear.");
            }
        }

        /// <summary>
        /// The impulse becomes the current speed and maxSpeed becomes the cap. With gravity, only
        /// the X cap is kept from maxSpeed. The player gravity cap and acceleration, scaled by
        /// GravityFactor, are then added to it and set; a factor of 0.5 halves both. Does nothing
        /// without a body.
        /// </summary>
        public virtual void Throw(Vector3 impulse, Vector3 maxSpeed)
        {
            if (BodyComponent != null)
            {
                BodyComponent.Displacement.Speed = impulse;
                BodyComponent.Displacement.MaxSpeed = maxSpeed;

                if (HasGravity)
                {
                    Vector3 maxSpeedX = BodyComponent.Displacement.MaxSpeed.X * Vector3.UnitX;
                    mReboundSpeed = 0f;

                    BodyComponent.Displacement.MaxSpeed = maxSpeedX + 
                        PlayerSettings.GRAVITY_MAX * GravityFactor;
                    BodyComponent.Displacement.Acceleration = 
                        PlayerSettings.GRAVITY_ACCEL * GravityFactor;
                }
            }
        }

        /// <summary>
        /// IsCollidingWithPlayfield is read only here, so changing it after the body exists does
        /// not change the collision masks.
        /// </summary>
        protected virtual void CreateBody()
        {
            if (!CollisionBox.IsEmpty && BodyComponent == null)
            {
                BodyComponent = new RigidBody(this, CollisionBox);
                BodyComponent.Position = this.Position;

                if (this.IsCollidingWithPlayfield)
                {
                    BodyComponent.CollideWith = CollisionMask.PLAYFIELD;
                    BodyComponent.CollideWithTiles = PlayfieldMask.PHYSICALS;
                }
            }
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

        #endregion LifeCycle

        public void SetPriorityOverride(float priority)
        {
            mRenderPriority = priority;
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            if (BodyComponent != null)
            {
                // Tracks the peak fall speed (positive Y) between bounces, so the rebound height
                // follows how fast the effect came down.
                if (BodyComponent.Displacement.Speed.Y > mReboundSpeed)
                    mReboundSpeed = BodyComponent.Displacement.Speed.Y;

                if (BodyComponent.Enabled && HasGravity && this.IsCollidingWithPlayfield)
                {
                    // Flips to face the direction of travel; an X speed of zero keeps the last
                    // facing.
                    if (BodyComponent.Displacement.Speed.X != 0)
                    {
                        Animator.HorizontalFlipped = BodyComponent.Displacement.Speed.X > 0;
                    }

                    if (BodyComponent.HasCollidedWithPlayfieldOnX)
                    {
                        // random falls in about -0.05..0.05, so the factor varies about 5% around
                        // BounceRatio.X; a ratio of 0.5 with random 0.03 gives 0.515.
                        float random = (float)ParisMath.GetRandom(-5, 5) / 100.0f;
                        float bounce = BounceRatio.X * random + BounceRatio.X;

                        // The reversed X speed comes from the X cap, not the current speed. The
                        // new cap takes that negative value so the clamp matches the new
                        // direction, and the Y speed is kept.
                        Vector3 newSpeed = BodyComponent.Displacement.MaxSpeed;
                        newSpeed.X *= -bounce;
                        newSpeed.Y = BodyComponent.Displacement.Speed.Y;
                        Vector3 newMaxSpeed = newSpeed.X * Vector3.UnitX;

                        BodyComponent.Displacement.Speed = newSpeed;
                        BodyComponent.Displacement.MaxSpeed = newMaxSpeed +
                            PlayerSettings.GRAVITY_MAX * GravityFactor;
                    }
                    else if (BodyComponent.HasCollidedWithPlayfieldOnY)
                    {
                        // Counts down from MaxBounceTimes; reaching zero ends the motion.
                        mCurrentBounceCount--;

                        //Bounce dies off quickly
                        if (mCurrentBounceCount == 0)
                        {
                            // The body stops and the animation freezes. Stop is called now unless
                            // the effect should blink first, in which case the FlashOnStop branch
                            // below ends it later.
                            BodyComponent.Enabled = false;
                            Animator.Paused = true;

                            if (!FlashOnStop || DieOnFinish)
                                Stop();
                        }
                        //Bounce keeps up a bit
                        else
                        {

                            // Example: a peak fall speed of 300 with BounceRatio.Y 0.5 and random
                            // 0 gives a rebound of 150, applied as a speed of -150. The rebound is
                            // never faster upward than GRAVITY_MAX.Y. The X speed becomes the X
                            // cap times BounceRatio.X, so each bounce also loses horizontal speed.
                            float random = (float)ParisMath.GetRandom(-5, 5) / 100.0f;
                            float reboundWithRandom = BounceRatio.Y * random + BounceRatio.Y;

                            mReboundSpeed *= reboundWithRandom; // percentage
                            
                            Vector3 newSpeed = BodyComponent.Displacement.MaxSpeed;
                            newSpeed.X *= BounceRatio.X;
                            newSpeed.Y = Math.Max(-mReboundSpeed, -PlayerSettings.GRAVITY_MAX.Y);
                            Vector3 newMaxSpeed = newSpeed.X * Vector3.UnitX;

                            BodyComponent.Displacement.Speed = newSpeed;
                            BodyComponent.Displacement.MaxSpeed = newMaxSpeed +
                                PlayerSettings.GRAVITY_MAX * GravityFactor;

                            // Cleared so the next peak is measured from this bounce.
                            mReboundSpeed = 0f;
                        }
                    }
                }
            }

            // Blinking starts only once the animator is paused. The blink interval shrinks
            // linearly from 0.15 toward 0 as mTimer runs down, so blinking speeds up before Stop;
            // with FlashDuration 1 and 0.5 left it is 0.075.
            if (FlashOnStop)
            {
                if (Animator.Paused)
                {
                    mTimer -= i_fDeltaTime;
                    if (Animator.BlinkType != AnimatedObject2d.BlinkTypes.ColorSwap)
                        Animator.BlinkType = AnimatedObject2d.BlinkTypes.ColorSwap;
                    Animator.BlinkTime = 0.15f * mTimer / FlashDuration;

                    // Blinking effect
                    if (mTimer < 0f)
                        this.Stop();
                }
            }
            else if (Animator.Finished)
            {
                // Without FlashOnStop the effect ends as soon as its animation finishes.
                this.Stop();
            }
        }

        /// <summary>
        /// The body's simulation drives placement. Copying its position back through the Position
        /// setter also writes it to the body, so both stay equal.
        /// </summary>
        public override void PostTick(float i_fDeltaTime)
        {
            base.PostTick(i_fDeltaTime);

            if (BodyComponent != null)
            {
                this.Position = BodyComponent.Position;
            }
        }

        public override void PostCollision(RigidBody i_contact)
        {
            base.PostCollision(i_contact);

            this.Position = BodyComponent.Position;
        }

        /// <summary>
        /// Frames 2 pixels wide or less get a 10 by 10 zone so the object still has an area to
        /// select.
        /// </summary>
        public override Rectangle GetSelectionZone()
        {
            Rectangle rect = this.Animator.GetCurrentFrameRect(true);
            if (rect.Width <= 2)
            {
                rect.Width = 10;
                rect.Height = 10;
            }
            return rect;
        }
    }
}
