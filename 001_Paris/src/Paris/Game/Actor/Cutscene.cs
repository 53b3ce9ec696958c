/*
 * Plays a scripted sequence of activities against a cast of named animated objects, as a game
 * object placed in the active scene. Create builds the object, adds it to the scene's object list
 * as saveable, and runs Init and Load. Start then moves the state machine from Idle to Playing.
 * While playing, StartNextActivity starts activities in order, starting each non-blocking one at
 * once and stopping at the first blocking one; that activity's completion is checked each tick
 * before the next batch starts. Owned cast members are ticked every frame and drawn relative to
 * the cutscene's position, and FlipPositions mirrors the script and cast horizontally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Paris.Engine.Graphics.Animations;
using Microsoft.Xna.Framework;
using Paris.System.FSM;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Scene;
using Paris.Engine.System.Helper;

namespace Paris.Game.Actor
{
    internal class Cutscene : Paris.Engine.GameObject2d
    {
        protected enum States
        {
            Idle,
            Playing,
            Stopped
        }


        /// <summary>
        /// Builds a cutscene at pos and wires it into Scene2d.Active before returning it. Each
        /// WaitForPlayer in the script gets a back reference here because its IsDone measures
        /// player distance from the cutscene's own position.
        /// </summary>
        public static Cutscene Create(Activity[] activities, Vector3 pos)
        {
            Cutscene story = new Cutscene(activities);

            // Little hack to have a proper position
            foreach (WaitForPlayer actiWait in activities.Where(a => a is WaitForPlayer).Select(a => a as WaitForPlayer))
            {
                actiWait.Story = story;
            }


            GameObjectLayer.GameObjectData data = new GameObjectLayer.GameObjectData(story);
            Scene2d.Active.GameObject2dList.Add(data);
            data.m_bSaveable = true;
            story.Position = pos;
            story.Init();
            story.Load();
            return story;
        }

        /// <summary>
        /// State machine whose states are requested through the States values cast to byte.
        /// </summary>
        private FSM mFSM = new FSM();

        /// <summary>
        /// Name-to-object lookup used when an activity starts; it holds both owned and externally
        /// supplied objects, and adding a name again replaces the earlier entry.
        /// </summary>
        private Dictionary<string, AnimatedObject2d> mCast = new Dictionary<string, AnimatedObject2d>();
        /// <summary>
        /// Ordered activity list; its order is the play order.
        /// </summary>
        private List<Activity> mScript = new List<Activity>();



        /// <summary>
        /// Objects created by AddCast(name, path). Only these are ticked, reset, uninitialised,
        /// flipped and drawn by the cutscene, at positions relative to it.
        /// </summary>
        private List<AnimatedObject2d> mOwnedAnims = new List<AnimatedObject2d>();

        /// <summary>
        /// Priority passed to each owned object's Render call in the play state.
        /// </summary>
        public float RenderPriority { get; set; }

        public Cutscene(Activity[] activities)
        {
            mScript = activities.ToList();
        }

        /// <summary>
        /// True only once the play state has run past the last activity and switched to Stopped.
        /// </summary>
        public bool IsDone { get { return mFSM.IsInState((byte)States.Stopped); } }

        /// <summary>
        /// Has an effect only from Idle, so calling it again while playing or after finishing does
        /// not restart the script.
        /// </summary>
        public void Start()
        {
            if (mFSM.IsInState((byte)States.Idle))
                mFSM.ChangeState((byte)States.Playing);
        }

        public override void Init()
        {
            // States are added only on the first Init, so a repeated Init does not register them
            // again.
            if (!Initialized)
            {
                mFSM.AddState(new FSM.State(StateIdle));
                mFSM.AddState(new FSM.State(StatePlay));
                mFSM.AddState(new FSM.State(StateIdle));
            }

            base.Init();
        }

        /// <summary>
        /// Returns the cutscene to a replayable state: owned objects and all activities are reset,
        /// which clears every Started flag, and the FSM is set back to Idle.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            foreach (AnimatedObject2d anim in mOwnedAnims)
                anim.Reset();

            foreach (Activity acti in mScript)
                acti.Reset();
            
            // Calling FlipPositions again toggles mFlipped back to false, so a replay starts from
            // the unflipped layout.
            if (mFlipped)
                FlipPositions();

            mFSM.SetState((byte)States.Idle);
        }

        public override void Uninit()
        {
            base.Uninit();
            foreach (AnimatedObject2d anim in mOwnedAnims)
                anim.Uninit();
        }

        /// <summary>
        /// Owned cast members animate every frame whatever the state; the FSM tick then advances
        /// the script while playing.
        /// </summary>
        public override void Tick(float i_fDeltaTime)
        {            
            base.Tick(i_fDeltaTime);
            foreach (AnimatedObject2d anim in mOwnedAnims)
                anim.Tick(i_fDeltaTime);

            mFSM.Tick(i_fDeltaTime);
        }

        public override void Render()
        {
            base.Render();
            mFSM.Render();
        }

        /// <summary>
        /// True only while the current blocking activity is a WaitTrigger that has not fired; the
        /// bounds check covers a finished script.
        /// </summary>
        public bool IsWaitingForTrigger { get { WaitTrigger act = (mCurrentActivity < mScript.Count) ? (mScript[mCurrentActivity] as WaitTrigger) : null; return act != null && !act.IsDone; } }
        
        public bool IsWaitingForPlayer { get { WaitForPlayer act = (mCurrentActivity < mScript.Count) ? (mScript[mCurrentActivity] as WaitForPlayer) : null; return act != null && !act.IsDone; } }

        /// <summary>
        /// Fires the current activity only when it is a WaitTrigger; in any other case, including a
        /// finished script, the call does nothing.
        /// </summary>
        public void Trigger()
        {
            if (mCurrentActivity >= mScript.Count)
                return;
            WaitTrigger act = (mScript[mCurrentActivity] as WaitTrigger);
            if (act != null)
                act.Trigger();
        }

        /// <summary>
        /// Creates, initialises and resets an owned cast member from an animation set path,
        /// registers it under name and returns it so the caller can position it.
        /// </summary>
        public AnimatedObject2d AddCast(string name, string animationPath)
        {
            AnimatedObject2d anim = new AnimatedObject2d();
            anim.AnimationSetPath = animationPath;
            anim.Init();
            anim.Reset();
            mOwnedAnims.Add(anim);
            AddCast(name, anim);

            return anim;
        }

        /// <summary>
        /// Maps name to an object the cutscene does not own, so it is not ticked, rendered, reset
        /// or flipped here; only activities that name it act on it.
        /// </summary>
        public void AddCast(string name, AnimatedObject2d anim)
        {
            mCast[name] = anim;
        }

        private bool mFlipped = false;
        /// <summary>
        /// Mirrors the script and owned cast: Teleport and Move targets and Move speeds go through
        /// ParisMath.InvertX, Teleport facings are inverted, and every owned object toggles its
        /// facing and has its position passed through InvertX. Other activity types are left
        /// unchanged. mFlipped records the toggle so Reset can undo it.
        /// </summary>
        public void FlipPositions()
        {
            mFlipped = !mFlipped;
            foreach (Activity acti in mScript)
            {
                if (acti is Teleport)
                {
                    Teleport tp = acti as Teleport;
                    tp.Position = ParisMath.InvertX(tp.Position);
                    tp.Flip();
                }
                else if (acti is Move)
                {
                    Move move = acti as Move;
                    move.Position = ParisMath.InvertX(move.Position);
                    move.Speed = ParisMath.InvertX(move.Speed);
                }
            }
            foreach (AnimatedObject2d anim in mOwnedAnims)
            {
                anim.HorizontalFlipped = !anim.HorizontalFlipped;
                anim.SetPosition(ParisMath.InvertX(anim.Position2D));
            }           
        }

        /// <summary>
        /// Index of the blocking activity being waited on; it equals mScript.Count once the script
        /// is exhausted.
        /// </summary>
        private int mCurrentActivity = 0;

        /// <summary>
        /// Advances from the current index and starts each activity with the cast object named by
        /// its CastName, or null when that name is absent. Non-blocking activities are started and
        /// passed over in the same call, so they run alongside the next blocking one. Example: for
        /// Teleport, Animation, Wait, it starts Teleport and Animation (blocking by default) and
        /// stops on index 1; Wait starts only after the animation finishes.
        /// </summary>
        private void StartNextActivity()
        {
            mCurrentActivity++;
            while (mCurrentActivity < mScript.Count)
            {
                Activity acti = mScript[mCurrentActivity];
                acti.Start(Helpers.GetValueOrDefault(mCast, acti.CastName, null));
                if (acti.Block == Activity.BlockType.Block)
                    break;
                else
                    mCurrentActivity++;
            }
        }


        public void StateIdle(FSM.StateStep stateStep, float deltaTime)
        {
        }


        /// <summary>
        /// Play state handler: the Constructor step starts the first batch of activities, Tick
        /// advances the script, and Render draws the owned cast.
        /// </summary>
        public void StatePlay(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Set to -1 because StartNextActivity increments before starting anything, so
                    // the first activity examined is index 0.
                    mCurrentActivity = -1;
                    StartNextActivity();
                    break;
                case FSM.StateStep.Tick:
                    // An index past the end means every blocking activity has finished, so the
                    // cutscene moves to Stopped.
                    if (mCurrentActivity >= mScript.Count)
                    {
                        mFSM.ChangeState((byte)States.Stopped);
                        break;
                    }

                    // Every started activity keeps ticking, including finished and non-blocking
                    // ones, because Started is cleared only by Reset; earlier moves therefore keep
                    // running while later activities play.
                    foreach (Activity acti in mScript.Where(act => act.Started))
                        acti.Tick(deltaTime);

                    // Only the current blocking activity decides when the script moves on.
                    Activity cur = mScript[mCurrentActivity];    
                    if (cur.IsDone)
                    {
                        StartNextActivity();
                    }   
                    break;

                case FSM.StateStep.Render:
                    // Owned objects keep positions relative to the cutscene. Each is shifted by
                    // Position2D for drawing and restored afterwards: local (10, 0) with the
                    // cutscene at (100, 50) is drawn at (110, 50).
                    foreach (AnimatedObject2d anim in mOwnedAnims.Where(a => a.Visible))
                    {
                        Vector2 backup = anim.Position2D;
                        anim.SetPosition(backup + Position2D);
                        anim.Render(RenderPriority);
                        anim.SetPosition(backup);
                    }

                    break;
            }
        }

        /// <summary>
        /// Base for script steps: Start marks the step started and receives its cast target, Tick
        /// calls End whenever it is started and done, and Block decides whether the script waits
        /// for it.
        /// </summary>
        internal abstract class Activity
        {
            public Activity(string castName, BlockType block)
            {
                CastName = castName;
                Block = block;
            }

            public BlockType Block { get; private set; }

            public bool Started { get; private set; }

            public String CastName { get; private set; }

            public abstract bool IsDone { get; }
            /// <summary>
            /// Cast object given to Start; null when no cast entry matches, as with the waits whose
            /// cast name is empty.
            /// </summary>
            protected AnimatedObject2d mTarget;

            public virtual void Reset()
            {
                Started = false;
            }

            public virtual void Start(AnimatedObject2d anim)
            {
                Started = true;
                mTarget = anim;
            }

            public virtual void Tick(float deltatime)
            {
                // End is called on every tick after completion, not only once, since Started stays
                // true.
                if (Started && IsDone)
                    End();
            }

            public virtual void End()
            {
            }

            public enum BlockType
            {
                Block,
                None
            }
        }

        /// <summary>
        /// Non-blocking step that places its target at Position as soon as it starts and can also
        /// set its facing.
        /// </summary>
        internal class Teleport : Activity
        {
            public Vector2 Position { get; set; }

            public Teleport(string cast, Vector2 pos) : base(cast, BlockType.None)
            {
                Position = pos;
            }

            /// <summary>
            /// Null when built without a facing, in which case Start leaves HorizontalFlipped
            /// untouched. Otherwise it holds the HorizontalFlipped value to apply, which is true
            /// when facing left.
            /// </summary>
            private bool? mFlip;
            public Teleport(string cast, Vector2 pos, bool isFacingRight) : base(cast, BlockType.None)
            {
                Position = pos;
                mFlip = !isFacingRight;
            }

            /// <summary>
            /// Inverts a stored facing for FlipPositions; a null facing stays null.
            /// </summary>
            public void Flip()
            {
                if (mFlip.HasValue)
                    mFlip = (mFlip.HasValue) ? (bool?)!mFlip.Value : null;
            }

            public override void Start(AnimatedObject2d anim)
            {
                base.Start(anim);
                mTarget.SetPosition(Position);
                if (mFlip.HasValue)
                    mTarget.HorizontalFlipped = mFlip.Value;
            }

            public override bool IsDone
            {
                // Done once the target sits exactly on Position, which holds right after Start
                // unless something else moves it.
                get { return mTarget.Position2D == Position; }
            }
        }

        /// <summary>
        /// Blocking step that holds the script for Duration seconds of accumulated tick time.
        /// </summary>
        internal class Wait : Activity
        {
            public float Duration { get; private set; }

            public Wait(float time)
                : base("", BlockType.Block)
            {
                Duration = time;
            }

            public override void Start(AnimatedObject2d anim)
            {
                base.Start(anim);
                mTimer = 0;
            }

            public override void Tick(float deltatime)
            {
                base.Tick(deltatime);
                mTimer += deltatime;
            }

            public override bool IsDone
            {
                // Duration 2 with ticks of 0.5 reaches 2 on the fourth tick; the timer restarts at
                // each Start.
                get { return mTimer >= Duration; }
            }

            private float mTimer;
        }


        /// <summary>
        /// Blocking step that finishes when any player comes within mDistance of the cutscene
        /// position plus the offset. Story must be set first, which Create does.
        /// </summary>
        internal class WaitForPlayer : Activity
        {
            public Cutscene Story { get; set; }
            private float mDistance;
            private Vector2 mPosition;

            public WaitForPlayer(float distance, Vector2 offset)
                : base("", BlockType.Block)
            {
                mDistance = distance;
                mPosition = offset;
            }

            public override bool IsDone
            {
                get
                {
                    Vector2 pos = mPosition + Story.Position2D;
                    // Example: offset (20, 0), cutscene at (100, 50), distance 30; a player at
                    // (130, 50) is 10 away from (120, 50) and ends the wait.
                    return Actor.Objects.PlayerSpawner.Singleton.Players.Where(p => Math.Abs((p.Position2D - pos).Length()) < mDistance).FirstOrDefault() != null;
                }
            }
        }

        /// <summary>
        /// Non-blocking step that shows or hides its target on start; IsDone reports the target's
        /// current visibility.
        /// </summary>
        internal class Visibility : Activity
        {
            public bool IsVisible { get; private set; }

            public Visibility(string cast, bool isVisible) : base(cast, BlockType.None)            
            {
                IsVisible = isVisible;
            }

            public override void Start(AnimatedObject2d anim)
            {
                base.Start(anim);
                mTarget.Visible = IsVisible;
            }

            public override bool IsDone
            {
                get { return mTarget.Visible; }
            }
        }



        /// <summary>
        /// Blocking step released only by Trigger, which Cutscene.Trigger calls while this step is
        /// current.
        /// </summary>
        internal class WaitTrigger : Activity
        {
            public WaitTrigger() : base("", BlockType.Block) { }

            public override void Start(AnimatedObject2d anim)
            {
                base.Start(anim);
                // Clears any earlier trigger, so only calls made after this start release the
                // wait.
                mTriggered = false;
            }

            public void Trigger()
            {
                mTriggered = true;
            }

            public override bool IsDone
            {
                get { return mTriggered; }
            }

            private bool mTriggered;
        }

        /// <summary>
        /// Non-blocking step that toggles its target's facing and is complete at once.
        /// </summary>
        internal class Flip : Activity
        {
            public Flip(string cast) : base(cast, BlockType.None) { }

            public override void Start(AnimatedObject2d anim)
            {
                base.Start(anim);
                mTarget.HorizontalFlipped = !mTarget.HorizontalFlipped;
            }

            public override bool IsDone
            {
                get { return true; }
            }
        }

        /// <summary>
        /// Plays animation AnimationID on its target; it blocks by default and waits for the target
        /// to report Finished.
        /// </summary>
        internal class Animation : Activity
        {
            public int AnimationID { get; private set; }

            public Animation(string cast, int animationid, BlockType block = BlockType.Block)
                : base(cast, block)
            {
                AnimationID = animationid;
            }

            public override void Start(AnimatedObject2d anim)
            {
                base.Start(anim);
                mTarget.CurrentAnimation = AnimationID;
            }

            public override bool IsDone
            {
                get { return mTarget.Finished; }
            }
        }

        /// <summary>
        /// Moves its target toward Position at Speed per second while playing AnimationID; blocking
        /// by default.
        /// </summary>
        internal class Move : Activity
        {
            public int AnimationID { get; private set; }
            public Vector2 Position { get; set; }
            public Vector2 Speed { get; set; }

            public Move(string cast, Vector2 pos, Vector2 speed, int animationid, BlockType block = BlockType.Block)
                : base(cast, block)
            {
                AnimationID = animationid;
                Position = pos;
                Speed = speed;
            }

            public override void Start(AnimatedObject2d anim)
            {
                base.Start(anim);
                mTarget.CurrentAnimation = AnimationID;
                // The target is flipped to face left when the destination lies to its left.
                mTarget.HorizontalFlipped = mTarget.Position2D.X > Position.X;

            }

            public override void Tick(float deltatime)
            {
                base.Tick(deltatime);

                // Each axis is clamped so it cannot pass Position. With X at 95, speed 10 and a 1
                // second tick, the new X is 105, which is clamped to 100 when Position.X is 100.
                // An axis with zero speed is never clamped.
                Vector2 newPos = ParisMath.Offset(mTarget.Position2D, Speed * deltatime);
                if (Speed.X < 0 && newPos.X < Position.X || Speed.X > 0 && newPos.X > Position.X)
                {
                    newPos.X = Position.X;
                }

                if (Speed.Y < 0 && newPos.Y < Position.Y || Speed.Y > 0 && newPos.Y > Position.Y)
                {
                    newPos.Y = Position.Y;
                }

                mTarget.SetPosition(newPos);

            }

            public override bool IsDone
            {
                // Exact equality, reached through the clamping in Tick; an axis with zero speed
                // must already match Position for the move to finish.
                get { return mTarget.Position2D == Position; }
            }
        }
    }
}
