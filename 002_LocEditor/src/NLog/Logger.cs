/*
 * Prints log messages to the console. Each of the five level methods forwards to Log, which stamps
 * the message with the local time and writes one line. No level is filtered out, so Debug lines
 * print just as Fatal ones do.
 */
#region Using Directives

using System;

#endregion

namespace NLog
{
    /// <summary>
    /// Writes logging events to the console, one line each: time, level and message.
    /// </summary>
    public class Logger
    {
        public void Debug(string i_message)
        {
            Log(LogLevel.Debug, i_message);
        }

        public void Info(string i_message)
        {
            Log(LogLevel.Info, i_message);
        }

        public void Warn(string i_message)
        {
            Log(LogLevel.Warn, i_message);
        }

        public void Error(string i_message)
        {
            Log(LogLevel.Error, i_message);
        }

        public void Fatal(string i_message)
        {
            Log(LogLevel.Fatal, i_message);
        }

        private void Log(LogLevel i_level, string i_message)
        {
            LogEventInfo logEvent = new LogEventInfo();
            logEvent.Level = i_level;
            logEvent.Message = i_message;
            logEvent.TimeStamp = DateTime.Now;
            // The level prints by its enum name. For example, an Info message "Loaded" logged at
            // 14:03:07.25 local time prints as "14:03:07.250 Info Loaded".
            Console.WriteLine("{0:HH:mm:ss.fff} {1} {2}", logEvent.TimeStamp, logEvent.Level, logEvent.Message);
        }
    }
}
