/*
 * Plays a pooled burst effect: a central explosion or blood FX from which chains of further FX
 * spread outward along fixed direction vectors, with the layout picked by a pattern. Spawn takes
 * an instance from the object pool and sets its state machine to the pattern's state. That state's
 * Constructor step fills the vector list, and each Tick step runs PatternTick. PatternTick spawns
 * the center FX once, starts each chain when the center reaches that chain's start frame, then
 * extends each chain whenever its newest FX reaches the chain's frame interval. The spawned FX
 * list feeds the attack box and visibility zone, and the object deactivates once every chain has
 * spawned its full count.
 */
#region Includes
using System.Collections.Generic;
using System.Linq;

using NLog;

using Paris.Engine;
using Paris.Engine.Scene;
using Paris.Engine.Audio;
using Paris.Game;
using Paris.System.FSM;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion Includes

namespace Paris.Game.Actor
{
    /// <summary>
    /// Spawn N explosions in Cross Positions  
    /// </summary>
    public class BigExplosionFX : GameObject2d
    {
        #region Static members
        private static Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Chain spacing used by the smaller patterns, as the distance between consecutive FX and
        /// in some patterns as the start offset too.
        /// </summary>
        static readonly float EXPLOSION_A_WIDTH = 24;
        static readonly float EXPLOSION_B_WIDTH = 40;
        /// <summary>
        /// Indexed by an Animation value to get the animator's animation index; BloodBig maps to 4,
        /// not 3. Count has no entry, so it must never reach SpawnExplosion.
        /// </summary>
        static readonly int[] ANIM_CORRESPONDANCE = {
			0, //ExplosionSmall  
			1, //ExplosionBig
			2, //ExplosionBigRed
			4, //BloodBig
		};


        /// <summary>
        /// Values 0 to 3 index ANIM_CORRESPONDANCE; Count has no animation and serves in mPlaySound
        /// as the value that plays no sound.
        /// </summary>
        private enum Animation
        {
            ExplosionSmall = 0,
            ExplosionBig,
            ExplosionBigRed,
            BloodBig,
            Count,
        };
        /// <summary>
        /// One chain of FX radiating from the center. It starts when the center FX reaches
        /// FirstFrameSpawn, spawning StartCount FX at once. After that, each new FX is placed
        /// SelfOffset beyond the previous one and spawned when the previous one's animation reaches
        /// FrameInterval, until DoneFXCount reaches TotalFXCount.
        /// </summary>
        private class ExplosionVector
        {
            public Animation Anim;
            public Vector3 Direction;       // Direction of the vector
            public int TotalFXCount;        // The number of FX to spawn in this vector
            public int DoneFXCount;         // FX Already Spawned
            /// <summary>
            /// SpawnNext adds SelfOffset on top of this, so the first FX lands at StartOffset +
            /// SelfOffset from the center.
            /// </summary>
            public float StartOffset;       // distance between center and first point
            public float SelfOffset;        // Distance previous/next point
            public int FirstFrameSpawn;
            /// <summary>
            /// Newest FX of the chain, null until the chain starts; PatternTick only extends chains
            /// where this is set.
            /// </summary>
            public GameFX LastExplosion;
            public int FrameInterval;
            /// <summary>
            /// Added to this object's render priority for every FX of the chain, so chains sort
            /// slightly apart from the center FX, which uses -0.001.
            /// </summary>
            public float RenderPriority;
            public int StartCount;           // How many things it spawn at start
            /// <summary>
            /// Defaults are a small explosion, a start on center frame 0, chaining on frame 2, one
            /// FX at start and no priority offset.
            /// </summary>
            public ExplosionVector(Vector3 dir, int fxCount, float startOffset, float selfOffset, Animation anim = Animation.ExplosionSmall)
            {
                Anim = anim;
                DoneFXCount = 0;
                FirstFrameSpawn = 0;
                LastExplosion = null;
                FrameInterval = 2;
                TotalFXCount = fxCount;
                StartOffset = startOffset;
                SelfOffset = selfOffset;
                Direction = dir;
                RenderPriority = 0;
                StartCount = 1;
            }
        };
        #endregion  Static members

