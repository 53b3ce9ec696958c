#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Paris.Engine;
using static Paris.Engine.Graphics.Playfield.GameObjectLayer;
using Paris.Engine.Scene;
using Paris.Engine.Save;
using Paris.Engine.System;

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using static Paris.Engine.Graphics.Playfield.TileLayer;
using Paris.System;

#endregion
namespace Paris.Engine.Context
{
    /// <summary>
    /// Saved whole by BinaryFormatter, so every field, including SaveGame and the frame states,
    /// must be serializable.
    /// </summary>
    [Serializable]
    public class GameRecording
    {
        /// <summary>
        /// -1 marks Duration as not yet summed. AddFrame resets it to this value.
        /// </summary>
        float mDuration = -1.0f;
        [Serializable]
        public class InputFrame
        {
            public float Time;
            public float Duration;

            /// <summary>
            /// Compares pressed keys in the order GetPressedKeys returns them, and all four pads.
            /// Time and Duration are ignored.
            /// </summary>
            public bool IsSame(InputFrame frame)
            {
                if (!Keyboard.GetPressedKeys().SequenceEqual(frame.Keyboard.GetPressedKeys())) return false;
                for (int i = 0; i < 4; i++)
                {
                    if (GamePad[i] != frame.GamePad[i]) return false;
                    if (PadDirection[i] != frame.PadDirection[i]) return false;
                }
                
                return true;
            }

            public KeyboardState Keyboard;
            /// <summary>
            /// IsSame reads indices 0 to 3, so both arrays must keep four elements.
            /// </summary>
            public GamePadState[] GamePad = new GamePadState[4];
            public Vector2[] PadDirection = new Vector2[4];
        }

        /// <summary>
        /// A struct to hold the state of a gameobject (possibly a player)
        /// at the beginning of the recording. Can probably be extended
        /// to hold more properties at the start of the recording.
        /// </summary>
        [Serializable]
        class GameObjectStartInfo
        {
            /// <summary>
            /// Resolved by Id on every access. This is null when no live object has that Id.
            /// </summary>
            public GameObject2d Object { get { return Paris.Engine.GameObject.GameObjectRegistry.Singleton.Resolve(Id); } }
            public Guid Id;
            public Vector3 Position;
            public bool Active;
            public byte PlayerID;
        }

        List<InputFrame> mFrames = new List<InputFrame>();
        List<GameObjectStartInfo> mStartingInfos = new List<GameObjectStartInfo>();

        public float Duration
        {
            get 
            {
                if(mDuration < 0)
                {
                    // Merging adds durations, so the total is unchanged, e.g. three merged 0.016
                    // frames give one frame and Duration 0.048.
                    mDuration = mFrames.Sum(frame => frame.Duration);
                }
                return mDuration; 
            }
        }

        public int FrameCount { get { return mFrames.Count; } }

        /// <summary>
        /// If set to true, every frame added whose input is the same as the previous is merged with
        /// the previous one, combining their duration. This means less memory is used when the
        /// same key is pressed over multiple frames.
        /// </summary>
        public bool UseCompression { get; set; }

        /// <summary>
        /// Gets the file path of the level this recording was recorded in. Might contain invalid data.
        /// </summary>
        public string LevelPath { get; private set; }
        public int RandomSeed { get; private set; }

        /// <summary>
        /// Gets the save game of the host player at the moment the recording is created.
        /// This is used when playing back the recording to set up the right save game. 
        /// That way anything the player gets during the level is saved and also checkpoints 
        /// and the lives the player has given the time of starting the recording can be 
        /// respected during playback.
        /// </summary>
        public SaveBase SaveGame { get; private set; }

        public GameRecording() 
        {
            UseCompression = true;
            mStartingInfos = new List<GameObjectStartInfo>();
            RandomSeed = Guid.NewGuid().GetHashCode();
            // Read at construction, so a context and a host player must exist when a recording is
            // created.
            LevelPath = ContextManager.Singleton.CurrentContextPath;
            SaveGame = PlayerManager.Singleton.HostPlayer.Save;
            // save properties of all gameobjects from the start of the recording
            foreach (var gameObject in Scene2d.Active.GameObject2dList.Where(x => x.m_gameObject != null).Select(x => x.m_gameObject))
            {
                GameObjectStartInfo info = new GameObjectStartInfo();
                info.Id = gameObject.Id;
                info.Active = gameObject.Active;
                info.Position = gameObject.Position;
                // note a gameobject might be a player if it has one, so we save its PlayerID in this case, otherwise we use 255
                if (gameObject.GetType().Name == "Player")
                {
                    info.PlayerID = (byte)gameObject.GetType().GetProperty("PlayerID").GetValue(gameObject, null);
                }
                else
                {
                    // 255 marks a non-player.
                    info.PlayerID = (byte)255;
                }
                
                mStartingInfos.Add(info);
            }
        }

