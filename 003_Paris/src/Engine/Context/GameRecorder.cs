#region Using Directives

using System;
using System.Collections.Generic;
using Paris.Engine;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.System.Input;

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

#endregion

namespace Paris.Engine.Context
{
    /// <summary>
    /// This class handles recording and playback of gameplay on a given Context. Going into or out of play mode
    /// force the context to empty, reload and clear any sounds or music. Input is replaced and datais fed ticking
    /// with the recorded input. 
    /// </summary>
    public class GameRecorder
    {
        /// <summary>
        /// Seconds used for the context switch fade, the playback fade-in, and how early before the
        /// end the playback fade-out starts.
        /// </summary>
        const float FADE_DURATION = 1.50f;
        public enum RecordingState
        {
            Idle,
            Recording,
            Playing,
        }

        /// <summary>
        /// Determines if we are using recording and if recording and playback can be activated
        /// </summary>
        public bool RecordingEnabled { get; set; }

        /// <summary>
        /// The key to access recording mode.
        /// </summary>
        public Microsoft.Xna.Framework.Input.Keys RecordKey { get; set; }

        /// <summary>
        /// The key to access playback mode.
        /// </summary>
        public Microsoft.Xna.Framework.Input.Keys PlayKey { get; set; }

        public RecordingState CurrentState { get { return mState; } }

        GameRecording mGameRecording = null;
        float mTimer = 0.0f;
        RecordingState mState = RecordingState.Idle;
        int mCurrentFrame;
        float mCurrenFrameDuration;
        List<Keys> mEnabledKeys;
        /// <summary>
        /// True only when StartPlayback switched to the recording's level. This makes Stop pop that
        /// context and enables the end-of-playback fade.
        /// </summary>
        bool mStackedContext = false;
        /// <summary>
        /// StartPlayback clears this so that the first Playing tick reseeds and resets the scene
        /// once the target scene has started.
        /// </summary>
        bool mFirstFrameProcessed = false;

        public List<Microsoft.Xna.Framework.Input.Keys> EnabledKeys
        {
            // Reading this mutates the list. RecordKey and PlayKey are added if absent, so the
            // list handed to ApplyInputFrame always holds both.
            get 
            {
                // these two must always be enabled
                if (!mEnabledKeys.Contains(RecordKey)) mEnabledKeys.Add(RecordKey);
                if (!mEnabledKeys.Contains(PlayKey)) mEnabledKeys.Add(PlayKey);
                return mEnabledKeys; 
            }
            // Stores the given list itself, and the next read adds the two keys to it. A null list
            // throws on the next read.
            set { mEnabledKeys = value; }
        }

        public bool IsPlaying { get { return CurrentState == RecordingState.Playing; } }
        public bool IsIdle { get { return CurrentState == RecordingState.Idle; } }
        public bool IsRecording { get { return CurrentState == RecordingState.Recording; } }

        public GameRecording Recording { get { return mGameRecording; } }

        private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        static GameRecorder msSingleton = null;
        static public GameRecorder Singleton { get { return msSingleton; } }

        public GameRecorder()
        {
            // Each construction replaces Singleton, so the last recorder created wins.
            msSingleton = this;
            EnabledKeys = new List<Keys>();
            RecordingEnabled = false;
        }

        #region Recording Methods

        /// <summary>
        /// Enters the recording mode, ie activates the code that records all inputs so that they can
        /// be played back later. You should resume playing after the call with the same context you were
        /// playing before.
        /// </summary>
        public void StartRecording()
        {
            // The constructor captures the level path, the host save and object start states now,
            // before Reset runs.
            mGameRecording = new GameRecording();
            mGameRecording.UseCompression = true;
            // The order must match playback: seed, Reset, then ApplyStartingProperties. This lets
            // both runs consume the same random sequence from the same state.
            ParisMath.Randomize(mGameRecording.RandomSeed);
            Scene2d.Active.Reset();
            mGameRecording.ApplyStartingProperties();
            mTimer = 0;
            mCurrentFrame = 0;
            mState = RecordingState.Recording;           
        }

