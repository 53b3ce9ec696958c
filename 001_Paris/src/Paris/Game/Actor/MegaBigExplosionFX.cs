/*
 * A large explosion scatters small smoke, explosion or blood effects over a zone, then ends in one
 * BigExplosionFX and a strong camera shake. It is spawned either with a countdown, or linked to an
 * overlay animation. When linked, it follows the overlay, flashes the screen on listed frames and
 * explodes when the overlay reaches a given frame. A one-state FSM runs the sequence: the Spawn
 * methods fill the fields and enter state 0, and StateExplode's constructor step arms the timers
 * from TimeToExplode. The zone is stored relative to the position, so Zone moves with the object.
 */
using System;
using System.Collections.Generic;
using Paris.Engine;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.Scene;
using Paris.System.FSM;
using Microsoft.Xna.Framework;
using Paris.Engine.Audio;

namespace Paris.Game.Actor
{
    public class MegaBigExplosionFX : Paris.Engine.GameObject2d
    {
        #region Properties

        /// <summary>
        /// mZone is stored relative to Position; this offsets it by the current Position to give
        /// world coordinates.
        /// </summary>
        public Rectangle Zone
        {
            get { return ParisMath.OffsetExt(mZone, Position); }
        }

        public float TimeToExplode { get; private set; }
        public BigExplosionFX.Patterns FinalExplosionPattern { get; private set; }

        public bool BloodExplosion { get; set; }

        public float RenderPriority { get; set; }

        public Vector3 Offset { get; set; }

        #endregion

        #region Member Variables

        /// <summary>
        /// Countdown to the final explosion; it only decreases when no overlay is linked.
        /// </summary>
        private float mTimer;
        /// <summary>
        /// Time until the next small effect. It starts at 0, so the first small effect spawns on
        /// the first tick.
        /// </summary>
        private float mSmallExplosionTimer;
        /// <summary>
        /// Makes the spawns alternate between smoke and explosion, and helps pick which side of the
        /// overlay each explosion is drawn on.
        /// </summary>
        private Boolean mLastFxWasSmoke = false;
        private Boolean mLastFxWasOver = false;

        /// <summary>
        /// Animation the explosion is tied to; null means timer mode.
        /// </summary>
        private AnimatedObject2d mOverlay;

        /// <summary>
        /// Overlay frame at which the final explosion triggers.
        /// </summary>
        private int mFrametoEnd;

        /// <summary>
        /// Index into mFlashFrames of the active flash, or Int32.MaxValue when no entry matched.
        /// </summary>
        private int mDeathSequenceId;

        List<Boss.DieSequenceFlashFrame> mFlashFrames;

        private Rectangle mZone;

        #endregion Member Variables

        private FSM mFSM = new FSM();

        #region LifeCycle

        public MegaBigExplosionFX()
            : base()
        {
            BloodExplosion = false;
            TimeToExplode = 0;
            FinalExplosionPattern = BigExplosionFX.Patterns.Pattern1;
        }

        /// <summary>
        /// Also allocates the same number of BigExplosionFX instances for the final blasts.
        /// </summary>
        public static void AllocateInstances(int count)
        {
            GameObjectPoolManager.Singleton.AddPool("FX\\MegaBigExplosionFX", count);
            BigExplosionFX.AllocateInstances(count);
        }

        /// <summary>
        /// Timer mode places the object at the zone's center, so the local zone is centered on it.
        /// Overlay and flash frames are cleared, so only the countdown ends the sequence.
        /// </summary>
        public static MegaBigExplosionFX SpawnWithTimer(Rectangle explosionZone, float time, 
            BigExplosionFX.Patterns pattern)
        {
            MegaBigExplosionFX explosion = GameObjectPoolManager.Singleton.SpawnObject("FX\\MegaBigExplosionFX",
                explosionZone.Center.ToVector3(), false, false) as MegaBigExplosionFX;

            explosion.Offset = Vector3.Zero;
            explosion.Position = explosionZone.Center.ToVector3();
            explosion.mZone = ParisMath.OffsetExt(explosionZone, -explosion.Position2D);
            explosion.TimeToExplode = time;
            explosion.FinalExplosionPattern = pattern;
            explosion.mOverlay = null;
            explosion.mFlashFrames = null;
            explosion.mFrametoEnd = 0;
            explosion.BloodExplosion = false;
            // Explode state
            explosion.mFSM.SetState(0);
            
            
            return explosion;
        }

