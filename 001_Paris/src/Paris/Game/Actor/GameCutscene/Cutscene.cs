/*
 * Plays a scripted sequence of activities, such as moving, animating, fading, waiting, explosions,
 * sounds and camera moves, against named cast members, as a scene game object. A script is a list
 * of Activity objects installed by SetActivities; a small FSM moves from Idle to Playing, and the
 * Play handler starts activities in order. It keeps starting until it reaches one marked Block,
 * ticks every started activity each frame, and moves on when the current one reports IsDone. Cast
 * members are looked up by name in mCast; owned animators live in mOwnedAnims and are positioned
 * relative to the cutscene. A hidden helper object draws the screen fade and text casts over the
 * playfield.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.GameObject;
using Paris.Engine.Messaging;
using Paris.Engine.System.Networking;
using Paris.System.FSM;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Playfield;
using Paris.Game.Data;
using Paris.Engine.Graphics.Animations;
using Paris.Game.Actor.Objects;
using Paris.Engine.Audio;
using Paris.Engine.System.Helper;
using Paris.Engine.Scene;
using Scene = Paris.Engine.Scene.Scene2d;

namespace Paris.Game.Actor.GameCutscene
{
    /// <summary>
    /// Owned animators store positions relative to the cutscene's own Position. They are shifted to
    /// world space only for the length of a render call, so moving the cutscene moves every owned
    /// cast with it.
    /// </summary>
    public class Cutscene : GameObject2d
    {
        #region members

        public float RenderPriority { get; set; }

        /// <summary>
        /// Its handlers are registered in Init. Which state is current decides whether the Play
        /// handler ticks and renders the script, and whether the overplayfield pass draws anything.
        /// </summary>
        protected FSM mFSM = new FSM();

        protected enum States
        {
            Idle,
            Playing,
            Stopped
        }

        /// <summary>
        /// True once the Play handler has run past the last script entry. A script that reaches a
        /// BlockForEver, or any blocking activity that never finishes, never gets here.
        /// </summary>
        public bool IsDone { get { return mFSM.IsInState((int)States.Stopped); } }

        /// <summary>
        /// Index into mScript of the activity the script is waiting on. The Play constructor sets
        /// it to -1 and StartNextActivity advances it. When it equals mScript.Count the script has
        /// run out, and the next tick moves the FSM to Stopped.
        /// </summary>
        protected int mCurrentActivity;

        /// <summary>
        /// Records whether FlipPositions has mirrored the script, so that Reset can call it once
        /// more to return mFlipped to false.
        /// </summary>
        private bool mFlipped;

        public bool IsWaitingForTrigger
        {
            // Looks only at the current activity. A WaitForTrigger further ahead in the script
            // does not count, and neither does one that is not the current entry.
            get
            {
                var activity = mCurrentActivity < mScript.Count ? mScript[mCurrentActivity] as WaitForTrigger : null;
                return activity != null && !activity.IsDone;
            }
        }

        public bool IsWaitingForPlayer
        {
            // As with IsWaitingForTrigger, only the entry at mCurrentActivity is examined. A past
            // or future WaitForPlayer does not count.
            get
            {
                var activity = mCurrentActivity < mScript.Count ? mScript[mCurrentActivity] as WaitForPlayer : null;
                return activity != null && !activity.IsDone;
            }
        }

        /// <summary>
        /// Seconds since the Play state was entered. It is reset to 0 in the Play constructor step,
        /// and WaitCutsceneTime compares against it, so its thresholds are measured from the start
        /// of play.
        /// </summary>
        public float Time { get; private set; }

        /// <summary>
        /// Set by ChangeCameraFocus. While true, the Play tick captures any game camera whose
        /// screen zone overlaps the selection zone. While false, it releases every captured camera.
        /// </summary>
        public bool HasCameraFocus { get; set; }

        /// <summary>
        /// Name-to-cast map that StartNextActivity uses to hand each activity its target. Adding a
        /// cast under an existing name replaces the earlier entry.
        /// </summary>
        protected Dictionary<string, ICast> mCast = new Dictionary<string, ICast>();

        private List<Activity> mScript = new List<Activity>();

        #endregion members

        #region properties
        /// <summary>
        /// The live list, not a copy. Activities such as Teleport, ActorFade, StopSFXLoop and
        /// StartCutscene search it through their Story reference to find and end sibling
        /// activities.
        /// </summary>
        public List<Activity> Script { get { return mScript; } }

        /// <summary>
        /// Full-screen colour fade driven by ScreenFade activities. It is ticked in Tick, reset in
        /// Reset, and drawn only while Playing, by RenderOverplayfield.
        /// </summary>
        public ColorFadeFX FadeFX { get; private set; }

        #endregion properties

        #region construction
        public Cutscene() 
        {
            FadeFX = new ColorFadeFX { Priority = 0f };
        }

        /// <summary>
        /// Proxy object added to the scene with the OverPlayfield priority. Its only job is to call
        /// RenderOverplayfield, so the fade and text are drawn in that layer rather than at the
        /// cutscene's own priority.
        /// </summary>
        private class HaxForRenderOverPlatfield : GameObject2d
        {
            private Cutscene mForward;
            public HaxForRenderOverPlatfield(Cutscene forward)
            {
                mForward = forward;
            }
            public override Paris.PrioritySettings.Priority ObjectPriority
            {
                get
                {
                    return global::Paris.PrioritySettings.Priority.OverPlayfield;
                }
            }
            public override void Render()
            {
                mForward.RenderOverplayfield();
            }
        }

        /// <summary>
        /// Builds a cutscene that will not play by itself. SetActivities runs before Init, so the
        /// script exists when Reset later resets each activity. StartActive is set to false before
        /// Reset, so Reset leaves the FSM in Idle until Start is called.
        /// </summary>
        static public Cutscene Create(Cutscene.Activity[] activities, Vector3 pos)
        {
            var cutscene = new Cutscene();
            cutscene.SetActivities(activities);
            cutscene.StartActive = false;
            cutscene.Position = pos;
            cutscene.Init();
            cutscene.Load();
            cutscene.Reset();
            return cutscene;
        }

        /// <summary>
        /// Replaces the script. It then gives each activity that implements IStoryRefActivity a
        /// back-reference to this cutscene; without that reference, the activities that read Story
        /// would fail. In editor mode it also previews the script: for each owned animator, the
        /// first Animation activity for its cast sets the shown animation. The first Teleport for
        /// that cast sets its position and, when a facing is given, its flip.
        /// </summary>
        public void SetActivities(Activity[] activities)
        {
            mScript = activities.ToList();
            foreach (var act in activities.Where(a => a is IStoryRefActivity).Select(a => a as IStoryRefActivity))
                act.Story = this;
            if (ContextManager.Singleton.EditorMode)
            {
                foreach (var anim in mOwnedAnims)
                {
                    // Reverse lookup from animator to cast name. If no cast uses this animator,
                    // the key is null, and only activities whose CastName is also null will match.
                    string castName = mCast.FirstOrDefault(x => x.Value.Animator == anim).Key;
                    var activity = mScript.FirstOrDefault(x => x.CastName == castName && x is Animation);
                    if (activity != null)
                    {
                        Animation anoo = activity as Animation;
                        anim.CurrentAnimation = anoo.FirstAnim;
                    }
                    activity = mScript.FirstOrDefault(x => x.CastName == castName && x is Teleport);
                    if (activity != null)
                    {
                        Teleport tele = activity as Teleport;
                        anim.SetPosition(tele.Position);
                        if (tele.IsFlipped != null)
                            anim.HorizontalFlipped = tele.IsFlipped.Value;
                    }
                }
            }
            // Editor mode never auto-plays. Outside the editor, StartActive decides whether
            // playback begins at once or waits for Start.
            if (StartActive && !ContextManager.Singleton.EditorMode)
                mFSM.SetState((int)States.Playing);
            else
                mFSM.SetState((int)States.Idle);
        }

        /// <summary>
        /// Has an effect only from Idle. Calling it while Playing or Stopped does nothing, so a
        /// finished cutscene has to be Reset before it can be started again.
        /// </summary>
        public void Start()
        {
            if (mFSM.IsInState((int)States.Idle))
            {
                mFSM.ChangeState((int)States.Playing);
            }
        }

        private HaxForRenderOverPlatfield mDummy;
        /// <summary>
        /// The first call registers the FSM handlers and creates and adds the overplayfield proxy.
        /// RenderPriority is recomputed on every call. The handlers are added in the order of the
        /// States values Idle, Playing and Stopped; StateIdle is added both first and third.
        /// </summary>
        public override void Init()
        {
            if (!Initialized)
            {
                mFSM.Init();

                mFSM.AddState(StateIdle);
                mFSM.AddState(StatePlay);
                mFSM.AddState(StateIdle);

                mDummy = new HaxForRenderOverPlatfield(this);
                mDummy.Init();
                var g = new GameObjectLayer.GameObjectData(mDummy);
                Scene.Active.AddGameObject(g);
            }

            // The draw priority that owned animators and activity renders use: the TopMost
            // priority plus the BreakableObject game priority, less a small offset.
            RenderPriority = Paris.PrioritySettings.GetRenderPriority(PrioritySettings.Priority.TopMost) + GameRenderPriority.GetRenderPriority(GameRenderPriority.GamePriority.BreakableObject) - 0.0019999999f;
            base.Init();
        }

        /// <summary>
        /// Returns the cutscene to its pre-play condition. It re-adds the proxy and the cutscene
        /// itself to the active scene if they are missing, resets owned animators and activities,
        /// releases camera focus and undoes any flip. The final state then follows the same rule as
        /// SetActivities.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // The proxy is looked up by reference in the scene list. Adding it again without this
            // check would draw the overplayfield layer twice.
            if (!Scene.Active.GameObject2dList.Any(x => x.m_gameObject == mDummy))
            {
                mDummy.Init();
                var g = new GameObjectLayer.GameObjectData(mDummy);
                Scene.Active.AddGameObject(g);
            }

            foreach (var anim in mOwnedAnims)
                anim.Reset();
            foreach (var scr in mScript)
                scr.Reset();
            RestoreFocus();
            HasCameraFocus = false;

            // FlipPositions toggles mFlipped, so calling it here brings mFlipped back to false
            // along with the mirrored positions.
            if (mFlipped)
                FlipPositions();

            FadeFX.Reset();

            Active = true;

            if (!Scene.Active.GameObject2dList.Any(x => x.m_gameObject == this))
            {
                var g = new GameObjectLayer.GameObjectData(this);
                // In the editor, the cutscene's scene entry is marked unsaveable; outside the
                // editor it is saveable.
                g.m_bSaveable = !ContextManager.Singleton.EditorMode;
                Scene.Active.AddGameObject(g);
            }

            if (StartActive && !ContextManager.Singleton.EditorMode)
                mFSM.SetState((int)States.Playing);
            else
                mFSM.SetState((int)States.Idle);
        }

        /// <summary>
        /// Uninitialises and forgets the owned animators. The cast map is left as it is.
        /// </summary>
        public override void Uninit()
        {
            base.Uninit();
            mFSM.Uninit();
            foreach (var anim in mOwnedAnims)
                anim.Uninit();
            mOwnedAnims.Clear();            
        }

        #endregion construction

        #region game loop
        /// <summary>
        /// Owned animators are ticked in every FSM state, not only while Playing, so their
        /// animations keep advancing while the cutscene is Idle or Stopped. The FSM tick then
        /// drives the script, and the fade is ticked last.
        /// </summary>
        public override void Tick(float deltaTime)
        {
            base.Tick(deltaTime);
            
            foreach (var anim in mOwnedAnims)
                anim.Tick(deltaTime);

            mFSM.Tick(deltaTime);

            FadeFX.Tick(deltaTime);
        }

        /// <summary>
        /// Has an effect only when the current script entry is a WaitForTrigger. A trigger sent
        /// earlier is not remembered, because WaitForTrigger.Start clears its flag when that entry
        /// is reached.
        /// </summary>
        public void Trigger()
        {
            if (mCurrentActivity < mScript.Count)
            {
                var acitvity = mScript[mCurrentActivity] as WaitForTrigger;
                if (acitvity != null)
                    acitvity.Trigger();
            }
        }

        #endregion game loop

        #region cast handling

        /// <summary>
        /// Animators the cutscene owns: it ticks, resets, renders and uninitialises them. Casts
        /// added with AddOrUpdateCast are not in this list, so the cutscene neither ticks nor draws
        /// them.
        /// </summary>
        protected List<AnimatedObject2d> mOwnedAnims = new List<AnimatedObject2d>();
        /// <summary>
        /// Creates, initialises and resets a new animator from the animation set path and registers
        /// it under the name. Reusing a name replaces the map entry, but the earlier animator stays
        /// in mOwnedAnims and is still ticked and rendered.
        /// </summary>
        public AnimatedObject2d AddCast(string name, string animationPath)
        {
            var anim = new AnimatedObject2d();
            anim.AnimationSetPath = animationPath;
            anim.Init();
            anim.Reset();
            mOwnedAnims.Add(anim);
            var cast = new OwnedCast { Animator = anim };
            mCast[name] = cast;
            return anim;
        }

        /// <summary>
        /// The text animator joins mOwnedAnims so that it is ticked and reset. The Play render step
        /// skips it, and RenderOverplayfield draws it instead.
        /// </summary>
        internal TextCast AddTextCast(string name)
        {
            var txtCast = new TextCast();
            mOwnedAnims.Add(txtCast.Animator);
            mCast[name] = txtCast;
            return txtCast;
        }

        public void AddTextureCast(string name, string texturePath)
        {
            var cast = new TextureCast(texturePath);
            mOwnedAnims.Add(cast.Animator);
            mCast[name] = cast;
        }

        /// <summary>
        /// Wraps an existing scene object the cutscene does not own. Its position is read and
        /// written relative to the cutscene through GameObjectCast.
        /// </summary>
        public void AddOrUpdateCast(string name, IAnimatedGameObject anim)
        {
            mCast[name] = new GameObjectCast { GameObject = anim, ReferenceCutscene = this };
        }

        /// <summary>
        /// Resolves the id through the object registry. If the id does not resolve to an
        /// IAnimatedGameObject, nothing is added and any existing cast with that name is kept.
        /// </summary>
        public void AddOrUpdateCast(string name, Guid id)
        {
            IAnimatedGameObject go = GameObjectRegistry.Singleton.Resolve(id) as IAnimatedGameObject;
            if (go != null)
            {
                mCast[name] = new GameObjectCast { GameObject = go, ReferenceCutscene = this };
            }
        }

        /// <summary>
        /// Mirrors the script horizontally with ParisMath.InvertX. Teleport and Move targets are
        /// mirrored, Teleport facings are toggled, Move speeds are mirrored, and every owned
        /// animator's flip is toggled and its relative position mirrored. Other activity types are
        /// not changed. mFlipped is toggled each call.
        /// </summary>
        public void FlipPositions()
        {
            mFlipped = !mFlipped;
            foreach (var act in mScript)
            {
                if (act is Teleport)
                {
                    var tele = act as Teleport;
                    tele.Position = ParisMath.InvertX(tele.Position);
                    tele.Flip();
                }
                else if (act is Move)
                {
                    var move = act as Move;
                    move.Position = ParisMath.InvertX(move.Position);
                    move.Speed = ParisMath.InvertX(move.Speed);
                }
            }
            foreach (var anim in mOwnedAnims)
            {
                anim.HorizontalFlipped = !anim.HorizontalFlipped;
                anim.SetPosition(ParisMath.InvertX(anim.Position2D));
            }
        }

        /// <summary>
        /// Common view of a script target: the animator that activities drive, and a position in
        /// the cutscene's coordinate frame.
        /// </summary>
        public interface ICast
        {
            AnimatedObject2d Animator { get; }
            Vector3 Position { get; set; }
        }

        /// <summary>
        /// Adapter for a scene object the cutscene does not own. The getter subtracts the cutscene
        /// position from the object's world position, and the setter adds it back. Activities
        /// therefore work in cutscene-relative coordinates whatever the cast type.
        /// </summary>
        private class GameObjectCast : ICast
        {
            public IAnimatedGameObject GameObject { get; set; }

            public Cutscene ReferenceCutscene { get; set; }

            #region ICast Members

            public AnimatedObject2d Animator { get { return GameObject.Animator; } }

            public Vector3 Position
            {
                get
                {
                    return GameObject.Position.Offset(-ReferenceCutscene.Position);
                }
                set
                {
                    GameObject.Position = value.Offset(ReferenceCutscene.Position);
                }
            }

            #endregion
        }

        /// <summary>
        /// Turns a single texture into a one-animation, one-frame animator. The frame rectangle
        /// covers the whole texture bounds, so a still image can be driven by the same activities
        /// as animated casts.
        /// </summary>
        private class TextureCast : ICast
        {
            public TextureCast(string texturePath)
            {
                Texture2D text = ContextManager.Singleton.LoadContent<Texture2D>(texturePath);
                var dummyAnim = new AnimatedObject2dData.Animation { cycleOnLastFrame = true, frame = new List<AnimatedObject2dData.Frame> { new AnimatedObject2dData.Frame { rect = text.Bounds } }, name = "dummy" };
                var data = new AnimatedObject2dData();
                data.Texture.Add(text);
                data.TextureFilename = new List<string> { texturePath };
                data.AnimationList.Add(dummyAnim);
                Animator = new AnimatedObject2d();
                Animator.AnimationData = data;
            }

            public float Priority { get; set; }

            public AnimatedObject2d Animator { get; private set; }

            public Vector3 Position
            {
                get
                {
                    return Animator.Position2D.ToVector3();
                }
                set
                {
                    Animator.SetPosition(value.ToVector2());
                }
            }
        }

        /// <summary>
        /// Cast that shows localised text. Its animator starts hidden, and Text activities set
        /// TextID and Visible and record themselves in CurrentTextActivity, so a new Text on the
        /// same cast can find and end the old one.
        /// </summary>
        internal class TextCast : ICast
        {
            public TextCast()
            {
                Scale = 1f;
                Animator = new TextAnimatedObject { Cast = this };
                Animator.Visible = false;
            }

            public Renderer.Alignement Alignment { get; set; }

            public FontData.FontType Font { get; set; }

            public LocID TextID { get; set; }

            public float Scale { get; set; }

            internal class TextAnimatedObject : AnimatedObject2d
            {
                public TextCast Cast;
                /// <summary>
                /// Replaces sprite drawing with text drawing. The text is placed at the rounded
                /// camera position plus the animator's own position, so it is placed relative to
                /// the camera, not the cutscene. The passed position, priority and flip values are
                /// not used.
                /// </summary>
                public override void Render(Vector2 i_vPos, float i_fPriority, int i_iCurrentAnimation, int i_iCurrentFrame, int i_animationTexture, bool i_bHorizontalFlip, bool i_bVerticalFlip, Color i_color)
                {
                    if (Visible)
                    {
                        Vector2 textPos = ParisMath.Round(Scene.Active.CurrentCamera.Position2D) + Position2D;
                        Renderer.Singleton.DrawTextAligned((int)Cast.Font, textPos, LocUtils.GetText(Cast.TextID), AnimColor, Cast.Alignment, Cast.Scale);
                    }
                }
            }

            #region ICast Members

            public AnimatedObject2d Animator { get; set; }


            public Vector3 Position
            {
                get
                {
                    return Animator.Position2D.ToVector3();
                }
                set
                {
                    Animator.SetPosition(value.ToVector2());
                }
            }

            #endregion
            /// <summary>
            /// The Text activity that currently owns this cast, or null. Text.Start uses it to
            /// detect a conflict, and Text.End clears it only when the ending activity is the
            /// owner.
            /// </summary>
            public Text CurrentTextActivity { get; set; }
        }

        /// <summary>
        /// Cast for animators created by AddCast. The position is stored directly on the animator
        /// and is already relative to the cutscene.
        /// </summary>
        protected class OwnedCast : ICast
        {
            #region ICast Members

            public AnimatedObject2d Animator { get; set; }

            public Vector3 Position
            {
                get
                {
                    return Animator.Position2D.ToVector3();
                }
                set
                {
                    Animator.SetPosition(value.ToVector2());
                }
            }

            #endregion
        }

        #endregion cast handling

        #region rendering
        /// <summary>
        /// The base render runs first, then the FSM render step. Only the Play handler draws
        /// anything, so outside Playing the cutscene draws nothing here.
        /// </summary>
        public override void Render()
        {
            base.Render();
            mFSM.Render();
        }

        public override Rectangle GetVisibilityZone()
        {
            return GetSelectionZone();
        }

        /// <summary>
        /// Called by the proxy object, not by the scene's normal render of the cutscene. While
        /// Playing, it draws the fade over the camera's view rectangle, from the camera position to
        /// that position plus the screen size. It then draws the text animators that the Play
        /// render step skipped.
        /// </summary>
        private void RenderOverplayfield()
        {
            if (mFSM.IsInState((int)States.Playing))
            {
                FadeFX.Render(Scene.Active.CurrentCamera.Position2D, Scene.Active.CurrentCamera.Position2D + Constants.GAME_SCREENSIZE);
                foreach (var text in mOwnedAnims.Where(a => a is TextCast.TextAnimatedObject))
                {
                    text.Render();
                }
            }
        }

        /// <summary>
        /// Editor preview. Each owned animator is moved to world space by adding the cutscene
        /// position, drawn, then restored, so its stored relative position is unchanged. When the
        /// cutscene is selected, the first CameraLock zone in the script is outlined at the
        /// cutscene's offset.
        /// </summary>
        public override void RenderEditor()
        {
            foreach (var anim in mOwnedAnims)
            {
                var pos = anim.Position2D;
                anim.SetPosition(pos + Position2D);
                anim.Render(RenderPriority);
                anim.SetPosition(pos);
            }
            if (mOwnedAnims.Count == 0 && Selected)
                Renderer.Singleton.DrawBox(GetSelectionZone(), Color.DarkCyan.WithAlpha(0.5f));
            if (Selected)
            {
                CameraLock activity = mScript.FirstOrDefault(a => a is CameraLock) as CameraLock;
                if (activity != null)
                {
                    Renderer.Singleton.DrawRectangle(activity.Zone.OffsetExt(Position), Color.Azure);
                }
            }
            base.RenderEditor();
        }

        public override string GetEditorTexture()
        {
            return "Editor\\Objects\\clapperboard";
        }

        /// <summary>
        /// A 64x64 box centred on the cutscene, grown to cover each owned animator's current frame
        /// offset by the cutscene position. For example, a cutscene at (100,100) with no animators
        /// gives (68,68,64,64). The Play tick uses this zone to decide which cameras to capture.
        /// </summary>
        public override Rectangle GetSelectionZone()
        {
            var zone = new Rectangle((int)Position.X - 32, (int)Position.Y - 32, 64, 64);
            foreach (var anim in mOwnedAnims)
            {
                zone = Rectangle.Union(zone, anim.GetCurrentFrameRect(true).OffsetExt(Position));
            }
            return zone;
        }
        
        /// <summary>
        /// Cameras currently following the cutscene. StealFocus adds to it and RestoreFocus empties
        /// it, and the Play tick checks it so that no camera is captured twice.
        /// </summary>
        List<GameCamera2d> mCameras = new List<GameCamera2d>();
        /// <summary>
        /// Makes the camera also follow the cutscene. If the camera must frame a Player, that
        /// player is flagged as in a cutscene until RestoreFocus.
        /// </summary>
        public void StealFocus(GameCamera2d camera)
        {
            Player player = camera.MustFrameActor as Player;
            if (player != null)
                player.InCutscene = true;
            mCameras.Add(camera);
            camera.AddFollow(this);
        }

        /// <summary>
        /// Undoes StealFocus for every captured camera: it removes the follow and clears the
        /// player's cutscene flag. Calling it with no captured cameras does nothing, which is why
        /// Reset and the Idle handler can call it freely.
        /// </summary>
        public void RestoreFocus()
        {
            foreach (var camera in mCameras)
            {
                camera.RemoveFollow(this);
                Player player = camera.MustFrameActor as Player;
                if (player != null)
                    player.InCutscene = false;
            }

            mCameras.Clear();
        }

        #endregion rendering

        #region private functions

        /// <summary>
        /// Runs for every FSM step while in a state registered with this handler. It only releases
        /// camera focus.
        /// </summary>
        public void StateIdle(FSM.StateStep stateStep, float deltaTime) 
        {
            RestoreFocus();
        }
        
        /// <summary>
        /// Drives playback. Constructor resets Time and starts the script from index 0. Tick
        /// advances the time, stops when the script has run out, ticks all started activities,
        /// advances past the current one when it is done, and handles camera capture. Render draws
        /// owned animators and started activities.
        /// </summary>
        public void StatePlay(FSM.StateStep stateStep, float deltaTime)
        {
            switch (stateStep)
            {
                case FSM.StateStep.Constructor:
                    Time = 0f;
                    // Set to -1 so that the increment at the start of StartNextActivity lands on
                    // index 0.
                    mCurrentActivity = -1;
                    StartNextActivity();
                    break;

                case FSM.StateStep.Tick:
                    Time += deltaTime;

                    // Checked before ticking. Once the last entry has been passed, the switch to
                    // Stopped happens on the next tick, and non-blocking activities that are still
                    // running stop being ticked from then on.
                    if (mCurrentActivity >= mScript.Count)
                    {
                        mFSM.ChangeState((int)States.Stopped);
                        break;
                    }

                    // All started activities are ticked, not just the current one, so that
                    // non-blocking activities run in parallel with the blocking entry the script
                    // is waiting on. Activities that never call base.Start stay unstarted and are
                    // never ticked here.
                    foreach (var item in mScript)
                    {
                        if (item.Started)
                            item.Tick(deltaTime);
                    }
                    var activity = mScript[mCurrentActivity];
                    // Only the current entry is polled. An activity that skips base.Start, such as
                    // BigExplosion, is still waited on through this check when it is marked Block.
                    if (activity.IsDone)
                    {
                        StartNextActivity();
                    }

                    if (HasCameraFocus)
                    {
                        var actzone = GetSelectionZone();
                        foreach (var camera in Scene.Active.GameCameras)
                        {
                            // A camera is captured only when its screen zone overlaps the
                            // cutscene's selection zone. Cameras already in mCameras are skipped.
                            if (!mCameras.Contains(camera) && camera.GetScreenZone().Intersects(actzone))
                                StealFocus(camera);
                        }
                    }
                    else
                    {
                        RestoreFocus();
                    }
                    break;

                case FSM.StateStep.Render:
                    foreach (var anim in mOwnedAnims)
                    {
                        // Text animators are left to RenderOverplayfield. Each other visible
                        // animator is shifted into world space, drawn at RenderPriority, then
                        // moved back to its relative position.
                        if (anim.Visible && !(anim is TextCast.TextAnimatedObject))
                        {
                            var pos = anim.Position2D;
                            anim.SetPosition(pos + Position2D);
                            anim.Render(RenderPriority);
                            anim.SetPosition(pos);
                        }
                    }
                    foreach (var act in mScript)
                    {
                        if (act.Started)
                            act.Render(RenderPriority);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Starts entries from the next index onward and stops after starting the first Block
        /// entry. For example, with [Teleport(None), Animation(None), Wait(Block), Text(None)]
        /// starting from -1, entries 0 to 2 start and the index stays at 2. When the Wait finishes,
        /// Text starts and the index reaches 4, which equals Count.
        /// </summary>
        private void StartNextActivity()
        {
            mCurrentActivity++;
            while (mCurrentActivity < mScript.Count)
            {
                var activity = mScript[mCurrentActivity];
                // Each activity gets the cast registered under its CastName, or null when there is
                // none. This is normally the case for the empty names used by activities that need
                // no cast.
                activity.Start(mCast.GetValueOrDefault(activity.CastName, null));
                if (activity.Block == Activity.BlockType.Block)
                    return;
                mCurrentActivity++;
            }
        }
        #endregion private functions

        #region CutsceneActivity

        #region base
        /// <summary>
        /// Base for script steps. Start records the target and marks the activity started. The
        /// default Tick calls End once IsDone holds, and End clears Started, so the Play loop stops
        /// ticking it after that. Block decides whether the script waits on the activity before
        /// starting the next one.
        /// </summary>
        public abstract class Activity
        {
            public enum BlockType
            {
                Block,
                None
            }
            /// <summary>
            /// castName selects the cast from the cutscene's map at start; block decides whether
            /// the script waits on this step.
            /// </summary>
            public Activity(string castName, BlockType block)
            {
                CastName = castName;
                Block = block;
            }

            public BlockType Block { get; private set; }
            public bool Started { get; private set; }
            public string CastName { get; private set; }
            protected ICast mTarget;

            public virtual void Reset()
            {
                Started = false;
            }

            public virtual void Start(ICast anim)
            {
                Started = true;
                mTarget = anim;
            }

            public virtual void Tick(float deltatime)
            {
                if (Started && IsDone)
                {
                    End();
                }
            }

            public virtual void Render(float priority) { }

            public virtual void End()
            {
                Started = false;
            }

            public abstract bool IsDone { get; }
        }
        #endregion base

        #region logic
        /// <summary>
        /// Places a cast at a position, in cutscene coordinates, and optionally sets its facing. It
        /// does not block, and it ends any non-blocking Translate that is running on the same cast
        /// so that the Translate does not keep pulling the cast away.
        /// </summary>
        internal class Teleport : Activity, IStoryRefActivity
        {
            public Cutscene Story
            {
                get;
                set;
            }
            public Teleport(string cast, Vector2 pos)
                : base(cast, Cutscene.Activity.BlockType.None)
            {
                Position = pos;
            }

            /// <summary>
            /// IsFlipped is the inverse of facing right, so isFacingRight = true stores false.
            /// </summary>
            public Teleport(string cast, Vector2 pos, bool isFacingRight): base(cast, Cutscene.Activity.BlockType.None)
            {
                Position = pos;
                IsFlipped = !isFacingRight;
            }

            /// <summary>
            /// Null means the teleport leaves the cast's facing alone. Only the three-argument
            /// constructor sets it.
            /// </summary>
            public bool? IsFlipped { get; private set; }

            public Vector2 Position { get; set; }

            /// <summary>
            /// Called by FlipPositions. It inverts a stored facing and leaves null as it is.
            /// </summary>
            public void Flip()
            {
                if (IsFlipped != null)
                    IsFlipped = IsFlipped == null ? (bool?)null : !IsFlipped.GetValueOrDefault();
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                mTarget.Position = Position.ToVector3();
                if (IsFlipped != null)
                    mTarget.Animator.HorizontalFlipped = IsFlipped.GetValueOrDefault();
                // Looks for a Translate on the same cast that is started and non-blocking.
                // Blocking translates are not ended here.
                var trans = Story.Script.FirstOrDefault(a => a.CastName == CastName && a.Started && a is Translate && a.Block == Cutscene.Activity.BlockType.None) as Translate;
                if (trans != null)
                {
                    trans.End();
                }
            }

            /// <summary>
            /// Done when the cast's position equals the target exactly. Since Start writes that
            /// position, this normally holds at once unless something moves the cast afterwards.
            /// </summary>
            public override bool IsDone
            {
                get
                {
                    return mTarget.Position == Position.ToVector3();
                }
            }
        }

        /// <summary>
        /// A blocking step that is never done. The script stops here for good and the cutscene
        /// never reaches Stopped.
        /// </summary>
        internal class BlockForEver : Activity
        {
            public BlockForEver()
                : base("", Cutscene.Activity.BlockType.Block)
            {
            }

            public override bool IsDone
            {
                get
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Switches whether the Play tick captures cameras. Start does not call the base, so
        /// Started stays false: it is applied once at start, never ticked, and does not block.
        /// </summary>
        internal class ChangeCameraFocus : Activity, IStoryRefActivity
        {
            public enum CameraFocus
            {
                Cutscene,
                Player
            }

            private CameraFocus mCameraFocus;

            public Cutscene Story { get; set; }

            public ChangeCameraFocus(CameraFocus target)
                : base("", BlockType.None)
            {
                mCameraFocus = target;
            }

            public override void Start(ICast anim)
            {
                Story.HasCameraFocus = mCameraFocus == CameraFocus.Cutscene;
            }

            public override bool IsDone
            {
                get
                {
                    return true;
                }
            }
        }

        // specialised stuff

        #region Wait
        internal class Wait : Activity
        {
            /// <summary>
            /// Blocks the script for a fixed number of seconds, counted from the tick after it
            /// starts.
            /// </summary>
            public Wait(float time)
                : base("", BlockType.Block)
            {
                Duration = time;
            }

            public float Duration { get; private set; }

            float mTimer;

            public override void Start(ICast anim)
            {
                base.Start(anim);
                this.mTimer = 0f;
            }

            /// <summary>
            /// The timer is advanced before the base Tick checks IsDone. A 1.0 s wait with 0.25 s
            /// frames therefore ends on its fourth tick.
            /// </summary>
            public override void Tick(float deltatime)
            {
                mTimer += deltatime;
                base.Tick(deltatime);
            }

            public override bool IsDone
            {
                get
                {
                    return mTimer >= Duration;
                }
            }
        }

        /// <summary>
        /// Blocks until the player-distance test is met, measured from the cutscene position plus
        /// an offset. A positive distance waits for a living player within that horizontal distance
        /// and within 64 units vertically. A negative distance waits for a living player outside
        /// that box.
        /// </summary>
        internal class WaitForPlayer : Activity, IStoryRefActivity
        {
            float mDistance;
            Vector2 mPosition;

            public Cutscene Story
            {
                get;
                set;
            }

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
                    var pos = mPosition + Story.Position2D; 
                    for (int i = 0, l = PlayerSpawner.Singleton.Players.Count; i < l; ++i)
                    {
                        var player = PlayerSpawner.Singleton.Players[i];
                        // The in-box test is compared with (mDistance > 0). With a distance of 0,
                        // Math.Abs gives 0, the in-box test is always false and equals false, so
                        // any living player satisfies it at once.
                        if (player.IsAlive && (Math.Abs(player.Position.X - pos.X) < Math.Abs(mDistance) && Math.Abs(player.Position.Y - pos.Y) < 64f) == (mDistance > 0f))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Blocks until the current camera is near the cutscene position plus the given offset.
        /// </summary>
        internal class WaitForCameraPosition : Activity, IStoryRefActivity
        {
            Vector2 mPosition;

            public WaitForCameraPosition(Vector2 position)
                : base("", BlockType.Block)
            {
                mPosition = position;
            }

            public Cutscene Story
            {
                get;
                set;
            }

            public override bool IsDone
            {
                get
                {
                    // The squared distance is compared with 4, so the camera must be within 2
                    // units. For example, an offset of (1.5, 1) gives 3.25 and passes, while (2,
                    // 0) gives 4 and does not.
                    return (Scene.Active.CurrentCamera.Position2D - (mPosition + Story.Position2D)).LengthSquared() < 4f;
                }
            }
        }

        /// <summary>
        /// Blocks until the first boss of the given type is dead or captured.
        /// </summary>
        internal class WaitForBossDeath<TBossType> : Activity
            where TBossType : Boss
        {
            Boss mBoss;

            public WaitForBossDeath()
                : base("", Activity.BlockType.Block)
            {
                // The boss is looked up when the activity is constructed, not when it starts. If
                // none of that type is in the active scene at construction, IsDone stays false and
                // the script never passes this step.
                mBoss = (Boss)Scene.Active.GetGameObjectsOfType<TBossType>().FirstOrDefault();
            }

            public override bool IsDone
            {
                get
                {
                    return mBoss != null && (mBoss.IsDead || mBoss.IsCaptured);
                }
            }
        }

        /// <summary>
        /// Blocks until the cast's current frame index reaches the given frame. It compares with
        /// &gt;=, so a frame already passed counts at once.
        /// </summary>
        internal class WaitForFrame : Activity
        {
            int mFrame;

            public WaitForFrame(string actor, int frame)
                : base(actor, BlockType.Block)
            {
                mFrame = frame;
            }

            public override bool IsDone
            {
                get
                {
                    return mTarget.Animator.CurrentFrameID >= mFrame;
                }
            }
        }

        /// <summary>
        /// Blocks until the cast's animator reports its animation finished.
        /// </summary>
        internal class WaitForAnimationEnd : Activity
        {
            public WaitForAnimationEnd(string actor)
                : base(actor, BlockType.Block)
            {
            }

            public override bool IsDone
            {
                get 
                {
                    return mTarget.Animator.Finished;
                }
            }
        }
        #endregion Wait

        internal class PlayMusic : Activity
        {
            /// <summary>
            /// With no track name, Start stops the music instead of playing.
            /// </summary>
            public PlayMusic()
                : this("", false)
            {
                
            }
            public PlayMusic(string trackName, bool loop = true)
                : base("", Activity.BlockType.None)
            {
                mLoop = loop;
                mTrackName = trackName;
            }

            private bool mLoop;
            private string mTrackName;

            /// <summary>
            /// A null or empty track stops the music; any other track is played, looping by
            /// default. It finishes immediately and does not block.
            /// </summary>
            public override void Start(ICast anim)
            {
                base.Start(anim);
                if (string.IsNullOrEmpty(mTrackName))
                    AudioManager.Singleton.StopMusic(false);
                else
                    AudioManager.Singleton.PlayMusic(mTrackName, mLoop, false);
            }

            public override bool IsDone
            {
                get
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Shows or hides a cast. Showing also resets the tint to white, undoing any colour left by
        /// a fade.
        /// </summary>
        internal class Visibility : Activity
        {
            public bool IsVisible { get; private set; }

            public Visibility(string cast, bool isVisible)
                : base(cast, BlockType.None)
            {
                IsVisible = isVisible;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                mTarget.Animator.Visible = IsVisible;
                if (IsVisible)
                    mTarget.Animator.AnimColor = Color.White;
            }

            /// <summary>
            /// Reports the animator's visibility. After a hide this stays false, so the activity
            /// stays started and keeps being ticked; being non-blocking, it does not hold up the
            /// script.
            /// </summary>
            public override bool IsDone
            {
                get
                {
                    return mTarget.Animator.Visible;
                }
            }
        }

        /// <summary>
        /// Spawns debris once at start. With a cast, it covers that cast's current frame in world
        /// space; otherwise it uses the fixed zone and count. It finishes at once.
        /// </summary>
        internal class SpawnDebris : Activity, IStoryRefActivity
        {
            private Rectangle mZone;
            private int mDebrisCount;
            private global::Paris.Game.Actor.DebrisFX.Materials mMaterial;

            public SpawnDebris(string castName, DebrisFX.Materials material)
                : base(castName, Activity.BlockType.None)
            {
                mMaterial = material;
            }

            public SpawnDebris(Rectangle zone, int count, DebrisFX.Materials material)
                : base("", Activity.BlockType.None)
            {
                mZone = zone;
                mDebrisCount = count;
                mMaterial = material;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                if (mTarget != null)
                {
                    var zone = mTarget.Animator.GetCurrentFrameRect(true).OffsetExt(mTarget.Position + Story.Position);
                    // The count scales with the zone: Surface() divided by 576, with a minimum of
                    // 8. For example, a Surface of 18432 gives 32, and a Surface of 1000 gives 8.
                    var count = Math.Max(8, zone.Surface() / (64 * 9));
                    DebrisFX.Spawn(mMaterial, count, 300f, zone, -Vector3.UnitY, 2f * MathHelper.Pi);
                }
                else
                {
                    DebrisFX.Spawn(mMaterial, mDebrisCount, 300f, mZone, -Vector3.UnitY, 2f * MathHelper.Pi);
                }
            }

            public override bool IsDone
            {
                get { return true; }
            }

            public Cutscene Story
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Spawns a big explosion centred on the cast, or on the cutscene origin if there is none,
        /// plus an offset. It blocks by default until the effect is no longer active.
        /// </summary>
        internal class BigExplosion : Activity, IStoryRefActivity
        {
            BigExplosionFX.Patterns mPattern;
            Vector2 mOffset;
            BigExplosionFX mFX;

            public BigExplosion(string cast, BigExplosionFX.Patterns pattern, Vector2 offset, Activity.BlockType block = BlockType.Block)
                : base(cast, block)
            {
                mPattern = pattern;
                mOffset = offset;
                // Reserves one effect instance at construction, before the script runs.
                BigExplosionFX.AllocateInstances(1);
            }

            /// <summary>
            /// Does not call base.Start, so Started stays false and the Play loop never ticks it.
            /// When blocking, it is still waited on through the current-activity IsDone check.
            /// </summary>
            public override void Start(ICast anim)
            {
                var center = anim != null ? anim.Position : Vector3.Zero;
                center += mOffset.ToVector3() + Story.Position;
                mFX = BigExplosionFX.Spawn(center, mPattern);
            }

            public override bool IsDone
            {
                get { return mFX == null || !mFX.Active; }
            }

            public Cutscene Story
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Spawns a very large explosion either after the cast's animation reaches a frame or after
        /// a delay. The effect is offset by the cutscene position and drawn at the cutscene's
        /// render priority.
        /// </summary>
        internal class MegaBigExplosion : Activity, IStoryRefActivity
        {
            BigExplosionFX.Patterns mPattern;
            MegaBigExplosionFX mFX;
            float mTimeToExplode;

            public Cutscene Story
            {
                get;
                set;
            }

            /// <summary>
            /// -1 means the delay constructor was used; any other value selects frame-based timing.
            /// </summary>
            int mFrameToExplode = -1;

            public MegaBigExplosion(string cast, int frame, BigExplosionFX.Patterns pattern, Cutscene.Activity.BlockType blockType = Cutscene.Activity.BlockType.None) 
                : base(cast, blockType)
            {
                mFrameToExplode = frame;
                mPattern = pattern;
                MegaBigExplosionFX.AllocateInstances(1);
            }

            public MegaBigExplosion(string cast, float delay, BigExplosionFX.Patterns pattern, Cutscene.Activity.BlockType blockType = Cutscene.Activity.BlockType.None)
                : base(cast, blockType)
            {
                mTimeToExplode = delay;
                mPattern = pattern;
                MegaBigExplosionFX.AllocateInstances(1);
            }

            /// <summary>
            /// When the cast is an Actor2d, the effect is bound to the actor and frame. Otherwise
            /// the frame is turned into a delay, the animation time up to that frame, and the
            /// effect uses a timer over the cast's current frame rectangle, as the delay
            /// constructor does.
            /// </summary>
            public override void Start(ICast anim)
            {
                base.Start(anim);
                if (mFrameToExplode != -1 && anim is Paris.Engine.Actor2d)
                {
                    mFX = MegaBigExplosionFX.SpawnWithActor(anim as Paris.Engine.Actor2d, mFrameToExplode, null, mPattern);
                }
                else if (mFrameToExplode != -1)
                {
                    mTimeToExplode = mTarget.Animator.GetAnimationDuration(anim.Animator.CurrentAnimation, mFrameToExplode);
                    mFX = MegaBigExplosionFX.SpawnWithTimer(anim.Animator.GetCurrentFrameRect(true), mTimeToExplode, mPattern);
                }
                else
                {
                    mFX = MegaBigExplosionFX.SpawnWithTimer(anim.Animator.GetCurrentFrameRect(true), mTimeToExplode, mPattern);
                }
                mFX.Offset = Story.Position;
                mFX.RenderPriority = Story.RenderPriority;
            }

            public override bool IsDone
            {
                get { return mFX == null || !mFX.Active; }
            }
        }

        /// <summary>
        /// Blocks until Cutscene.Trigger is called while this is the current entry.
        /// </summary>
        internal class WaitForTrigger : Activity
        {
            public WaitForTrigger()
                : base("", BlockType.Block)
            {

            }

            /// <summary>
            /// Clears the flag at start, so a trigger that arrived before this step became current
            /// has no effect.
            /// </summary>
            public override void Start(ICast anim)
            {
                base.Start(anim);
                mTriggered = false;
            }

            bool mTriggered;
            public void Trigger()
            {
                mTriggered = true;
            }

            public override bool IsDone
            {
                get
                {
                    return mTriggered;
                }
            }
        }

        /// <summary>
        /// Toggles the cast's horizontal flip once and finishes immediately.
        /// </summary>
        internal class Flip : Activity
        {
            public Flip(string cast)
                : base(cast, Cutscene.Activity.BlockType.None)
            {

            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                mTarget.Animator.HorizontalFlipped = !mTarget.Animator.HorizontalFlipped;
            }

            public override bool IsDone
            {
                get
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Plays one animation, or a chain of animations, on a cast. It is done when the last
        /// animation in the chain reports finished.
        /// </summary>
        internal class Animation : Activity
        {
            /// <summary>
            /// Used by the editor preview in SetActivities. It returns the first animation id of
            /// the chain.
            /// </summary>
            public int FirstAnim { get { return mSequenceIDs[0]; } }

            private bool mPlayRevesed = false;

            public Animation(string cast, int animationid, Cutscene.Activity.BlockType block = Cutscene.Activity.BlockType.None, bool playReversed=false)
                : base(cast, block)
            {
                mSequenceIDs = new int[] { animationid };
                mPlayRevesed = playReversed;
            }

            public Animation(string cast, int[] animations, Cutscene.Activity.BlockType block = Cutscene.Activity.BlockType.None)
                : base(cast, block)
            {
                this.mSequenceIDs = animations;
            }

            int[] mSequenceIDs;
            int mIdx;

            /// <summary>
            /// Restarts at the first animation and frame 0. Visible is saved and restored around
            /// the switch so that the cast keeps its visibility. Reversed playback applies only to
            /// the single-animation constructor, which is the only one that sets the flag.
            /// </summary>
            public override void Start(ICast anim)
            {
                base.Start(anim);
                mIdx = 0;
                var vis = mTarget.Animator.Visible;
                mTarget.Animator.CurrentAnimation = mSequenceIDs[mIdx];
                mTarget.Animator.CurrentFrameID = 0;
                mTarget.Animator.Visible = vis;
                if (mPlayRevesed)
                    mTarget.Animator.PlayReversed();
            }

            /// <summary>
            /// Moves to the next id each time the current animation finishes. For example, with ids
            /// [3,4,5], 4 starts when 3 finishes and 5 when 4 finishes, and the base Tick then ends
            /// the activity once 5 has finished.
            /// </summary>
            public override void Tick(float deltatime)
            {
                if (mTarget.Animator.Finished && mIdx < mSequenceIDs.Length - 1)
                {
                    mIdx++;
                    var vis = mTarget.Animator.Visible;
                    mTarget.Animator.CurrentAnimation = mSequenceIDs[mIdx];
                    mTarget.Animator.Visible = vis;
                }
                base.Tick(deltatime);
            }

            public override bool IsDone
            {
                get
                {
                    return mTarget.Animator.Finished && mIdx == mSequenceIDs.Length - 1;
                }
            }
        }

        /// <summary>
        /// Fades a cast over a duration. Alpha types change the animator's tint. Mask types leave
        /// the tint as it is and draw a black copy of the frame whose alpha goes from 1 to 0
        /// (MaskIn) or from 0 to 1 (MaskOut).
        /// </summary>
        internal class ActorFade : Activity, IStoryRefActivity
        {
            public enum Types
            {
                AlphaIn, AlphaOut, MaskIn, MaskOut
            }

            float mDuration;
            float mTimer;
            Types mType;
            float mAlpha;

            public ActorFade(string castName, Types type, float duration, Activity.BlockType block = Activity.BlockType.None)
                : base(castName, block)
            {
                mDuration = duration;
                mType = type;
            }

            /// <summary>
            /// Ends any other unfinished ActorFade on the same cast, whatever its type, so two
            /// fades do not fight over the tint. It then makes the cast visible and sets the
            /// starting alpha: 1 for AlphaOut and MaskIn, 0 otherwise.
            /// </summary>
            public override void Start(ICast anim)
            {
                base.Start(anim);
                mTimer = 0f;
                var other = Story.Script.FirstOrDefault(act => act != this && act.GetType() == GetType() && !act.IsDone && act.CastName == CastName);
                if (other != null)
                    other.End();
                mTarget.Animator.Visible = true;
                mAlpha = mType == Types.AlphaOut || mType == Types.MaskIn ? 1 : 0;
                if (mType == Types.AlphaOut || mType == Types.AlphaIn)
                {
                    mTarget.Animator.AnimColor = mType == Types.AlphaOut ? Color.White : Color.Transparent;
                }
            }

            public override void Tick(float deltatime)
            {
                mTimer += deltatime;
                // Linear progress, not clamped. For example, for an AlphaOut over 2 s at 0.5 s,
                // progress is 0.25 and alpha is 0.75. Once the timer passes the duration, the base
                // Tick calls End in the same tick.
                var progress = mTimer / mDuration;
                mAlpha = mType == Types.AlphaOut || mType == Types.MaskIn ? 1 - progress : progress;
                if (mType == Types.AlphaOut || mType == Types.AlphaIn)
                {
                    mTarget.Animator.AnimColor = new Color(Color.White, mAlpha);
                }
                base.Tick(deltatime);
            }

            public override void Render(float priority)
            {
                base.Render(priority);
                if (mType == Types.MaskIn || mType == Types.MaskOut)
                {
                    // Draws the black mask at the cast's world position, the cutscene position
                    // plus the cast position. Its priority is just below the one passed in, with
                    // the cast's current frame and flips.
                    mTarget.Animator.Render(Story.Position2D + mTarget.Position.ToVector2(), priority - 0.0009999999f, mTarget.Animator.CurrentAnimation, mTarget.Animator.CurrentFrameID, 0, mTarget.Animator.HorizontalFlipped, mTarget.Animator.VerticalFlipped, Color.Black.WithAlpha(mAlpha));
               }
            }

            /// <summary>
            /// Resets the tint to white. After AlphaOut the cast is also hidden, so it stays
            /// invisible rather than coming back at full opacity.
            /// </summary>
            public override void End()
            {
                base.End();
                if (mTarget != null)
                {
                    mTarget.Animator.AnimColor = Color.White;
                    if (mType == Types.AlphaOut)
                        mTarget.Animator.Visible = false;
                }
            }

            public override bool IsDone
            {
                get
                {
                    return mTimer >= mDuration;
                }
            }

            public Cutscene Story
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Scales the cast's animation data linearly to a final scale over a duration.
        /// </summary>
        internal class Zoom : Activity
        {
            float mDuration;
            float mTimer;
            float mZoomFinal;
            float mSpeed;
            public Zoom(string castName, float zoomFinal, float duration, Activity.BlockType block)
                : base(castName, block)
            {
                mDuration = duration;
                mZoomFinal = zoomFinal;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                mTimer = 0f;
                // The speed comes from the scale at start. For example, going from 1 to 2 over 0.5
                // s gives 2 per second. With a zero duration the final scale is set at once, and
                // IsDone holds straight away because 0 >= 0.
                if (mDuration > 0f)
                    mSpeed = (mZoomFinal - mTarget.Animator.AnimationData.Scale) / mDuration;
                else
                    mTarget.Animator.AnimationData.Scale = mZoomFinal;
            }

            public override void Tick(float deltatime)
            {
                mTimer += deltatime;
                mTarget.Animator.AnimationData.Scale += mSpeed * deltatime;
                base.Tick(deltatime);
            }

            /// <summary>
            /// Writes the exact final scale, so a frame step that overshoots the target does not
            /// leave the cast off-size.
            /// </summary>
            public override void End()
            {
                base.End();
                mTarget.Animator.AnimationData.Scale = mZoomFinal;
            }
            public override bool IsDone
            {
                get
                {
                    return mTimer >= mDuration;
                }
            }
        }

        /// <summary>
        /// Plays a sound once at start, and only if the cutscene is visible on screen. When
        /// blocking, it waits until the sound stops or the activity is ended.
        /// </summary>
        internal class PlaySFX : Activity, IStoryRefActivity
        {
            global::Paris.Game.Data.SndID mSound;
            public PlaySFX(global::Paris.Game.Data.SndID sound, Activity.BlockType block)
                : base("", block)
            {
                mSound = sound;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                if (Story.IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound((int)mSound);
            }
            bool mEnded;
            public override void End()
            {
                base.End();
                mEnded = true;
            }
            public override bool IsDone
            {
                get
                {
                    // When the cutscene was off screen no sound starts, IsSoundPlaying is false,
                    // and the step counts as done on the first check.
                    return mEnded || (Started && !AudioManager.Singleton.IsSoundPlaying((int)mSound));
                }
            }

            public Cutscene Story
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Ramps a sound's volume in or out over a duration. A fade-out stops the sound at the end,
        /// and the volume is always put back to 1 at End.
        /// </summary>
        internal class FadeSFX : Activity
        {
            global::Paris.Game.Data.SndID mSound;
            internal enum Types
            {
                In, Out
            }
            Types mType;
            float mTimer;
            float mDuration;

            public FadeSFX(global::Paris.Game.Data.SndID snd, Types fade, float duration, Activity.BlockType block)
                : base("", block)
            {
                mSound = snd;
                mType = fade;
                mDuration = duration;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                mTimer = 0f;
                var sfx = AudioManager.Singleton.GetSFX((int)mSound);
                if (sfx != null && mType == Types.In)
                    sfx.Volume = 0f;
            }

            /// <summary>
            /// For example, over 2 s at 0.5 s the volume is 0.25 for a fade-in and 0.75 for a
            /// fade-out. Clamping keeps it in [0,1] after the duration.
            /// </summary>
            public override void Tick(float deltatime)
            {
                mTimer += deltatime;
                var sfx = AudioManager.Singleton.GetSFX((int)mSound);
                if (sfx != null)
                {
                    if (mType == Types.In)
                        sfx.Volume = (mTimer / mDuration).Clamp(0f, 1f);
                    else
                        sfx.Volume = (1f - mTimer / mDuration).Clamp(0f, 1f);
                }
                base.Tick(deltatime);
            }

            public override void End()
            {
                base.End();
                var sfx = AudioManager.Singleton.GetSFX((int)mSound);
                if (sfx != null)
                {
                    if (mType == Types.Out)
                        sfx.Stop();
                    sfx.Volume = 1f;
                }
            }

            public override bool IsDone
            {
                get
                {
                    return mTimer >= mDuration;
                }
            }
        }

        /// <summary>
        /// Asks the audio manager to play the sound on every tick while the cutscene is on screen,
        /// until the duration elapses or a StopSFXLoop ends it.
        /// </summary>
        internal class PlaySFXLoop : Activity, IStoryRefActivity
        {
            float mTimer;
            float mDuration;
            public global::Paris.Game.Data.SndID Sound { get; private set; }

            public PlaySFXLoop(global::Paris.Game.Data.SndID sound, float duration, Activity.BlockType block)
                : base("", block)
            {
                mDuration = duration;
                Sound = sound;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                mTimer = 0f;
            }

            public override void Tick(float deltatime)
            {
                mTimer += deltatime;
                if (Story.IsVisibleOnScreen)
                    AudioManager.Singleton.PlaySound((int)Sound);
                base.Tick(deltatime);
            }

            /// <summary>
            /// Sets the timer past the duration, so IsDone becomes true and StopSFXLoop's search no
            /// longer finds this activity.
            /// </summary>
            public override void End()
            { 
                base.End();
                mTimer = mDuration + 1f;
            }

            public override bool IsDone
            {
                get
                {
                    return mTimer >= mDuration;
                }
            }


            public Cutscene Story
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Ends the first unfinished PlaySFXLoop in this script that uses the same sound, then
        /// finishes at once. Loops in other cutscenes are not affected.
        /// </summary>
        internal class StopSFXLoop : Activity, IStoryRefActivity
        {
            global::Paris.Game.Data.SndID mSound;
            public Cutscene Story
            {
                get;
                set;
            }

            public StopSFXLoop(global::Paris.Game.Data.SndID sound) : base("", BlockType.None)
            {
                mSound = sound;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                var other = Story.Script.FirstOrDefault(act => act is PlaySFXLoop && !act.IsDone && (act as PlaySFXLoop).Sound == mSound);
                if (other != null)
                    other.End();
            }

            public override bool IsDone
            {
                get { return true; }
            }
        }

        /// <summary>
        /// Shows one or more localised strings on a TextCast, splitting the duration evenly between
        /// them. The text hides in the last 0.15 s of each slot. The constructor with only a cast
        /// name has no strings and ends on its first tick.
        /// </summary>
        internal class Text : Activity
        {
            float mDuration;
            float mTimer;
            LocID[] mLoc;

            public Text(string castName)
                : base(castName, Activity.BlockType.None)
            {
                mLoc = null;
            }

            public Text(string castName, LocID[] loc, float duration)
                : base(castName, Activity.BlockType.None)
            {
                mLoc = loc;
                mDuration = duration;
            }

            public Text(string castName, LocID loc, float duration)
                : this(castName, new[] { loc }, duration)
            {

            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                mTimer = 0f;
                var castAnim = anim as TextCast;
                if (castAnim != null)
                {
                    // If another Text already owns the cast, that one is ended and the cast
                    // hidden. This activity then starts its timer at -1.5, so it runs 1.5 s
                    // longer, and its first string is set by Tick rather than here.
                    if (castAnim.CurrentTextActivity != null) // text conflict
                    {
                        mTimer = -1.5f;
                        castAnim.CurrentTextActivity.End();
                        castAnim.Animator.Visible = false;
                    }
                    else if (mLoc != null && mLoc.Length > 0)
                    {
                        castAnim.TextID = mLoc[0];
                        castAnim.Animator.Visible = true;
                    }
                    castAnim.CurrentTextActivity = this;
                }
            }

            public override void Tick(float deltatime)
            {
                // With no strings there is nothing to show. End clears the cast and hides it
                // straight away.
                if (mLoc == null || mLoc.Length == 0)
                {
                    End();
                }
                else
                {
                    mTimer += deltatime;

                    var frameTime = mDuration / mLoc.Length;

                    // Blanks the text near the end of each slot. For example, with a duration of 6
                    // and 3 strings, each slot is 2 s long; at 1.9 s, 1.9 % 2 = 1.9 > 1.85 and the
                    // text is hidden. At 2.5 s the slot index is floor(1.25) = 1, so the second
                    // string is shown.
                    if (mTimer % frameTime > frameTime - 0.15f)
                    {
                        mTarget.Animator.Visible = false;
                    }
                    else
                    {
                        var castAnim = mTarget as TextCast;
                        if (castAnim != null)
                        {
                            // The index is clamped to the last string, so the tick where the timer
                            // passes the duration still shows a valid entry.
                            int frame = (int)((mTimer / frameTime).Clamp(0, mLoc.Length - 1).Floor());
                            castAnim.TextID = mLoc[frame];
                            castAnim.Animator.Visible = true;
                        }
                    }

                    base.Tick(deltatime);
                }
            }

            /// <summary>
            /// Clears TextID and ownership only if this activity still owns the cast, so ending a
            /// displaced Text does not wipe out its successor. The cast is hidden in either case.
            /// </summary>
            public override void End()
            {
                var castAnim = mTarget as TextCast;
                if (castAnim != null && castAnim.CurrentTextActivity == this)
                {
                    castAnim.TextID = LocID.Count;
                    castAnim.CurrentTextActivity = null;
                }
                mTarget.Animator.Visible = false;
                base.End();
            }

            public override bool IsDone
            {
                get
                {
                    // Uses >, not >=, so the activity lasts a little past its duration. That gives
                    // the last slot's hide window a chance to take effect.
                    return mTimer > mDuration;
                }
            }
        }

        /// <summary>
        /// Moves a cast in a straight line to a target in cutscene coordinates over a fixed time,
        /// then snaps it exactly onto the target.
        /// </summary>
        internal class Translate : Activity
        {
            float mTimer = 0f;
            float mDuration;
            Vector2 mSpeed;
            Vector2 mTargetPos;
            bool mIsDone;

            public Translate(string castName, Vector2 target, float time, Activity.BlockType block)
                : base(castName, block)
            {
                mTargetPos = target;
                mDuration = time;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                mIsDone = false;
                mTimer = 0f;
                // The speed comes from the position at start. For example, moving from (0,0) to
                // (100,50) over 2 s gives (50,25) per second.
                mSpeed = (mTargetPos - anim.Position.ToVector2()) / mDuration;
            }

            public override void Tick(float deltatime)
            {
                if (mIsDone)
                    return;
                mTimer += deltatime;

                mTarget.Position += mSpeed.ToVector3() * deltatime;

                if (mTimer > mDuration)
                {
                    mIsDone = true;
                    mTarget.Position = mTargetPos.ToVector3();
                }
                base.Tick(deltatime);
            }

            /// <summary>
            /// Only marks the move done, without calling the base End, so Started stays true. Tick
            /// returns early from then on, which is how Teleport stops a running Translate.
            /// </summary>
            public override void End()
            {
                mIsDone = true;
            }

            public override bool IsDone
            {
                get
                {
                    return mIsDone;
                }
            }
        }

        /// <summary>
        /// Walks a cast toward a target at a fixed speed. It can use separate start, cycle and end
        /// animations and turns the cast to face the direction of travel. It is done only when the
        /// cast stands exactly on the target.
        /// </summary>
        internal class Move : Activity
        {
            bool mRelative;
            bool mIsDone;
            float mTimer;
            int mStartAnimationID;
            int mCycleAnimationID;
            int mEndAnimationID;
            public Vector2 Position { get; set; }
            public Vector2 Speed { get; set; }

            /// <summary>
            /// Relative form: the target is worked out at start as the cast position plus speed
            /// times time. For example, a start at (50,0), a speed of (100,0) and 2 s give (250,0).
            /// </summary>
            public Move(string cast, float time, Vector2 speed, int animationid, Activity.BlockType block = Activity.BlockType.None)
                : base(cast, block)
            {
                mRelative = true;
                mTimer = time;
                Init(Vector2.Zero, speed, animationid, animationid, animationid);
            }

            public Move(string cast, Vector2 targetpos, Vector2 speed, int animationid, Activity.BlockType block = Activity.BlockType.None)
                : base(cast, block)
            {
                Init(targetpos, speed, animationid, animationid, animationid);
            }

            public Move(string cast, Vector2 targetpos, Vector2 speed, int startAnim, int cycleAnim, int endAnim, Activity.BlockType block = Activity.BlockType.None)
                : base(cast, block)
            {
                Init(targetpos, speed, startAnim, cycleAnim, endAnim);
            }

            private void Init(Vector2 pos, Vector2 speed, int startAnim, int cycleAnim, int endAnim)
            {
                mStartAnimationID = startAnim;
                mCycleAnimationID = cycleAnim;
                mEndAnimationID = endAnim;
                Position = pos;
                Speed = speed;
                mIsDone = false;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                if (mRelative)
                    Position = anim.Position.ToVector2() + Speed * mTimer;
                mTarget.Animator.CurrentAnimation = mStartAnimationID;
                
                // Sets the facing only when the target is not straight above or below: flipped
                // when the target lies to the left.
                if ( Math.Abs( mTarget.Position.X - Position.X ) > Single.Epsilon )
                    mTarget.Animator.HorizontalFlipped = mTarget.Position.X > Position.X;
            }

            public override void Tick(float deltatime)
            {
                if (mIsDone)
                    return;
                // Switches from the start animation to the looping one once the start animation
                // finishes. With a single animation id the three ids are equal and no switch
                // happens.
                if (mStartAnimationID != mCycleAnimationID && mTarget.Animator.CurrentAnimation == mStartAnimationID && mTarget.Animator.Finished)
                {
                    mTarget.Animator.CurrentAnimation = mCycleAnimationID;
                }

                var pos = mTarget.Position.Offset(Speed.ToVector3() * deltatime);
                // Clamps each axis separately so the cast stops exactly on the target rather than
                // overshooting it. That exact stop is what allows the equality test below to
                // succeed.
                if (Speed.X < 0f && pos.X < Position.X || Speed.X > 0f && pos.X > Position.X) pos.X = Position.X;
                if (Speed.Y < 0f && pos.Y < Position.Y || Speed.Y > 0f && pos.Y > Position.Y) pos.Y = Position.Y;
                mTarget.Position = pos;

                if (mTarget.Position == Position.ToVector3())
                    mIsDone = true;
                if (mIsDone && mEndAnimationID != mCycleAnimationID)
                    mTarget.Animator.CurrentAnimation = mEndAnimationID;

                base.Tick(deltatime);
            }

            public override bool IsDone
            {
                get
                {
                    return mIsDone;
                }
            }

        }

        /// <summary>
        /// Drops a cast under gravity to a target Y, plays a landing sound if the cutscene is on
        /// screen, then plays the landing animation and settles into the idle animation.
        /// </summary>
        internal class Fall : Activity, IStoryRefActivity
        {
            float mSpeed;
            float mTargetHeight;
            int mIdleAnim;
            int mLandAnim;
            int mFallAnim;

            /// <summary>
            /// With one animation id, fall, land and idle are the same, so reaching the target
            /// height satisfies IsDone at once.
            /// </summary>
            public Fall(string castName, float targetHeight, int fallAnim, Activity.BlockType block)
                : this(castName, targetHeight, fallAnim, fallAnim, fallAnim, block)
            {

            }

            public Fall(string castName, float targetHeight, int fallAnim, int landAnim, int idleAnim, Activity.BlockType block)
                : base(castName, block)
            {
                mTargetHeight = targetHeight;
                mIdleAnim = idleAnim;
                mLandAnim = landAnim;
                mFallAnim = fallAnim;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                mTarget.Animator.CurrentAnimation = mFallAnim;
                mSpeed = 0f;
            }

            public override void Tick(float deltatime)
            {
                if (mTarget.Animator.CurrentAnimation == mFallAnim)
                {
                    // Speed builds up by the player gravity each tick and is clamped to [0,
                    // GRAVITY_MAX.Y]. The Y position is capped at the target height, so the
                    // landing test is exact.
                    mSpeed += PlayerSettings.GRAVITY_ACCEL.Y * deltatime;
                    mSpeed = mSpeed.Clamp(0f, PlayerSettings.GRAVITY_MAX.Y);
                    var pos = mTarget.Position.Offset(0, mSpeed * deltatime, 0);
                    if (pos.Y > mTargetHeight) pos.Y = mTargetHeight;
                    mTarget.Position = pos;

                    if (mTarget.Position.Y == mTargetHeight)
                    {
                        if (Story.IsVisibleOnScreen)
                            AudioManager.Singleton.PlaySound((int)global::Paris.Game.Data.SndID.LandHeavyGround);
                        mTarget.Animator.CurrentAnimation = mLandAnim;
                    }
                }
                else if (mTarget.Animator.CurrentAnimation == mLandAnim && mTarget.Animator.Finished)
                {
                    mTarget.Animator.CurrentAnimation = mIdleAnim;
                }

                base.Tick(deltatime);
            }

            public override bool IsDone
            {
                get
                {
                    return mTarget.Position.Y == mTargetHeight && mTarget.Animator.CurrentAnimation == mIdleAnim;
                }
            }

            public Cutscene Story
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Moves the whole cutscene, to a fixed position or to a reference object's position plus
        /// an offset. Owned casts and later cutscene-relative targets move with it.
        /// </summary>
        internal class DisplaceScene : Activity, IStoryRefActivity
        {
            GameObject2d mReference;
            Vector3 mPosition;

            public Cutscene Story
            {
                get;
                set;
            }

            public DisplaceScene(GameObject2d go, Vector3 offset)
                : base("", Activity.BlockType.None)
            {
                mReference = go;
                mPosition = offset;
            }

            public DisplaceScene(Vector3 position)
                : base("", Activity.BlockType.None)
            {
                mPosition = position;
            }

            /// <summary>
            /// Does not call base.Start, so Started stays false; it is applied once, never ticked,
            /// and finishes at once.
            /// </summary>
            public override void Start(ICast anim)
            {
                if (mReference != null)
                    Story.Position = mReference.Position + mPosition;
                else
                    Story.Position = mPosition;
            }

            public override bool IsDone
            {
                get { return true; }
            }
        }

        /// <summary>
        /// Snaps a camera to the cutscene position plus an offset, using the current camera or,
        /// failing that, the first GameCamera2d in the scene. ForceReset is set before the position
        /// is written.
        /// </summary>
        internal class CameraTeleport : Activity, IStoryRefActivity
        {
            Vector2 mPosition;

            public Cutscene Story
            {
                get;
                set;
            }

            public CameraTeleport(Vector2 position)
                : base("", Activity.BlockType.Block)
            {
                mPosition = position;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                var cam = Scene.Active.CurrentCamera ?? Scene.Active.GetGameObjectsOfType<GameCamera2d>().FirstOrDefault();
                var pos = Story.Position2D + mPosition;
                cam.ForceReset = true;
                cam.Position2D = pos;
            }

            public override bool IsDone
            {
                get { return true; }
            }
        }

        /// <summary>
        /// Drives the cutscene's own FadeFX. In calls StopFade and Out calls StartFade with the
        /// duration and colour. It is done when the fade reports it is no longer fading, and the
        /// colour defaults to black.
        /// </summary>
        internal class ScreenFade : Activity, IStoryRefActivity
        {
            public enum Types
            {
                In,
                Out
            }

            Types mType;
            float mDuration;
            Color mColor;

            public Cutscene Story
            {
                get;
                set;
            }

            public ScreenFade(Types type, float duration, Color color, Activity.BlockType block)
                : base("", block)
            {
                mColor = color;
                mType = type;
                mDuration = duration;
            }

            public ScreenFade(Types type, float duration, Activity.BlockType block)
                : this(type, duration, Color.Black, block)
            {

            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                if (mType == Types.In)
                {
                    Story.FadeFX.StopFade(mDuration, mColor);
                }
                else
                {
                    Story.FadeFX.StartFade(mDuration, mColor);
                }
            }

            public override bool IsDone
            {
                get 
                {
                    return !Story.FadeFX.IsFading;
                }
            }
        }

        /// <summary>
        /// Same as ScreenFade, but on the current camera's fader rather than the cutscene's own
        /// full-screen fade.
        /// </summary>
        internal class CameraFade : Activity
        {
            public enum Types
            {
                In,
                Out
            }

            Types mType;
            float mDuration;
            Color mColor;

            public CameraFade(Types type, float duration, Color color, Activity.BlockType block = Activity.BlockType.None)
                : base("", block)
            {
                mColor = color;
                mType = type;
                mDuration = duration;
            }

            public CameraFade(Types type, float duration, Activity.BlockType block = Activity.BlockType.None)
                : this(type, duration, Color.Black, block)
            {

            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                if (mType == Types.In)
                {
                    Scene.Active.CurrentCamera.Fader.StopFade(mDuration, mColor);
                }
                else
                {
                    Scene.Active.CurrentCamera.Fader.StartFade(mDuration, mColor);
                }
            }

            public override bool IsDone
            {
                get
                {
                    return !Scene.Active.CurrentCamera.Fader.IsFading;
                }
            }
        }

        /// <summary>
        /// Pans the current camera to the cutscene position plus an offset, either at a given speed
        /// or over a given duration. It is done when the camera is exactly on the target.
        /// </summary>
        internal class CameraPan : Activity, IStoryRefActivity
        {
            Vector2 mTarget;
            Vector2 mTargetPos;
            Vector2 mSpeed;
            float? mDuration;

            public Cutscene Story
            {
                get;
                set;
            }

            public CameraPan(Vector2 target, float duration, Activity.BlockType block = Activity.BlockType.None)
                : base("", block)
            {
                mTarget = target;
                mDuration = duration;
            }

            public CameraPan(Vector2 target, Vector2 speed, Activity.BlockType block = Activity.BlockType.None)
                : base("", block)
            {
                mTarget = target;
                mSpeed = speed;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                // A non-empty locked zone clamps the target inside it, so a pan cannot be asked to
                // leave a CameraLock area. The duration form works out its speed from the camera's
                // current position to the clamped target.
                var zone = Scene.Active.CurrentCamera.LockedZone;
                mTargetPos = Story.Position2D + mTarget;
                if ( !zone.IsEmpty )
                    mTargetPos = mTargetPos.Clamp( zone );
                if (mDuration != null)
                {
                    var diff = mTargetPos - Scene.Active.CurrentCamera.Position2D;
                    mSpeed = diff / mDuration.Value;
                }
            }

            public override void Tick(float deltatime)
            {
                var pos = Scene.Active.CurrentCamera.Position2D;
                pos += mSpeed * deltatime;
                // Each axis snaps to the target once passed, which lets the exact equality in
                // IsDone succeed. An axis with zero speed is not moved.
                if (mSpeed.X > 0f && pos.X > mTargetPos.X || mSpeed.X < 0f && pos.X < mTargetPos.X) pos.X = mTargetPos.X;
                if (mSpeed.Y > 0f && pos.Y > mTargetPos.Y || mSpeed.Y < 0f && pos.Y < mTargetPos.Y) pos.Y = mTargetPos.Y;
                Scene.Active.CurrentCamera.Position2D = pos;
                base.Tick(deltatime);
            }

            public override bool IsDone
            {
                get
                {
                    return Scene.Active.CurrentCamera.Position2D == mTargetPos;
                }
            }
        }

        /// <summary>
        /// Restricts the current camera to a zone in cutscene coordinates and keeps the zone up to
        /// date with the cutscene position. Only the most recently started lock does this.
        /// </summary>
        internal class CameraLock : Activity, IStoryRefActivity
        {
            /// <summary>
            /// Static, so it is shared by every cutscene: starting any CameraLock marks the
            /// previous one as done. The weak reference does not keep the old activity alive.
            /// </summary>
            static WeakReference mCurrent;
            bool mIsDone;

            public Cutscene Story
            {
                get;
                set;
            }

            public Rectangle Zone
            {
                get;
                set;
            }

            public CameraLock(Rectangle zone)
                : base("", Activity.BlockType.None)
            {
                Zone = zone;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                if (mCurrent != null)
                {
                    var old = mCurrent.Target as CameraLock;
                    if (old != null)
                        old.mIsDone = true;
                }
                mIsDone = false;
                mCurrent = new WeakReference(this);
                Scene.Active.CurrentCamera.LockedZone = Zone.OffsetExt(Story.Position);
            }

            /// <summary>
            /// Only the current lock re-applies its zone, so an older lock that is still being
            /// ticked cannot override a newer one.
            /// </summary>
            public override void Tick(float deltatime)
            {                
                var curAct = mCurrent.Target as CameraLock;
                if (curAct == this)
                    Scene.Active.CurrentCamera.LockedZone = Zone.OffsetExt(Story.Position);
                base.Tick(deltatime);
            }

            public override bool IsDone
            {
                get
                {
                    return mIsDone;
                }
            }
        }

        /// <summary>
        /// Switches the game to another context with a black transition of the given time. It
        /// blocks but finishes at once.
        /// </summary>
        internal class SwitchContext : Activity
        {
            float mTime;
            string mNextContext;
            public SwitchContext(string nextContext, float time = 0.01f)
                : base("", Activity.BlockType.Block)
            {
                mNextContext = nextContext;
                mTime = time;
            }

            public override void Start(ICast anim)
            {
                base.Start(anim);
                ContextManager.Singleton.SwitchToContext(mNextContext, mTime, Color.Black);
            }

            public override bool IsDone
            {
                get
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Hands over to another cutscene. Every other started, unfinished activity in this script
        /// is ended, then the other cutscene is started, which has an effect only if it is Idle.
        /// Start does not call the base, so Started stays false.
        /// </summary>
        internal class StartCutscene : Activity, IStoryRefActivity
        {
            Cutscene mNextCutscene;

            public Cutscene Story
            {
                get;
                set;
            }

            public StartCutscene(Cutscene cutscene)
                : base("", BlockType.Block)
            {
                mNextCutscene = cutscene;
            }

            public override void Start(ICast anim)
            {
                if ( mNextCutscene != null )
                {
                    foreach (var activity in Story.Script.Where(x => x.Started && !x.IsDone && x != this))
                        activity.End();
                    mNextCutscene.Start();
                }
            }

            public override bool IsDone
            {
                get
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Blocks until the cutscene's play time reaches an absolute value. For example, a
        /// WaitCutsceneTime(5) reached 3 s into playback waits 2 s more.
        /// </summary>
        internal class WaitCutsceneTime : Activity, IStoryRefActivity
        {
            float mTime;

            public WaitCutsceneTime(float time)
                : base("", BlockType.Block)
            {
                mTime = time;
            }

            public override bool IsDone
            {
                get
                {
                    return Story.Time >= mTime;
                }
            }

            public Cutscene Story
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Marks the current mission's main mission as completed, if there is a current mission. It
        /// finishes at once.
        /// </summary>
        internal class CompleteMission : Activity
        {
            public CompleteMission()
                : base("", Activity.BlockType.None)
            {

            }

            public override void Start(ICast anim)
            {
                if ( MissionData.CurrentMission != null )
                    MissionData.CurrentMission.MainMission.Completed = true;
            }

            public override bool IsDone
            {
                get
                {
                    return true;
                }
            }
            
        }

        /// <summary>
        /// Sends a Died message for the first object of type T in the active scene, only on the
        /// network host. It finishes at once.
        /// </summary>
        internal class SendDiedMessage<T> : Activity
            where T : Character
        {
            public SendDiedMessage()
                : base("", Activity.BlockType.None)
            {

            }

            public override void Start(ICast anim)
            {
                var character = Scene.Active.GetGameObjectsOfType<T>().FirstOrDefault();
                if (character != null && NetworkManagerBase.Singleton.IsHost)
                    MessageSystem.Singleton.SendMessage(character, (int)MessageType.Died, null, true, true);
            }

            public override bool IsDone
            {
                get
                {
                    return true;
                }
            }

        }

        #endregion logic
        #endregion cutscene activities

        /// <summary>
        /// Activities that read the owning cutscene. SetActivities fills Story for each activity
        /// that implements this interface.
        /// </summary>
        protected interface IStoryRefActivity
        {
            Cutscene Story { get; set; }
        }
    }
}