        /// <summary>
        /// Enters the playback mode, ie activates the code that lets us play the recording back. This will
        /// also stachanges the context to the one defined in the recording. The context being played should be resumed
        /// after the call. Any changes derived from the current context/contexts will be the same when we resme playing.
        /// Playing another recording will overwrite the current recording.
        /// </summary>
        /// <param name="recording"></param>
        public void StartPlayback(GameRecording recording)
        {
            // A null recording leaves the state untouched, e.g. PlayKey pressed before anything
            // was recorded.
            if (recording == null) return;
            mGameRecording = recording;
            mState = RecordingState.Playing;
            mCurrentFrame = 0;
            mCurrenFrameDuration = 0;
            mTimer = 0;

            // save the current playstate and switch to the level defined in recording
            if (Scene2d.Active == null || recording.LevelPath != ContextManager.Singleton.CurrentContextPath)
            {
                // No active scene, or a different level: the recorded save is attached to the host
                // player and the recording's level is pushed.
                mStackedContext = true;
                PlayerManager pm = PlayerManager.Singleton;
                // A host player must exist to receive the recorded save.
                if (pm.HostPlayer == null)
                { 
                    pm.AddPlayer(Paris.System.Input.ParisInputType.Controller1);
                }
                pm.HostPlayer.Save = mGameRecording.SaveGame as Engine.Save.PlayerSave;
                // These flags are set before SwitchToContext so they are in place when the new
                // context loads the save.
                mGameRecording.SaveGame.Loaded = true;
                mGameRecording.SaveGame.RequestLoad = false;
                mGameRecording.SaveGame.WontSave = true;
                ContextManager.Singleton.SwitchToContext(
                    recording.LevelPath, FADE_DURATION, Color.Black, true
                );
                
            }
            else
            {
                // Same level: playback runs in place, Stop pops nothing and no end fade is
                // started.
                mStackedContext = false;
            }
            mFirstFrameProcessed = false;
        }

        /// <summary>
        /// Stops the recording or playback. This also restore everything to what it was before
        /// </summary>
        public void Stop()
        {
            // Only a playback that pushed a context pops one. Stopping a recording just returns to
            // Idle.
            if (CurrentState == RecordingState.Playing && mStackedContext)
            {
                //restore the old context.
                ParisMath.Randomize(Guid.NewGuid().GetHashCode());
                ContextManager.Singleton.PopContext(FADE_DURATION, Color.Black);
            }
            mState = RecordingState.Idle;            
        }