        /// <summary>
        /// Animation mode takes TimeToExplode from the overlay's animation time up to
        /// frameToExplode. The zone is the current frame rectangle relative to the overlay's
        /// position.
        /// </summary>
        public static MegaBigExplosionFX SpawnWithActor(AnimatedObject2d overlay, int frameToExplode,
            List<Boss.DieSequenceFlashFrame> frames, BigExplosionFX.Patterns pattern)
        {
            Rectangle bounds = overlay.GetCurrentFrameRect(true);
            MegaBigExplosionFX explosion = GameObjectPoolManager.Singleton.SpawnObject("FX\\MegaBigExplosionFX",
                bounds.Center.ToVector3(), false, false) as MegaBigExplosionFX;

            explosion.Offset = Vector3.Zero;
            explosion.mOverlay = overlay;
            explosion.mFlashFrames = frames;
            explosion.mFrametoEnd = frameToExplode;
            explosion.FinalExplosionPattern = pattern;
            explosion.Position2D = overlay.Position2D;
            explosion.BloodExplosion = false;
            explosion.mZone = ParisMath.OffsetExt(bounds, -overlay.Position2D);
            explosion.TimeToExplode = overlay.GetAnimationDuration(overlay.CurrentAnimation, frameToExplode);
            // Explode state
            explosion.mFSM.SetState(0);
            return explosion;
        }

        public static MegaBigExplosionFX SpawnWithActor(Actor2d overlay, int frameToExplode, 
            List<Boss.DieSequenceFlashFrame> frames, BigExplosionFX.Patterns pattern)
        {
            // For actors, the zone, position and render priority come from the actor instead.
            // Small effects then spread over its collision rectangle and can be layered in front
            // of or behind it.
            MegaBigExplosionFX mbfx = SpawnWithActor(overlay.Animator, frameToExplode, frames, pattern);

            if (mbfx != null)
            {
                mbfx.mZone = overlay.BodyComponent.CollisionRect;
                mbfx.Position = overlay.Position;
                mbfx.RenderPriority = overlay.GetRenderPriority();
            }
            return mbfx;
        }

        public override void Init()
        {
            // The state is added only on first initialization, so reused pooled instances do not
            // register it twice. Its index 0 is what the Spawn methods pass to SetState.
            mFSM.Init();

            if (!Initialized)
            {
                mFSM.AddState(new FSM.State(StateExplode));
            }
            // Makes sure the small effects spawned by StateExplode have pools.
            GameFX.AllocateFX(GameFX.Types.Explosion, 10);
            GameFX.AllocateFX(GameFX.Types.Smoke, 10);

            base.Init();
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            mFSM.Tick(i_fDeltaTime);
        }

        public override void Uninit()
        {
            base.Uninit();
            mFSM.Uninit();
        }

        #endregion LifeCycle

        /// <summary>
        /// The screen flash is cleared on every overlay frame change and set again only when the
        /// new frame is listed, using the first matching entry. Both Spawn paths set mFlashFrames
        /// and mOverlay together, so mOverlay is non-null here.
        /// </summary>
        private void UpdateScreenFlash()
        {
            // Screen Flash
            if (mFlashFrames != null)
            {
                // Let's check if an overlay is attached to the death animation
                if (mOverlay.HasJustChangedFrame)
                {
                    Scene2d.Active.FlashColor = Scene2d.SCENE2D_FLASH_OFF;
                    int frameId = mOverlay.CurrentFrameID;

                    // Let's reset the flash id
                    mDeathSequenceId = Int32.MaxValue;
                    for (int i = 0; i < mFlashFrames.Count; ++i)
                    {
                        if (frameId == mFlashFrames[i].FrameID)
                        {
                            mDeathSequenceId = i;

                            Scene2d.Active.FlashColor = mFlashFrames[mDeathSequenceId].FlashColor;
                            break;
                        }
                    }
                }
            }
        }

