/*
 * Static front end for JSON saving and loading. The path overloads normalize the path, open a
 * FileStream and forward to the stream overloads, which lazily create one shared
 * JsonDotNetSerializer and delegate to it. Serialize replaces any existing file and creates
 * missing folders. Deserialize returns false and a null object when the file is absent. Populate
 * fills an existing object in place. HackForObjectLoading re-assigns property lists on loaded
 * engine objects to themselves so their setters run again.
 */
using Microsoft.Xna.Framework;

using NLog;

using System.IO;

namespace Paris.Engine.System.Serializer
{
    public static class JsonSerializerHelper
    {
        private static IJsonSerialiser msSerializer;
        private static Logger log = LogManager.GetCurrentClassLogger();

        public static bool Serialize(object obj, string filepath)
        {
            // Only saving asks for the folder to be created; loading paths are normalized without
            // touching the disk.
            filepath = ValidateJsonPath(filepath, true);
            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }

            FileStream fs = File.Create(filepath);
            if (fs != null)
            {
                bool success = Serialize(obj, fs);
                // Logged whether or not serialization succeeded; the return value carries the
                // outcome.
                log.Debug("Saved object '{0}' to json file {1}", obj.GetType().Name, filepath);
                fs.Close();
                return success;
            }

            log.Error("Could not open file '{0}' for json serialization", filepath);
            return false;
        }

        public static bool Deserialize(out object obj, string filepath)
        {
            filepath = ValidateJsonPath(filepath, false);
            // A missing file skips straight to the null result and the error log below.
            if (File.Exists(filepath))
            {
                FileStream fs = File.Open(filepath, FileMode.Open, FileAccess.Read, FileShare.Read);
                if (fs != null)
                {
                    bool success = Deserialize(out obj, fs);
                    fs.Close();
                    return success;
                }
            }

            obj = null;
            log.Error("Could not open file '{0}' for json deserialization", filepath);
            return false;
        }

        public static bool Populate(object obj, string filepath)
        {
            filepath = ValidateJsonPath(filepath, false);
            // Unlike Deserialize there is no existence check here, so a missing file surfaces as
            // the exception File.Open throws rather than a false return.
            FileStream fs = File.Open(filepath, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (fs != null)
            {
                bool bSuccess = Populate(obj, fs);
                log.Debug("Read json file {0}", filepath);

                fs.Close();
                return bSuccess;
            }

            obj = null;
            log.Error("Could not open file '{0}' for json deserialization", filepath);
            return false;
        }

        public static bool Serialize(object obj, Stream stream)
        {
            Init();
            return msSerializer.Serialize(obj, stream);
        }

        public static bool Deserialize(out object obj, Stream stream)
        {
            Init();
            return msSerializer.Deserialize(out obj, stream);
        }

        public static bool Populate(object obj, Stream stream)
        {
            Init();
            return msSerializer.Populate(obj, stream);
        }

        /// <summary>
        /// Each branch assigns a property to itself, which only matters for the side effects of
        /// that property's setter. GameObject2d matches subclasses too, while Scene2d and GameMenu
        /// must be the exact type. The MenuObject test is independent of the chain above it.
        /// </summary>
        public static void HackForObjectLoading(object obj)
        {
            if (obj != null)
            {

                if (typeof(GameObject2d).IsAssignableFrom(obj.GetType()))
                {
                    GameObject2d gameObject = obj as GameObject2d;
                    gameObject.GameObjectPropertyList = gameObject.GameObjectPropertyList;
                }
                else if (obj.GetType() == typeof(Scene.Scene2d))
                {
                    Scene.Scene2d scene = obj as Scene.Scene2d;
                    scene.GameObjectPropertyList = scene.GameObjectPropertyList;
                }
                else if (obj.GetType() == typeof(GameMenu))
                {
                    GameMenu scene = obj as GameMenu;
                    scene.GameObjectPropertyList = scene.GameObjectPropertyList;
                }

                if (obj.GetType() == typeof(MenuObject))
                {
                    MenuObject menuObj = obj as MenuObject;
                    menuObj.ChildPropertyList = menuObj.ChildPropertyList;
                }
            }
        }

        /// <summary>
        /// Appends ".json" unless the extension is already exactly ".json", a case-sensitive check,
        /// so "a.JSON" becomes "a.JSON.json". Relative paths are rooted under RawDataPath, so
        /// "levels/intro" becomes RawDataPath/levels/intro.json.
        /// </summary>
        private static string ValidateJsonPath(string filepath, bool createPathIfNotExist)
        {
            FileInfo fi = new FileInfo(filepath);
            if (fi.Extension != ".json")
            {
                filepath += ".json";
            }

            if (!Path.IsPathRooted(filepath))
            {
                filepath = Path.Combine(Paris.Engine.ParisContentManager.RawDataPath, filepath);
            }

            DirectoryInfo dirInfo = new FileInfo(filepath).Directory;
            if (createPathIfNotExist && !dirInfo.Exists)
            {
                dirInfo.Create();
            }

            return filepath;
        }

        /// <summary>
        /// Created on the first serialize, deserialize or populate call and shared by all later
        /// ones.
        /// </summary>
        private static void Init()
        {
            if (msSerializer == null)
            {
                msSerializer = new JsonDotNetSerializer();
            }
        }

    }
}
