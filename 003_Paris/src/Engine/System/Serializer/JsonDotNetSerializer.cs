/*
 * Wraps a Newtonsoft.Json serializer set to embed full type names, indent its output and use
 * custom converters for tiles, rectangles, vectors and class property info, with enums written as
 * names. Serialize resets ErrorCount and reports success only if no error-level trace came through
 * Trace during the call. Deserialize and Populate log any caught exception, run a post-load helper
 * on the result, and report success as a non-null result. Trace forwards Newtonsoft trace messages
 * to NLog by level.
 */
using System;
using System.IO;

using Paris;
using Paris.Engine;
using Paris.Engine.System.Serializer;
using Paris.Engine.Graphics.Playfield;

using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Graphics;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

using NLog;

namespace Paris.Engine.System.Serializer
{
    // Serializer using JsonDotNetSerializer library
    public class JsonDotNetSerializer : IJsonSerialiser, Newtonsoft.Json.Serialization.ITraceWriter
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// This initializer is replaced at once in the constructor by a serializer built with the
        /// type-name settings.
        /// </summary>
        private JsonSerializer mSerializer = new JsonSerializer();

        public virtual int ErrorCount { get; private set; }

        public JsonDotNetSerializer()
        {
            // TypeNameHandling.All writes a type name for every object, so deserializing without a
            // target type can rebuild the concrete runtime types.
            mSerializer = JsonSerializer.Create(new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.All });
            mSerializer.Formatting = Formatting.Indented;

            // Using converters ...
            mSerializer.Converters.Add(new TilesConverter());
            mSerializer.Converters.Add(new RectangleConverter());
            mSerializer.Converters.Add(new VectorConverter());
            mSerializer.Converters.Add(new ClassPropertyInfoConverter());

            // ... except enum
            mSerializer.Converters.Add(new StringEnumConverter() { CamelCaseText = false });          
        }

        public virtual bool Serialize(object obj, Stream stream)
        {
            // ErrorCount counts only error-level messages received through Trace since this reset.
            ErrorCount = 0;

            var writer = new StreamWriter(stream);
            var jsonStreamWriter = new JsonTextWriter(writer);

            // One tab for each nesting level.
            jsonStreamWriter.Indentation = 1;
            jsonStreamWriter.IndentChar = '\t';

            mSerializer.Serialize(jsonStreamWriter, obj);

            // Flushing pushes the buffered text into the stream. The writers are not disposed, so
            // the caller's stream stays open.
            jsonStreamWriter.Flush();

            return ErrorCount == 0;
        }

        public virtual bool Deserialize(out object obj, Stream stream)
        {
            var reader = new StreamReader(stream);
            var jsonStreamReader = new JsonTextReader(reader);

            // Only JsonException is caught here, so other exception types reach the caller.
            // Populate, by contrast, catches every exception.
            try
            {
                obj = mSerializer.Deserialize(jsonStreamReader);
                JsonSerializerHelper.HackForObjectLoading(obj);
            }
            catch (JsonException e)
            {
                log.Error("Exception occurred while parsing json content : {0}\n", e.Message);
                obj = null;
            }
            return (obj != null);
        }

        public virtual bool Populate(object obj, Stream stream)
        {
            var reader = new StreamReader(stream);
            var jsonStreamReader = new JsonTextReader(reader);

            try
            {
                mSerializer.Populate(jsonStreamReader, obj);
                JsonSerializerHelper.HackForObjectLoading(obj);
            }
            catch (Exception e)
            {
                log.Error("Exception occurred while parsing json content : {0}\n Stacktrace : \n{1}", e.Message, e.StackTrace);
                // This clears only the local parameter: the caller's object keeps whatever was
                // filled in before the failure, and the method returns false.
                obj = null;
            }

            return (obj != null);
        }

        /// <summary>
        /// Newtonsoft passes a trace writer only messages at or above this level, so from the
        /// library only Error traces arrive. The other branches run only when Trace is called
        /// directly.
        /// </summary>
        public global::System.Diagnostics.TraceLevel LevelFilter { get { return global::System.Diagnostics.TraceLevel.Error; } }

        public void Trace(global::System.Diagnostics.TraceLevel level, string message, Exception ex)
        {
            // Off or unlisted levels match no case and are dropped.
            switch (level)
            {
                case global::System.Diagnostics.TraceLevel.Verbose:
                    log.Debug(message);
                    break;
                case global::System.Diagnostics.TraceLevel.Info:
                    log.Info(message);
                    break;
                case global::System.Diagnostics.TraceLevel.Warning:
                    log.Warn(message);
                    break;
                case global::System.Diagnostics.TraceLevel.Error:
                    ++ErrorCount;
                    log.Error(message);
                    break;
            }
        }

    }
}