        /// <summary>
        /// Ticks the game. If recording/playing back, it's necessary to call this function
        /// before the game ticks. But, if recording or idle, this should only be called if
        /// everything but inputs is ticked.
        /// </summary>
        /// <param name="deltaTime">Time delta to tick gameplay</param>
        public void Tick(float deltaTime)
        {
            // we only ticj if we are actually ingame and not in a menu. this avoids us
            // skipping a bunch of frames in several circustances (like opening a menu
            // while recording or, more importantly, playing back, etc.
            if (Scene2d.Active == null || !Scene2d.Active.Started)  return;
                        
            // False while the context manager loads. Input is then not applied and the timer does
            // not advance, so loading time does not shift frame times.
            bool CanTick = ContextManager.Singleton.State == ContextManager.LoadingState.None;
            #region Input Handling
            InputManager input = InputManager.Singleton;
            // the record key takes precedence while not playing back
            if (!IsPlaying && input.IsKeyJustPressed(RecordKey))
            { 
                // pressing the record key has no effect here
            }
            // Pressing the playback key loads the in-game context and plays back the inputs.
            // pressing play again or start during playback stops it
            else if (!IsRecording && input.IsKeyJustPressed(PlayKey)
                || IsPlaying && input.SomeonePressedStart(false) != ParisInputType.None)
            {
                // Replays the last recording made or played. If there is none, StartPlayback
                // returns without changing state.
                if (IsIdle)
                {
                    StartPlayback(mGameRecording);
                }
                else
                {
                    Stop();
                }
                // note the actual playback happens only in the code after input handling
            }
            #endregion
            // so, about playing we first load the context we are trying to record with a specific savegame
            // give it the recording playing hit play again to stop recording (while recording does nothing beyond
            // adding time to the recording)

            #region Actual Recording and Input Playback

            //if recording is enabled we add a new frame
            if (mState == RecordingState.Recording)
            {
                GameRecording.InputFrame newFrame = new GameRecording.InputFrame();
                // Time is mTimer before this tick's delta is added, e.g. the first frame has Time
                // 0 and Duration 0.016.
                newFrame.Time = mTimer;
                newFrame.Duration = deltaTime;
                input.FillInputFrame(newFrame);
                mGameRecording.AddFrame(newFrame);
                // While recording, mCurrentFrame holds the stored frame count, which can lag ticks
                // when compression merges frames.
                mCurrentFrame = mGameRecording.FrameCount;
            }
                // otherwise we are playing
            else if (mState == RecordingState.Playing)
            {
                // truncky line that fixes the player's position when playing back
                if (!mFirstFrameProcessed)
                {
                    // This runs on the first started tick rather than in StartPlayback, because a
                    // context switch may still be loading then.
                    mFirstFrameProcessed = true;
                    ParisMath.Randomize(mGameRecording.RandomSeed);
                    Scene2d.Active.Reset();                    
                    mGameRecording.ApplyStartingProperties();
                    // Resets the fader at once, then releases it over FADE_DURATION.
                    Scene2d.Active.CurrentCamera.Fader.StartFade(0);
                    Scene2d.Active.CurrentCamera.Fader.StopFade(FADE_DURATION);
                   
                }
                // Read before ComputePlaybackFrame advances mCurrentFrame, so ApplyInputFrame
                // receives the previous and the current frame.
                GameRecording.InputFrame oldFrame = Recording.FrameAt(mCurrentFrame);
                GameRecording.InputFrame currentFrame = ComputePlaybackFrame(deltaTime);
                // Fade-out begins FADE_DURATION before the end, e.g. Duration 10 starts fading
                // once mTimer passes 8.5. The IsFading check stops it restarting every tick.
                if (mTimer + FADE_DURATION > mGameRecording.Duration && mStackedContext && !Scene2d.Active.CurrentCamera.Fader.IsFading)
                {
                    Scene2d.Active.CurrentCamera.Fader.StartFade(FADE_DURATION);
                }

                // if its null it means recording has ended
                if (currentFrame != null)
                {
                    // don't forget, contextmanager might have just paused
                    if (CanTick)
                    {
                        ContextManager.Singleton.DisplayMessage(ToDebugString());
                        input.ApplyInputFrame(oldFrame, currentFrame, EnabledKeys);
                    }
                }
                else
                {
                    // Null means playback moved past the last frame.
                    Stop();
                }
            } 
            #endregion

            //always tick the time (except during menus)
            if (CanTick) 
            { 
                // The timer advances after recording and playback, so each recorded Time marks the
                // start of its tick.
                mTimer += deltaTime;               
            }
        }

        /// <summary>
        /// Takes the last deltatime and determines if we should keep the same frame input or get the next one. This
        /// also returns null if recording has finished
        /// </summary>
        /// <returns>The playback frame.</returns>
        /// <param name="deltatime">Seconds elapsed since last calculated game tick</param>
        public GameRecording.InputFrame ComputePlaybackFrame(float deltatime)
        {
            GameRecording.InputFrame currentFrame = mGameRecording.FrameAt(mCurrentFrame);
            GameRecording.InputFrame nextFrame = mGameRecording.FrameAt(mCurrentFrame + 1);
          
            // if there is no next frame or its time has been reached, move on to it, otherwise keep the current frame
            if (nextFrame == null || mTimer >= nextFrame.Time)
            {
                // Advances at most one frame per call, even when deltatime spans several recorded
                // frames. Example: Times 0 and 0.5 with mTimer 0.5 moves to index 1.
                mCurrentFrame++;
                currentFrame = nextFrame;
            }
            else
            {
                mCurrenFrameDuration += deltatime;
            }
            // Null once the index passes the last frame, which Tick treats as the end of playback.
            return currentFrame;
        }

        #endregion

        /// <summary>
        /// Gets a string with debugging information about the recorder
        /// </summary>
        /// <returns>The debug string.</returns>
        public string ToDebugString()
        {
            string framedisplay = CurrentState == RecordingState.Playing ?
                string.Format("{0} / {1}", mCurrentFrame, mGameRecording.FrameCount) : mCurrentFrame.ToString();
            // Argument {2} is the frame text and {1} the time, with escaped separators, e.g.
            // "Playing - Frames : 12 / 300 - Time : 0:01.234".
            return string.Format("{0} - Frames : {2} - Time : {1:m\\:ss\\.fff}",
                CurrentState, TimeSpan.FromSeconds(mTimer), framedisplay);
        }
    }
}
