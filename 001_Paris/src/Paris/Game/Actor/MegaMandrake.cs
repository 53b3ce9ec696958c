/*
 * MegaMandrake is a boss that paces between four evenly spaced stops across its fight zone, turns,
 * jumps and throws out small Mandrake enemies. It waits as a corpse until a player enters the
 * zone, optionally plays a transformation, and then lets StateIdle pick each next move. StateIdle
 * chooses from the current stop index (mCurrentPts), the facing and the count of live spawned
 * Mandrakes. The stops come from ComputeTargets, which must run before StateIdle reads mPoints;
 * Reset calls it. The spawned Mandrakes are kept in mMandrakes, clamped into the zone every
 * PostTick and sent in network packets with the stop index.
 */
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Scene;
using Paris.Engine.System.Helper;
using Paris.System.FSM;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Paris.Game.Actor
{
    public class MegaMandrake : Boss
    {
        /// <summary>
        /// Boss-specific states numbered from 8 upward (Intro=8 through SpawnMandrakes=12); Count
        /// and Custom both equal 13.
        /// </summary>
        protected enum MegaMandrakeStates
        {
            Intro = 8,
            Jump,
            Fall,
            Land,
            SpawnMandrakes,
            Count,
            Custom = Count,
        }

        /// <summary>
        /// Colour flashes for the death animation, each tied to an animation frame, returned
        /// through FlashSequence.
        /// </summary>
        private static readonly List<DieSequenceFlashFrame> FLASH_SEQUENCE = new List<DieSequenceFlashFrame>
        {
            new DieSequenceFlashFrame(35, Color.Red, false),
            new DieSequenceFlashFrame(38, Color.White, false),
            new DieSequenceFlashFrame(39, Color.Black, false),
            new DieSequenceFlashFrame(40, Color.Red, false),
            new DieSequenceFlashFrame(42, Color.Red, false),
            new DieSequenceFlashFrame(44, Color.White, false),
            new DieSequenceFlashFrame(45, Color.Black, false),
        };
        /// <summary>
        /// Upward jump impulse; negative Y points up in this coordinate space, as the spawn offsets
        /// show.
        /// </summary>
        private static readonly Vector3 JUMP_IMPULSE = new Vector3(0, -432, 0);
        private static readonly string MANDRAKE_PROJECT_PATH = @"Enemy\Mandrake";
        private static readonly float MANDRAKE_IMPULSE = 300;
        /// <summary>
        /// Frames of the SpawnCycle animation on which a Mandrake is thrown; each frame's index
        /// here selects the matching entry in MANDRAKE_OFFSET.
        /// </summary>
        private static readonly int[] MANDRAKE_SPAWN_FRAMES = new int[]
        {
            1, 4, 6
        };
        /// <summary>
        /// Spawn offsets from the boss position for a right-facing boss; they are passed through
        /// InvertFacing with the facing flag before use.
        /// </summary>
        private static readonly Vector3[] MANDRAKE_OFFSET = new Vector3[]
        {
            new Vector3(-17, -56, 0),
            new Vector3(-37, -48, 0),
            new Vector3(27, -48, 0),
        };

        protected float mTimer;
        private float WALK_SPEED = 140;
        /// <summary>
        /// Index into mPoints of the stop the boss is at or heading to, kept in 0..3 by the clamp
        /// in StateIdle. It is sent as a single byte in WritePacket.
        /// </summary>
        int mCurrentPts = 3;
        /// <summary>
        /// X positions of the four stops, filled by ComputeTargets.
        /// </summary>
        float[] mPoints = new float[4];
        /// <summary>
        /// Mandrakes spawned by this boss. Dead entries stay until Reset, so StateIdle counts only
        /// the live ones.
        /// </summary>
        List<Mandrake> mMandrakes = new List<Mandrake>();
        /// <summary>
        /// Fight zone width minus one collision width at each end, set by ComputeTargets.
        /// </summary>
        private float mWalkableWidth;

        protected override List<DieSequenceFlashFrame> FlashSequence => FLASH_SEQUENCE;
        public override Vector3 JumpImpulse => JUMP_IMPULSE;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [DisplayName("SkipIntro")]
        [Description("Skip the transformation")]
        public bool SkipIntro { get; set; }

        protected override bool FallOnDeath => true;
        public override bool IsBreakingBackground => false;
        /// <summary>
        /// Horizontal distance to the target stop cz, which StateIdle sets before it changes to the
        /// Jump state.
        /// </summary>
        public override float JumpDistance => Math.Abs(Position.X - cz);
        public override int JumpAnimation => 3;
        public override byte JumpState => (byte)MegaMandrakeStates.Jump;    
        
        /// <summary>
        /// Distance from the fight-zone edge behind the boss, as a fraction of the walkable width.
        /// The result is 0 at the rear limit and 1 at the front limit.
        /// </summary>
        private float DistanceRatio
        {
            get
            {
                Rectangle rect = GetFightZone();
                float minX = rect.Left + CollisionBox.Width;
                float maxX = rect.Right - CollisionBox.Width;
                float distance = IsFacingRight ? Position.X - minX : maxX - Position.X;
                return distance / mWalkableWidth;
            }
        }
        /// <summary>
        /// True when the boss is more than 15 units outside the two inner stops. With stops at 20,
        /// 140, 260 and 380 this holds for X below 125 or above 275.
        /// </summary>
        private bool IsOnSide => Position.X < mPoints[1] - 15f || Position.X > mPoints[2] + 15f;

        public MegaMandrake()
        {
            SkipIntro = false;
            m_viewDistance = new Rectangle(0, -64, 128, 64);
        }

        public override void Init()
        {
            base.Init();
            // Pre-allocates 15 Mandrake objects so Mandrake.Spawn can draw from the pool during
            // the fight.
            GameObjectPoolManager.Singleton.AddPool(MANDRAKE_PROJECT_PATH, 15);
            UpdateViewZone(ViewDistance);
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateIntro));
            m_fsm.AddState(new FSM.State(StateJump));
            m_fsm.AddState(new FSM.State(StateFall));
            m_fsm.AddState(new FSM.State(StateLand));
            m_fsm.AddState(new FSM.State(StateSpawnMandrakes));
        }

        public override void Reset()
        {
            base.Reset();
            mTimer = 0;
            mMandrakes.Clear();
            // Stops are recomputed here because they depend on the fight zone and collision box.
            ComputeTargets();
            m_fsm.SetState((byte)BossStates.WaitToEnter);
        }

        /// <summary>
        /// Spaces four stops evenly from the left walkable limit to the right one. For example, a
        /// zone at Left 0, Width 400 with a collision width of 20 gives a walkable width of 360 and
        /// stops at 20, 140, 260 and 380.
        /// </summary>
        void ComputeTargets()
        {
            Rectangle rect = GetFightZone();
            mWalkableWidth = rect.Width - CollisionBox.Width * 2;
            for (int i = 0; i < mPoints.Length; i++)
            {
                mPoints[i] = rect.Left + CollisionBox.Width + i * (mWalkableWidth / 3.0f);
            }
        }

        public override void PostTick(float deltaTime)
        {
            base.PostTick(deltaTime);
            Rectangle rect = GetFightZone();
            // Keeps each active spawned Mandrake inside the fight zone after the frame's movement;
            // inactive entries are skipped.
            foreach (var m in mMandrakes)
            {
                if (m.Active)
                    m.Position = ParisMath.Clamp(m.Position, rect);
            }
        }

        public override void RenderDebug()
        {
            base.RenderDebug();
            foreach (var p in mPoints)
            {
                Renderer.Singleton.DrawCircle(new Vector2(p, GetSpotPosition().Y), 10f, Color.LightPink);
            }
        }

        public override void RenderEditor()
        {
            base.RenderEditor();
            if (Selected)
            {
                // Recomputed on every editor frame while selected, so the drawn stops follow edits
                // to the fight zone.
                ComputeTargets();

                foreach (var p in mPoints)
                {
                    Renderer.Singleton.DrawCircle(new Vector2(p, GetSpotPosition().Y), 10f, Color.LightPink);
                }
            }
        }

        public override void WritePacket(BinaryWriter writer)
        {
            base.WritePacket(writer);
            // The read order in ReadPacket must match this write order: the stop index as one
            // byte, then the links to the spawned Mandrakes.
            writer.Write((byte)mCurrentPts);
            writer.WriteObjectLinks(mMandrakes);
        }

        public override bool ReadPacket(BinaryReader reader)
        {
            bool activeState = base.ReadPacket(reader);
            mCurrentPts = reader.ReadByte();
            // Replaces the local list with the linked objects from the packet instead of merging
            // them.
            mMandrakes = reader.ReadObjectLinks<Mandrake>();
            return activeState;
        }

        public override void StateWaitToEnter(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Outside the editor, and when the intro is not skipped, the boss shows as a
                    // corpse until the transformation. The body component is disabled so it cannot
                    // be hit in that time.
                    if (!ContextManager.Singleton.EditorMode && !SkipIntro)
                        Animator.CurrentAnimation = (int)Paris.AnimationData.MegamandrakeAnimList.Corpse;
                    else
                        Animator.CurrentAnimation = (int)Paris.AnimationData.MegamandrakeAnimList.Idle;
                    BodyComponent.Enabled = false;
                    break;

                case FSM.StateStep.Tick:
                    if (IsPlayerInZone(GetFightZone()))
                    {
                        // Without the intro, the body and HP display are enabled here, because
                        // StateIntro's destructor, which normally enables the body, never runs.
                        // mCurrentPts keeps its value from construction or packets, 3 by default.
                        if (!SkipIntro)
                        {
                            m_fsm.ChangeState((byte)MegaMandrakeStates.Intro);
                        }
                        else
                        {
                            BodyComponent.Enabled = true;
                            mDisplayHPWithAnalyser = true;
                            m_fsm.ChangeState((byte)States.Idle);
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateIntro(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    mTimer = 0;
                    break;

                case FSM.StateStep.Tick:
                    mTimer += deltaTime;
                    // Holds the corpse pose for 2 seconds before starting the transformation. The
                    // animation check makes the sound play only once, on the tick the Intro
                    // animation is first set.
                    if (mTimer > 2)
                    {  
                        if (Animator.CurrentAnimation != (int)Paris.AnimationData.MegamandrakeAnimList.Intro)
                        {
                            Animator.CurrentAnimation = (int)Paris.AnimationData.MegamandrakeAnimList.Intro;
                            if (IsVisibleOnScreen)
                                AudioManager.Singleton.PlaySound(183);
                        }
                        else if (Animator.Finished)
                        {
                            mDisplayHPWithAnalyser = true;
                            // Starts on an inner stop: 2 when facing right and 1 when facing left.
                            mCurrentPts = IsFacingRight ? 2 : 1;
                            m_fsm.ChangeState((byte)States.Idle);
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    BodyComponent.Enabled = true;
                    break;
            }
        }

        public override void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateIdle(stateStep, deltaTime);
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)Paris.AnimationData.MegamandrakeAnimList.Idle;
                    SetWalkSpeed(0, 0);
                    break;

                case FSM.StateStep.Tick:
                    Rectangle rect = GetFightZone();
                    // Turns when the boss is near an outer edge and faces toward the nearer edge.
                    // The XOR is true when it faces right on the right half, or left on the left
                    // half.
                    if (IsOnSide && (IsFacingRight ^ (Position.X < rect.Center.X)))
                    {
                        m_fsm.ChangeState((byte)BossStates.Turn);
                    }
                    else
                    {
                        // Chance of a random turn grows with the stop index: 0, 0.25, 0.5 or 0.75
                        // for stops 0 to 3.
                        float mandrakeProba = mCurrentPts / 4f;
                        // At an inner stop with no live Mandrake left, spawning always takes
                        // priority over moving.
                        if ((mCurrentPts == 1 || mCurrentPts == 2) && mMandrakes.Count(m => !m.IsDead) == 0)
                        {
                            m_fsm.ChangeState((byte)MegaMandrakeStates.SpawnMandrakes);
                        }
                        else
                        {
                            double r = ParisMath.GetRandom();
                            // A random turn is not allowed straight after a turn, which stops the
                            // boss from spinning in place.
                            if (r < mandrakeProba && m_fsm.PreviousState != (byte)BossStates.Turn)
                            {
                                m_fsm.ChangeState((byte)BossStates.Turn);
                            }
                            else
                            {
                                // Steps one stop in the facing direction, clamped to the ends. For
                                // example, facing right at stop 3 leaves it at 3, so cz stays at
                                // the current stop.
                                mCurrentPts = ParisMath.Clamp(mCurrentPts + (IsFacingRight ? 1 : -1), 0, mPoints.Length - 1);
                                cz = mPoints[mCurrentPts];
                                // Jumps on about one roll in three, and only when the new target
                                // is an inner stop (1 or 2); the end stops are always reached by
                                // walking.
                                if ((GetRandom() % 3 == 0 && mCurrentPts != 0) && mCurrentPts != mPoints.Length - 1)
                                {
                                    m_fsm.ChangeState((byte)MegaMandrakeStates.Jump);
                                }
                                else
                                {
                                    m_fsm.ChangeState((byte)BossStates.Walk);
                                }
                            }
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateWalk(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)Paris.AnimationData.MegamandrakeAnimList.Walk;
                    SetWalkSpeed(0, WALK_SPEED, 0f);
                    break;

                case FSM.StateStep.Tick:
                    if (IsVisibleOnScreen)
                    {
                        // Footstep sounds on frames 3 and 7 of the walk cycle, only while visible.
                        if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 3)
                            AudioManager.Singleton.PlaySound(181);
                        else if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 7)
                            AudioManager.Singleton.PlaySound(182);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
            // The base walk handler runs after the walk speed and animation are set, so it sees
            // this state's setup.
            base.StateWalk(stateStep, deltaTime);
        }

        public void StateSpawnMandrakes(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Animator.CurrentAnimation = (int)Paris.AnimationData.MegamandrakeAnimList.SpawnBegin;
                    break;

                case FSM.StateStep.Tick:
                    // Moves through SpawnBegin, SpawnCycle and SpawnEnd by incrementing
                    // CurrentAnimation, so these three must stay consecutive in the animation
                    // list.
                    switch ((Paris.AnimationData.MegamandrakeAnimList)Animator.CurrentAnimation)
                    {
                        case Paris.AnimationData.MegamandrakeAnimList.SpawnBegin:
                            if (Animator.Finished)
                                Animator.CurrentAnimation++;
                            break;

                        case Paris.AnimationData.MegamandrakeAnimList.SpawnCycle:
                            if (Animator.HasJustChangedFrame)
                            {
                                int idx = Array.IndexOf(MANDRAKE_SPAWN_FRAMES, Animator.CurrentFrameID);
                                if (idx != -1)
                                {
                                    Vector3 pos = Position + ParisMath.InvertFacing(MANDRAKE_OFFSET[idx], IsFacingRight);
                                    // The throw direction points from the boss to the spawn point,
                                    // scaled to 300. For the offset (-17, -56), the length is
                                    // about 58.5, so the impulse is about (-87, -287).
                                    Vector3 impulse = pos - Position;
                                    impulse.Normalize();
                                    impulse *= MANDRAKE_IMPULSE;
                                    Mandrake x = Mandrake.Spawn(pos, impulse);
                                    // Spawn can return null; only the Mandrakes actually created
                                    // are tracked, so the live count in StateIdle reflects only
                                    // these.
                                    if (x != null) mMandrakes.Add(x);
                                    if (IsVisibleOnScreen)
                                        AudioManager.Singleton.PlaySound(180);
                                }
                            }
                            if (Animator.Finished)
                                Animator.CurrentAnimation++;
                            break;

                        case Paris.AnimationData.MegamandrakeAnimList.SpawnEnd:
                            if (Animator.Finished)
                                GotoNextState();
                            break;
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public override void StateTurn(FSM.StateStep stateStep, float deltaTime)
        {
            base.StateTurn(stateStep, deltaTime);
            if (stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)Paris.AnimationData.MegamandrakeAnimList.Turn;
            }
        }

        public override void StateLand(FSM.StateStep stateStep, float deltaTime)
        {
            if (stateStep == FSM.StateStep.Constructor)
            {
                if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound(174);
            }
            base.StateLand(stateStep, deltaTime);
        }

        public override void StateDead(FSM.StateStep stateStep, float deltaTime)
        {
            // The base dead handler runs first; this override then replaces the animation with the
            // Die sequence.
            base.StateDead(stateStep, deltaTime);
            if (stateStep == FSM.StateStep.Constructor)
            {
                Animator.CurrentAnimation = (int)Paris.AnimationData.MegamandrakeAnimList.Die;
                if (IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound(184);
            }
            else if (stateStep == FSM.StateStep.Tick)
            {
                // Plays a sound on frame 37 and, on frame 38, spawns the death explosion 50 units
                // above the boss. The explosion is not gated on visibility.
                if (IsVisibleOnScreen && Animator.CurrentFrameID == 37 && Animator.HasJustChangedFrame)
                    AudioManager.Singleton.PlaySound(42);
                else if (Animator.HasJustChangedFrame && Animator.CurrentFrameID == 38)
                    BigExplosionFX.Spawn(ParisMath.Offset(Position, 0, -50), BigExplosionFX.Patterns.MegaMandrakeDeath);
            }
        }
    }
}