        #region FSM

        public void StateExplode(FSM.StateStep stateStep, float deltaTime)
        {
            // shake, then explode
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    mTimer = TimeToExplode;
                    mSmallExplosionTimer = 0;
                    mLastFxWasSmoke = false;
                    mLastFxWasOver = false;
                    break;

                case FSM.StateStep.Tick:
                    // Linked mode does not count down. The explosion follows the overlay and waits
                    // for its frame instead.
                    bool isLinkedToAnimation = (mOverlay != null);
                    if (!isLinkedToAnimation)
                        mTimer -= deltaTime;
                    else
                        Position2D = mOverlay.Position2D;
                    mSmallExplosionTimer -= deltaTime;

                    UpdateScreenFlash();

                    // Final step: spawns the big explosion at the zone center plus Offset, shakes
                    // the camera around this object and deactivates. Clearing mOverlay ends any
                    // further use of the overlay.
                    if (mTimer < 0 || 
                        (isLinkedToAnimation && mOverlay.CurrentFrameID >= mFrametoEnd))
                    {
                        BigExplosionFX.Spawn(Zone.Center.ToVector3() + Offset, FinalExplosionPattern);
                        Scene2d.Active.ApplyGeneralCameraShakeInRange(Position2D, 800f,
                                                                           new Vector2(0, 15f), 0.7f);
                        Active = false;
                        mOverlay = null;
                    }
                    else if (mSmallExplosionTimer < 0)
                    {

                        // Spawn a smoke, explosion or blood fx
                        GameFX.Types type = this.BloodExplosion ? GameFX.Types.Blood : mLastFxWasSmoke ? GameFX.Types.Explosion : GameFX.Types.Smoke;

                        // Blood mode always uses blood effects; otherwise the types alternate,
                        // starting with smoke. When no instance of the type is free, the timer
                        // stays negative and spawning retries on the next tick.
                        if (GameFX.Available(type))
                        {
                            Vector3 position = ParisMath.GetRandom(Zone).ToVector3() + Offset;
                            GameFX mExplosion = GameFX.Spawn(type, position);

                            // Blood effects use animation 4. Explosions use animation 1 only when
                            // GetRandom(0,5) returns 0, and animation 0 otherwise.
                            if (this.BloodExplosion)
                                mExplosion.Animator.CurrentAnimation = 4;
                            else if (mLastFxWasSmoke)
                            {
                                mExplosion.Animator.CurrentAnimation = ParisMath.GetRandom(0, 5) == 0 ? 1 : 0;
                            }

                            // With an overlay, smoke is always drawn 0.05 below RenderPriority.
                            // Explosions alternate 0.05 above and below it, starting above.
                            if (mOverlay != null)
                            {
                                mExplosion.SetPriorityOverride(RenderPriority + ((mLastFxWasOver ||!mLastFxWasSmoke) ? -0.05f : 0.05f));

                                if (mLastFxWasSmoke)
                                    mLastFxWasOver = !mLastFxWasOver;
                            }

                            // Explosion and blood effects add a small camera shake; smoke does
                            // not.
                            if (type != GameFX.Types.Smoke)
                                Scene2d.Active.ApplyGeneralCameraShakeInRange(mExplosion.Position2D, 800f,
                                                                          new Vector2(0, 2f), 0.15f);

                            if (mExplosion.IsVisibleOnScreen)
                            {
                                if (type == GameFX.Types.Explosion)
                                    AudioManager.Singleton.PlaySound(78);
                                else
                                    AudioManager.Singleton.PlaySound(16);
                            }

                            // Delay to the next small effect: a quarter of the new effect's
                            // CurrentTimeInAnimation, scaled by the share of countdown left, with
                            // a floor of 0.1. A value of 0.8 with half the time left gives 0.1. In
                            // linked mode mTimer stays at TimeToExplode, so the scale stays 1.
                            float time = mExplosion.Animator.CurrentTimeInAnimation / 4.0f;

                            mSmallExplosionTimer = Math.Max(0.1f, mTimer / TimeToExplode * time);

                            mLastFxWasSmoke = !mLastFxWasSmoke;
                        }
                    }

                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        #endregion FSM
    }
}
