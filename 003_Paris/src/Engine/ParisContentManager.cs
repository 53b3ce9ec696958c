using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NLog;
using Paris.Engine.System.Serializer;
using ParisSerializer;

namespace Paris.Engine
{
    /// <summary>
    /// Content manager of the game. Asset names are paths under RootDirectory with backslashes
    /// and no extension, e.g. "Global\Loc\English". For a name, the first file found is read:
    /// in raw data mode RawDataPath\name.json, then name.json (JSON with type names), name.zpbn
    /// (packed by a ParisSerializer read/writer), name.png for a texture, name.wav for a sound,
    /// and last the MonoGame name.xnb (sprite fonts). Assets are cached by name until unloaded.
    /// </summary>
    public class ParisContentManager : ContentManager
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        private static bool ms_bRawDataMode = false;
        private static string ms_sRawDataPath = Path.Combine(AppContext.BaseDirectory, "RawData");

        private readonly object m_loadLock = new object();
        private List<IDisposable> m_disposableAssets = new List<IDisposable>();
        private Dictionary<string, double> m_loadTimes = new Dictionary<string, double>();

        public ParisContentManager(IServiceProvider i_serviceProvider, string i_sRootDirectory)
            : base(i_serviceProvider, i_sRootDirectory)
        {
        }

        /// <summary>
        /// When set, assets are first looked for as JSON files under RawDataPath.
        /// </summary>
        public static bool RawDataMode
        {
            get { return ms_bRawDataMode; }
            set { ms_bRawDataMode = value; }
        }

        /// <summary>
        /// Folder of the raw JSON data; relative JSON paths given to JsonSerializerHelper resolve
        /// under it.
        /// </summary>
        public static string RawDataPath
        {
            get { return ms_sRawDataPath; }
            set { ms_sRawDataPath = value; }
        }

        public bool IsAssetLoaded(string i_sAssetName)
        {
            lock (m_loadLock)
            {
                return LoadedAssets.ContainsKey(i_sAssetName);
            }
        }

        public override T Load<T>(string i_sAssetName)
        {
            if (string.IsNullOrEmpty(i_sAssetName))
            {
                throw new ArgumentNullException("i_sAssetName");
            }

            object asset;
            lock (m_loadLock)
            {
                // A menu holds its controls' state (focus, shown controls, selections), so every
                // caller reads its own copy: several HUDs may show the same menu at once.
                if (LoadedAssets.TryGetValue(i_sAssetName, out asset) && asset is T && !(asset is GameMenu))
                {
                    return (T)asset;
                }
            }

            // The file is read outside the lock: a texture may wait for the main thread, which
            // may itself be asking this manager for an asset.
            Stopwatch watch = Stopwatch.StartNew();
            T result = ReadParisAsset<T>(i_sAssetName);
            watch.Stop();

            lock (m_loadLock)
            {
                // Another thread may have loaded the same asset meanwhile: keep the first one.
                if (LoadedAssets.TryGetValue(i_sAssetName, out asset) && asset is T && !(asset is GameMenu))
                {
                    return (T)asset;
                }

                LoadedAssets[i_sAssetName] = result;
                m_loadTimes[i_sAssetName] = watch.Elapsed.TotalMilliseconds;
                return result;
            }
        }

        public override void UnloadAsset(string i_sAssetName)
        {
            lock (m_loadLock)
            {
                object asset;
                if (LoadedAssets.TryGetValue(i_sAssetName, out asset))
                {
                    IDisposable disposable = asset as IDisposable;
                    if (disposable != null && m_disposableAssets.Remove(disposable))
                    {
                        disposable.Dispose();
                    }
                    LoadedAssets.Remove(i_sAssetName);
                }

                m_loadTimes.Remove(i_sAssetName);
            }
        }

        public override void Unload()
        {
            lock (m_loadLock)
            {
                foreach (IDisposable disposable in m_disposableAssets)
                {
                    disposable.Dispose();
                }
                m_disposableAssets.Clear();
                m_loadTimes.Clear();

                base.Unload();
            }
        }

        /// <summary>
        /// Logs every asset held with its type and the time its load took, then the total.
        /// </summary>
        public void WriteProfilingData()
        {
            lock (m_loadLock)
            {
                double total = 0;
                foreach (KeyValuePair<string, object> pair in LoadedAssets)
                {
                    double time;
                    m_loadTimes.TryGetValue(pair.Key, out time);
                    total += time;
                    log.Trace("{0} ({1}) : {2:0.00} ms", pair.Key, pair.Value == null ? "null" : pair.Value.GetType().Name, time);
                }
                log.Trace("{0} assets loaded in {1:0.00} ms", LoadedAssets.Count, total);
            }
        }

