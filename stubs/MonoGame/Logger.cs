// STAND-IN for the logging hook of the maker's MonoGame fork (Microsoft.Xna.Framework.Utilities.Logger
// and ILogger), which MonoGame 3.8.3 lacks: the game installs its logger (ParisXnaLogger) here. Only
// the members the game uses are here; MonoGame 3.8.3 itself writes no log through it.
namespace Microsoft.Xna.Framework.Utilities
{
    public interface ILogger
    {
        void Trace(string format, params object[] args);
        void Info(string format, params object[] args);
        void Debug(string format, params object[] args);
        void Warn(string format, params object[] args);
        void Error(string format, params object[] args);
    }

    public static class Logger
    {
        /// <summary>
        /// The logger that receives the framework's messages.
        /// </summary>
        public static ILogger LoggerIntance { get; set; }
    }
}