        #region Members
        // States Machine
        private FSM mFSM = new FSM();
        // Animator Helpers
        private Animation mPlaySound;
        // Center FX
        private Animation mCenterFXAnim;
        /// <summary>
        /// Created by the first unflashed PatternTick; Reset clears it so a reused instance spawns
        /// a fresh one.
        /// </summary>
        private GameFX mCenterFX = null;
        // The differents "paths" of FX to spawn
        private List<ExplosionVector> mExplosionVectors;
        /// <summary>
        /// Every FX spawned by this instance, used for pausing, the attack box and visibility.
        /// Entries stay after their FX goes inactive, so readers check Active.
        /// </summary>
        private List<GameFX> mSpawnedExplosions; 
        #endregion Members

        /// <summary>
        /// Order must match the AddState calls in Init, because Spawn casts the value to the state
        /// index.
        /// </summary>
        public enum Patterns
        {
            Pattern1,
            Pattern2,
            Pattern3,
            MegaLooperPattern,
            BigWardroidBullet, 
            MegaMandrakeDeath,
            ExosuitDeath,
            WardroidDeath,
            MunsterLanderDeath,
            DogTankDeath,
            EliminatorDeath,
            NeilDeath,
        }
        #region GameObject2d
        public override GameRenderPriority.GamePriority GamePriority
        {
            get
            {
                return (GameRenderPriority.GamePriority) 8;
            }
        }
        #endregion GameObject2d
        #region Static methods
        /// <summary>
        /// Setting the state runs the pattern's Constructor step, which adds to the vector list
        /// created in Reset, so the pooled object must have been reset first.
        /// </summary>
        public static BigExplosionFX Spawn(Vector3 pos, Patterns pattern)
        {
            BigExplosionFX explosionFX = GameObjectPoolManager.Singleton.SpawnObject("FX\\BigExplosionFX", pos, false, false) as BigExplosionFX;
            explosionFX.mFSM.SetState((byte) pattern);
            return explosionFX;
        }
        /// <summary>
        /// Reserves count instances of this object plus 20 explosion and 20 blood FX.
        /// </summary>
        public static void AllocateInstances(int count)
        {
            GameObjectPoolManager.Singleton.AddPool("FX\\BigExplosionFX", count);
            GameFX.AllocateFX(GameFX.Types.Explosion, 20);
            GameFX.AllocateFX(GameFX.Types.Blood, 20);
        }
        #endregion Static methods