        /// <summary>
        /// Adds a new frame to the recording.
        /// </summary>
        /// <param name="newFrame"></param>
        public void AddFrame(InputFrame newFrame)
        {
            InputFrame previousFrame = mFrames.LastOrDefault();
            // if this is the first frame we always add it
            if (previousFrame == null || !UseCompression) mFrames.Add(newFrame);
            // if compression is enabled, we check in case the previous frame is the same, in which case we just extend its duration
            else if(UseCompression)
            {
                if (previousFrame.IsSame(newFrame))
                {
                    // The merged frame keeps its Time. Frame Times are absolute, so later frames
                    // stay correctly placed.
                    previousFrame.Duration += newFrame.Duration;
                }
                else
                {
                    mFrames.Add(newFrame);
                }
            }
            
            mDuration = -1.0f;
        }

        /// <summary>
        /// Gets the frame that shouldve been played back for a given time
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public InputFrame FrameAt(float time)
        {
            // Assumes frames are in Time order. Times 0, 0.5, 1.2 at time 0.7 give the 0.5 frame,
            // and a time before the first frame gives null.
            InputFrame frame = mFrames.TakeWhile(f=>time >= f.Time).LastOrDefault();
            return frame;
        }

        public InputFrame FrameAt(int idx)
        {
            // An index at or past Count gives null, which playback treats as the end. A negative
            // index throws from the list.
            if (idx < mFrames.Count)
            {
                return mFrames[idx];
            }
            return null;
        }

        /// <summary>
        /// Applies the staring properties to the gameobjects
        /// </summary>
        public void ApplyStartingProperties()
        {
            // Reseeded here as well, so calling this alone still starts from the recorded seed.
            ParisMath.Randomize(RandomSeed);
            foreach (var info in mStartingInfos)
            {
                // attempt to find an object with the same ID 
                GameObject2d go = info.Object;
                // if this is null and it was a player, we attempt to find equivalent players
                if (go == null && info.PlayerID != (byte)255)
                {
                    // Falls back to the first player with the same PlayerID.
                    go = Scene2d.Active.GameObject2dList
                        .Select(x => x.m_gameObject)
                        .Where(x => x != null && x.GetType().Name == "Player"
                        && (byte)x.GetType().GetProperty("PlayerID").GetValue(x, null) == info.PlayerID)
                        .FirstOrDefault();
                }
                if (go != null)
                {
                    go.Active = info.Active;
                    go.Position = info.Position;
                }
            }
        }

        #region Saving and Loading

        private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        public void Save(string path)
        {

            // path is a directory. Each recording gets its own file inside it.
            if (!global::System.IO.Directory.Exists(path))
            {
                global::System.IO.Directory.CreateDirectory(path);
            }
           
            // Hyphens replace colons in the time, since colons are not allowed in Windows file
            // names.
            string name = string.Format("{0:HH-mm-ss} - {1} Frames - Duration {2:F3}s.rec", DateTime.Now, mFrames.Count, Duration);
            string fullPath = global::System.IO.Path.Combine(path, name);
            var stream = global::System.IO.File.Open(fullPath, global::System.IO.FileMode.OpenOrCreate);
            global::System.Runtime.Serialization.IFormatter formatter
              = new global::System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Serialize(stream, this);
            stream.Close();


        } 

        public static GameRecording Load(string path)
        {
            using (var stream = global::System.IO.File.Open(path, global::System.IO.FileMode.Open))
            {
                global::System.Runtime.Serialization.IFormatter formatter
                  = new global::System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // Null if the file holds a different type.
                return formatter.Deserialize(stream) as GameRecording;
            }
        }
        #endregion
    }
}
