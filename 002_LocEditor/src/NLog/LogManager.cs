#region Using Directives


#endregion

namespace NLog
{
    /// <summary>
    /// Creates and manages instances of <see cref="Logger"/> objects.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// If a logger is assigned here first, it is returned instead of a new one.
        /// </summary>
        public static Logger GlobalLogger { get; set; }

        /// <summary>
        /// Gets the shared logger, creating it on first use.
        /// </summary>
        /// <returns>The shared logger instance.</returns>
        public static Logger GetCurrentClassLogger()
        {
            if (GlobalLogger == null)
            {
                GlobalLogger = new Logger();
            }
            return GlobalLogger;
        }

        /// <summary>
        /// The name is ignored. Every caller gets the same shared logger.
        /// </summary>
        public static Logger GetLogger(string xnalogger)
        {
            return GetCurrentClassLogger();
        }
    }
}