        /// <summary>
        /// mFSM.Init runs on every Init, but states are registered only on the first. A pooled
        /// instance reused many times therefore keeps one copy of each state, in Patterns order.
        /// </summary>
        public override void Init()
        {
            mFSM.Init();
            if (!Initialized)
            {
                mFSM.AddState(new FSM.State(StatePattern1));
                mFSM.AddState(new FSM.State(StatePattern2));
                mFSM.AddState(new FSM.State(StatePattern3));
                mFSM.AddState(new FSM.State(StateMegaLooperPattern));
                mFSM.AddState(new FSM.State(StateBigWardroidBullet));
                mFSM.AddState(new FSM.State(StateMegaMandrakeDeath));
                mFSM.AddState(new FSM.State(StateExosuitDeath));
                mFSM.AddState(new FSM.State(StateWardroidDeath));
                mFSM.AddState(new FSM.State(StateMunsterLanderDeath));
                mFSM.AddState(new FSM.State(StateDogTankDeath));
                mFSM.AddState(new FSM.State(StateEliminatorDeath));
                mFSM.AddState(new FSM.State(StateNeilDeath));
            }
            base.Init();
        }
        /// <summary>
        /// Gives each reuse fresh lists and the default big explosion as center. Patterns that want
        /// another center animation overwrite mCenterFXAnim in their Constructor step, which must
        /// run after this.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            mExplosionVectors = new List<ExplosionVector>();
            mSpawnedExplosions = new List<GameFX>();
            mCenterFX = null;
            mCenterFXAnim = Animation.ExplosionBig;
        }
        public override void Render()
        {
            base.Render();
            mFSM.Render();
        }
        /// <summary>
        /// Union of the non-empty attack boxes of active spawned FX, seeded with
        /// ParisMath.OffsetExt of an empty rectangle and Position; with none active, the seed is
        /// returned.
        /// </summary>
        public override Rectangle GetAttackBox()
        {
            Rectangle rect = ParisMath.OffsetExt(Rectangle.Empty, Position);
            for (int i = 0; i < mSpawnedExplosions.Count; i++)
            {
                GameFX explozze = mSpawnedExplosions[i];
                Rectangle attackBox = explozze.Animator.GetAttackBox();
                if (explozze.Active && !attackBox.IsEmpty)
                    rect = Rectangle.Union(attackBox, rect);
            }
            return rect;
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
        /// <summary>
        /// Cheap version : just check the visibility zone of each explosion of 
        /// the pattern
        /// </summary>
        /// <returns></returns>
        public override Rectangle GetVisibilityZone()
        {
            // Same accumulation as GetAttackBox, but over each active FX's current frame
            // rectangle, with no emptiness check.
            Rectangle rect = ParisMath.OffsetExt(Rectangle.Empty, Position);
            for (int i = 0; i < mSpawnedExplosions.Count; i++)
            {
                GameFX explozze = mSpawnedExplosions[i];
                if (explozze.Active)
                    rect = Rectangle.Union(explozze.Animator.GetCurrentFrameRect(true), rect);
            }
            return rect;
        }
        #region Behaviour
        /// <summary>
        /// Picks the blood FX type for BloodBig and the explosion type otherwise, sets the
        /// animation through ANIM_CORRESPONDANCE, queues its sound for this tick and records the
        /// FX.
        /// </summary>
        private GameFX SpawnExplosion(Vector3 pos, Animation anim)
        {
            GameFX.Types type = anim == Animation.BloodBig ? GameFX.Types.Blood : GameFX.Types.Explosion;
            GameFX explozze = GameFX.Spawn(type, pos);
            explozze.Animator.CurrentAnimation = ANIM_CORRESPONDANCE[(int) anim];

            // The last spawn of a tick wins: PatternTick plays one sound per tick, for whichever
            // animation was spawned last.
            mPlaySound = anim;
            mSpawnedExplosions.Add(explozze);
            return explozze;
        }

        /// <summary>
        /// Create the next FX in the vector, counting from the previous spawned FX
        /// In position and in order 
        /// </summary>
        /// <param name="vect"></param>
        private void SpawnNext(ExplosionVector vect)
        {
            // Example for Pattern1: from = Position + dir * 35.36 and to = Position + dir * 59.36;
            // the next three FX follow at 83.36, 107.36 and 131.36.
            Vector3 from = vect.LastExplosion != null ? vect.LastExplosion.Position : Position + vect.Direction * vect.StartOffset;
            Vector3 to = from + vect.Direction * vect.SelfOffset;
            GameFX explo = SpawnExplosion(to, vect.Anim);
            // Priority is relative to this object's, so every FX of a chain sorts the same way
            // against the center FX.
            explo.SetPriorityOverride(GetRenderPriority() + vect.RenderPriority);
            vect.LastExplosion = explo;
            vect.DoneFXCount++;
        }
        private void PatternTick(float time)
        {
            // While the scene flashes, all spawned FX are frozen and nothing spawns, sounds or
            // stops, so chains resume in step after the flash.
            bool bFlashing = Scene2d.Active.FlashColor.A > 0;
            foreach (var explozze in mSpawnedExplosions)
                explozze.Animator.Paused = bFlashing;

            // If flashing, animation are paused 
            if (bFlashing)
                return; 

            // Spawned on the first unflashed tick rather than in Constructor, so a flash at spawn
            // time delays the whole burst.
            if (mCenterFX == null)
            {
                mCenterFX = SpawnExplosion(Position, mCenterFXAnim);
                mCenterFX.SetPriorityOverride(GetRenderPriority() - .001f);
            }

            // Chains start only on the tick the center changes frame. The DoneFXCount == 0 check
            // keeps a started chain from being started again.
            if (mCenterFX.Active && mCenterFX.Animator.HasJustChangedFrame)
            {
                for (int i=0;i<mExplosionVectors.Count;i++)
                {
                    ExplosionVector vect = mExplosionVectors[i];
                    if (vect.DoneFXCount == 0 && mCenterFX.Animator.CurrentFrameID == vect.FirstFrameSpawn)
                    {
                        // StartCount FX spawn back to back in one tick, each SelfOffset beyond the
                        // last; NeilDeath uses 3 for two of its chains.
                        for(int cnt=0;cnt<vect.StartCount;cnt++)
                        {
                            SpawnNext(vect);
                        }
                    }
                }
            }

            // To cascade FX, loop through all vectors, get the last 
            // spawned FX and check the animation frame to spawn the next FX 
            foreach (ExplosionVector vect in mExplosionVectors.Where(v => v.LastExplosion != null))
            {
                GameFX explosionFX = vect.LastExplosion;
                // Still triggered right after spawning, to have occuring UT in cascade
                if (explosionFX.Animator.HasJustChangedFrame &&
                         explosionFX.Animator.CurrentFrameID == vect.FrameInterval)
                {
                    if (vect.DoneFXCount < vect.TotalFXCount)
                    {
                        SpawnNext(vect);
                    }
                }
            }

            // Play Sound
            if (IsVisibleOnScreen)
            {
                switch (mPlaySound)
                {
                    case Animation.ExplosionSmall:
                    case Animation.ExplosionBig:
                        AudioManager.Singleton.PlaySound(78);
                        break;
                    case Animation.ExplosionBigRed:
                    case Animation.BloodBig:
                        AudioManager.Singleton.PlaySound(16);
                        break;

                }
            }
            // Cleared on every unflashed tick, even off screen, so a spawn that was not heard is
            // not replayed later.
            mPlaySound = Animation.Count;

            // Check if Explosion can be stopped
            bool bStopable = true;
            for (int i = 0; i < mExplosionVectors.Count; i++)
            {
                ExplosionVector vect = mExplosionVectors[i];
                bStopable = bStopable && (vect.DoneFXCount >= vect.TotalFXCount);
            }
            Active = !bStopable;
        }
        #endregion Behaviour

        #region State Machine
        public void StatePattern1(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // The start offset is the length of (25, 25), about 35.36, so the four
                        // diagonal chains of 4 begin at 59.36 from the center, on center frame 4.
                        float len = new Vector3(25f, 25f, 0).Length();
                        // 4 * 4Frames
                        for (int i = 0; i < 4; i++)
                        {
                            // Angles 45°, 135°, 225° and 315°.
                            float angle = MathHelper.PiOver2 * i + MathHelper.PiOver4;
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            ExplosionVector newVect = new ExplosionVector(dir, 4, len, EXPLOSION_A_WIDTH);
                            newVect.FirstFrameSpawn = 4;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }
        }
        public void StatePattern2(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            float angle = MathHelper.PiOver2 * i;
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            // Even indices (0° and 180°) get 3 FX chaining on frame 2, reaching 59
                            // to 107. Odd ones (90° and 270°) get 5 FX chaining on frame 1,
                            // reaching 59 to 155 and triggering earlier in each FX's animation.
                            ExplosionVector newVect = new ExplosionVector(dir, i % 2 == 0 ? 3 : 5, 35f, EXPLOSION_A_WIDTH);
                            newVect.FirstFrameSpawn = 4;
                            newVect.FrameInterval = i % 2 == 0 ? 2 : 1;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }
        }
        public virtual void StatePattern3(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // The start offset is the length of (31, 31), about 43.84, giving diagonal
                        // chains of 3 at 67.84, 91.84 and 115.84, starting on center frame 3.
                        float len = new Vector2(31, 31).Length();
                        for (int i = 0; i < 4; i++)
                        {
                            float angle = MathHelper.PiOver2 * i + MathHelper.PiOver4;
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            ExplosionVector newVect = new ExplosionVector(dir, 3, len, EXPLOSION_A_WIDTH);
                            newVect.FirstFrameSpawn = 3;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            float angle = MathHelper.PiOver2 * i;
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            // SelfOffset 0 places the single big explosion exactly at 25 along
                            // each axis, starting on the default center frame 0.
                            ExplosionVector newVect = new ExplosionVector(dir, 1, 25f, 0, Animation.ExplosionBig);
                            mExplosionVectors.Add(newVect);
                        }
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }
        }
        public void StateMegaLooperPattern(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            float angle = MathHelper.PiOver2 * i + MathHelper.PiOver4;
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            // Four diagonal chains of 2 big explosions, at 60 and 100, starting on
                            // center frame 0.
                            ExplosionVector newVect = new ExplosionVector(dir, 2, EXPLOSION_B_WIDTH / 2f, EXPLOSION_B_WIDTH);
                            newVect.FrameInterval = 2;
                            newVect.Anim = Animation.ExplosionBig;
                            newVect.RenderPriority = 0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            Vector3 dir = ParisMath.Vector3FromAngle(MathHelper.PiOver2 * i);
                            bool pair = i % 2 == 0;
                            // Axis chains: 0° and 180° get 5 big explosions (60 to 220), and 90°
                            // and 270° get one at 60, all starting on center frame 1.
                            ExplosionVector newVect = new ExplosionVector(dir, pair ? 5 : 1, EXPLOSION_B_WIDTH / 2f, EXPLOSION_B_WIDTH, Animation.ExplosionBig);
                            newVect.FirstFrameSpawn = 1;
                            newVect.FrameInterval = 2;
                            mExplosionVectors.Add(newVect);
                        }
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }
        }
        public void StateBigWardroidBullet(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            float angle = MathHelper.PiOver2 * i + MathHelper.PiOver4;
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            // Diagonals get 2 big explosions, at 30 and 50 from the center.
                            ExplosionVector newVect = new ExplosionVector(dir, 2, EXPLOSION_B_WIDTH / 4f, EXPLOSION_B_WIDTH / 2f, Animation.ExplosionBig);
                            newVect.FirstFrameSpawn = 2;
                            newVect.FrameInterval = 2;
                            newVect.Anim = Animation.ExplosionBig;
                            newVect.RenderPriority = 0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            Vector3 dir = ParisMath.Vector3FromAngle(MathHelper.PiOver2 * i);
                            // Axes get 3 small explosions, at 48, 72 and 96.
                            ExplosionVector newVect = new ExplosionVector(dir, 3, EXPLOSION_A_WIDTH, EXPLOSION_A_WIDTH);
                            newVect.FirstFrameSpawn = 2;
                            newVect.FrameInterval = 2;
                            mExplosionVectors.Add(newVect);
                        }
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }
        }
        public void StateMegaMandrakeDeath(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Blood center and blood chains. The 0° and 180° directions get 9 FX (45
                        // to 285), and the other six directions get 6 (45 to 195).
                        mCenterFXAnim = Animation.BloodBig;
                        float len = 30;
                        for (int i = 0; i < 8; i++)
                        {
                            float angle = MathHelper.PiOver4 * i;
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            int cnt = (i == 0 || i == 4) ? 9 : 6;
                            ExplosionVector newVect = new ExplosionVector(dir, cnt, len / 2, len, Animation.BloodBig);
                            newVect.FirstFrameSpawn = 1;
                            newVect.FrameInterval = 2;
                            newVect.RenderPriority = 0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }
        }
        public void StateExosuitDeath(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            float angle = MathHelper.PiOver4 * i;
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            // Eight directions 45° apart, each with 6 big explosions from 50 to
                            // 200.
                            ExplosionVector newVect = new ExplosionVector(dir, 6, 20f, 30f, Animation.ExplosionBig);
                            newVect.FirstFrameSpawn = 2;
                            newVect.FrameInterval = 2;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }
        }
        public void StateWardroidDeath(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // One count per direction, with directions 30° apart; the array length
                        // must equal the loop's 12. The counts sum to 65 FX plus the center, and
                        // the first FX of each chain sits at 45, so the 9-count chains reach 285.
                        int[] cntBurst = new int[]{ 9,4,3, 2,3,4, 8,5,8,5, 9, 5 };
                        for (int i = 0; i < 12; i++)
                        {
                            float angle = i*(MathHelper.TwoPi/12f);
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            ExplosionVector newVect = new ExplosionVector(dir, cntBurst[i], 15f, 30f, Animation.ExplosionBig);
                            newVect.FirstFrameSpawn = 1;
                            newVect.FrameInterval = 2;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }
        }
        public void StateMunsterLanderDeath(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // A single big explosion at 60 along UnitY, starting on center frame 0.
                        mExplosionVectors.Add(new ExplosionVector(Vector3.UnitY, 1, 20f, 40f, Animation.ExplosionBig)
                        {
                            FirstFrameSpawn = 0,
                            RenderPriority = -0.001f
                        });
                        for (int i = 0; i < 5; i++)
                        {
                            // Angles 0° to -180° in -45° steps give five chains of 5 big
                            // explosions, from 65 to 225.
                            float angle = -MathHelper.PiOver4 * i;
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            ExplosionVector newVect = new ExplosionVector(dir, 5, 25f, 40f, Animation.ExplosionBig);
                            newVect.FirstFrameSpawn = 0;
                            newVect.FrameInterval = 2;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                        for (int i = 0; i < 2; i++)
                        {
                            // At -45° and -135°, short chains of 2 small explosions at 25 and 45.
                            float angle = (-MathHelper.PiOver4) - ((MathHelper.PiOver2) * i);
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            ExplosionVector newVect = new ExplosionVector(dir, 2, 5f, 20f, Animation.ExplosionSmall);
                            newVect.FirstFrameSpawn = 0;
                            newVect.FrameInterval = 2;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            // All four diagonals get 4 small explosions from 40 to 100, starting
                            // one center frame later and with the opposite priority offset.
                            float angle = (MathHelper.PiOver4) + ((MathHelper.PiOver2) * i);
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            ExplosionVector newVect = new ExplosionVector(dir, 4, 20f, 20f, Animation.ExplosionSmall);
                            newVect.FirstFrameSpawn = 1;
                            newVect.FrameInterval = 2;
                            newVect.RenderPriority = +0.001f;
                            mExplosionVectors.Add(newVect);
                        }

                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }
        }
        public void StateDogTankDeath(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            // At 0°, -90° and -180°, 6 big explosions from 65 to 190.
                            float angle = -MathHelper.PiOver2 * i;
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            ExplosionVector newVect = new ExplosionVector(dir, 6, 40f, 25f, Animation.ExplosionBig);
                            newVect.FirstFrameSpawn = 0;
                            newVect.FrameInterval = 2;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                        for (int i = 0; i < 4; i++)
                        {
                            float angle = (-MathHelper.PiOver4) - ((MathHelper.PiOver2) * i);
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            // Angles -45°, -135°, -225° and -315°. Chains whose direction has
                            // positive Y stop at 3 FX (60 to 100), and the rest run to 5 (60 to
                            // 140), all starting on center frame 3.
                            int cnt = dir.Y > 0 ? 3 : 5;
                            ExplosionVector newVect = new ExplosionVector(dir, cnt, 40f, 20f, Animation.ExplosionSmall);
                            newVect.FirstFrameSpawn = 3;
                            newVect.FrameInterval = 2;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                        {
                            // At 270°, 3 small explosions at 45, 65 and 85.
                            float angle = (MathHelper.PiOver2) * 3;
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            ExplosionVector newVect = new ExplosionVector(dir, 3, 25f, 20f, Animation.ExplosionSmall);
                            newVect.FirstFrameSpawn = 0;
                            newVect.FrameInterval = 2;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }
                        for (int i = 0; i < 2; i++)
                        {
                            float angle = (-MathHelper.PiOver4) - ((MathHelper.PiOver2) * i);
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            // An outer ring on -45° and -135°: 3 big explosions at 110, 135 and
                            // 160, starting on center frame 5.
                            ExplosionVector newVect = new ExplosionVector(dir, 3, 85f, 25f, Animation.ExplosionBig);
                            newVect.FirstFrameSpawn = 5;
                            newVect.FrameInterval = 2;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }

                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }
        }
        public void StateEliminatorDeath(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            float angle = i * (MathHelper.PiOver2 / 2f);
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            bool odd = i % 2 == 1;
                            ExplosionVector newVect = new ExplosionVector(dir, 2, 20f, 40f, Animation.ExplosionBig);
                            // Odd directions start on center frame 0 and chain on frame 2; even
                            // ones start a frame later and chain on frame 3, so the burst
                            // alternates. Each chain places 2 big explosions, at 60 and 100.
                            newVect.FirstFrameSpawn = odd ? 0 : 1;
                            newVect.FrameInterval = odd ? 2 : 3;
                            newVect.RenderPriority = -0.001f;
                            mExplosionVectors.Add(newVect);
                        }

                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }
        }
        public void StateNeilDeath(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        // Red center and red chains in eight directions 45° apart.
                        mCenterFXAnim = Animation.ExplosionBigRed;
                        for (int i = 0; i < 8; i++)
                        {
                            float angle = i * (MathHelper.PiOver4);
                            Vector3 dir = ParisMath.Vector3FromAngle(angle);
                            // Indices 0 and 4 (0° and 180°) get 8 FX, with 3 placed at once at 55,
                            // 90 and 125 on center frame 0, then five more out to 300. The other
                            // six directions get 4, from 55 to 160.
                            bool diag = (i == 0 || i == 4);
                            int cnt = diag?8:4;
                            ExplosionVector newVect = new ExplosionVector(dir, cnt, 20f, 35f, Animation.ExplosionBigRed);
                            newVect.FirstFrameSpawn = 0;
                            newVect.FrameInterval = 2;
                            newVect.RenderPriority = +0.001f;
                            newVect.StartCount = diag ? 3 : 1;
                            mExplosionVectors.Add(newVect);
                        }

                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        PatternTick(deltaTime);
                    }
                    break;
            }

        }
        #endregion State Machine

    }
}