        private T ReadParisAsset<T>(string i_sAssetName)
        {
            string name = i_sAssetName.Replace('\\', Path.DirectorySeparatorChar);
            string root = Path.IsPathRooted(RootDirectory) ? RootDirectory : Path.Combine(AppContext.BaseDirectory, RootDirectory);
            string path = Path.Combine(root, name);

            if (RawDataMode && File.Exists(Path.Combine(RawDataPath, name + ".json")))
            {
                // A relative path is resolved under RawDataPath by the JSON helper.
                return ReadJson<T>(i_sAssetName, name);
            }

            if (File.Exists(path + ".json"))
            {
                return ReadJson<T>(i_sAssetName, path + ".json");
            }

            if (File.Exists(path + ".zpbn"))
            {
                return ReadPacked<T>(i_sAssetName, path + ".zpbn");
            }

            if (typeof(T) == typeof(Texture2D) && File.Exists(path + ".png"))
            {
                using (Stream stream = File.OpenRead(path + ".png"))
                {
                    Texture2D texture = Texture2D.FromStream(GetGraphicsDevice(), stream);
                    texture.Name = i_sAssetName;
                    RecordDisposable(texture);
                    return (T)(object)texture;
                }
            }

            if (typeof(T) == typeof(SoundEffect) && File.Exists(path + ".wav"))
            {
                using (Stream stream = File.OpenRead(path + ".wav"))
                {
                    SoundEffect sound = SoundEffect.FromStream(stream);
                    sound.Name = i_sAssetName;
                    RecordDisposable(sound);
                    return (T)(object)sound;
                }
            }

            // Built MonoGame content (.xnb), e.g. sprite fonts; throws ContentLoadException when
            // the asset does not exist in any form.
            return ReadAsset<T>(name, RecordDisposable);
        }

        /// <summary>
        /// Every disposable this manager creates is listed here and disposed by Unload or
        /// UnloadAsset.
        /// </summary>
        private void RecordDisposable(IDisposable i_disposable)
        {
            lock (m_loadLock)
            {
                m_disposableAssets.Add(i_disposable);
            }
        }

        private T ReadJson<T>(string i_sAssetName, string i_sPath)
        {
            object obj;
            if (!JsonSerializerHelper.Deserialize(out obj, i_sPath))
            {
                throw new ContentLoadException("Could not read json asset '" + i_sAssetName + "'");
            }

            if (!(obj is T))
            {
                throw new ContentLoadException("Asset '" + i_sAssetName + "' is a " + obj.GetType().FullName + ", not a " + typeof(T).FullName);
            }

            return (T)obj;
        }

        /// <summary>
        /// A .zpbn file is a raw deflate stream: the full type name of the read/writer that wrote
        /// it, then what that read/writer wrote. The object is created from the read/writer's
        /// LinkedClass and filled by its Read.
        /// </summary>
        private T ReadPacked<T>(string i_sAssetName, string i_sPath)
        {
            using (Stream stream = new DeflateStream(File.OpenRead(i_sPath), CompressionMode.Decompress))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                string readWriterName = reader.ReadString();

                Type readWriterType = typeof(ObjectReadWriter).Assembly.GetType(readWriterName);
                if (readWriterType == null || !typeof(ObjectReadWriter).IsAssignableFrom(readWriterType))
                {
                    throw new ContentLoadException("Asset '" + i_sAssetName + "' names an unknown read/writer '" + readWriterName + "'");
                }
                ObjectReadWriter readWriter = (ObjectReadWriter)Activator.CreateInstance(readWriterType);

                string linkedClass = readWriter.LinkedClass();
                Type linkedType = typeof(ObjectReadWriter).Assembly.GetType(linkedClass) ?? Type.GetType(linkedClass);
                if (linkedType == null)
                {
                    throw new ContentLoadException("Read/writer '" + readWriterName + "' links to unknown class '" + linkedClass + "'");
                }

                object obj = Activator.CreateInstance(linkedType, true);
                readWriter.Read(reader, ref obj);

                if (!(obj is T))
                {
                    throw new ContentLoadException("Asset '" + i_sAssetName + "' is a " + obj.GetType().FullName + ", not a " + typeof(T).FullName);
                }

                return (T)obj;
            }
        }

        private GraphicsDevice GetGraphicsDevice()
        {
            IGraphicsDeviceService graphicsDeviceService = (IGraphicsDeviceService)ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            if (graphicsDeviceService == null)
            {
                throw new InvalidOperationException("No graphics device service to create textures with.");
            }
            return graphicsDeviceService.GraphicsDevice;
        }
    }
}
