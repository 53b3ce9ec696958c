/*
 * Bridges the framework's ILogger into NLog. Each level method formats its message on the calling
 * thread and queues a LogEventInfo. A timer drains the queue every 500 ms on a thread-pool thread
 * into the NLog logger "XnaLogger". Init loads "NLog.Retail.config" from the assembly's folder,
 * logs startup details and installs an instance as the framework logger.
 */
using System;
using System.IO;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Timers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Utilities;
using NLog;
using NLog.Config;
using NLog.Targets;
using ILogger = Microsoft.Xna.Framework.Utilities.ILogger;

namespace Paris
{
    class ParisXnaLogger : ILogger
    {
        private NLog.Logger mXnaLogger = LogManager.GetLogger("XnaLogger");
        /// <summary>
        /// A concurrent queue lets any thread enqueue while the timer thread dequeues.
        /// </summary>
        private ConcurrentQueue<LogEventInfo> mLogQueue = new ConcurrentQueue<LogEventInfo>();
        private Timer mTimer = new Timer();

        public ParisXnaLogger()
        {
            mTimer.Interval = 500;
            mTimer.Elapsed += Log;
            mTimer.AutoReset = true;
            // AutoReset repeats the Elapsed event every interval until the timer is stopped.
            mTimer.Start();
        }

        /// <summary>
        /// Drains until the queue is empty. If a drain takes longer than 500 ms, a second Elapsed
        /// call can run at the same time; TryDequeue lets each entry go to only one of them.
        /// </summary>
        private void Log(object sender, ElapsedEventArgs e)
        {
            while (mLogQueue.Count != 0)
            {
                if (mLogQueue.TryDequeue(out LogEventInfo info))
                {
                    mXnaLogger.Log(info);
                }
            }
        }

        private void AddLog(LogLevel level, string format, params object[] args)
        {
            LogEventInfo info = new LogEventInfo
            {
                Level = level,
                Message = string.Format(format, args),
                TimeStamp = DateTime.Now
            };
            // StackTrace(3) skips the three innermost frames: AddLog, the public level method and
            // its direct caller.
            info.SetStackTrace(new StackTrace(3), 3);
            mLogQueue.Enqueue(info);
        }

        public void Trace(string format, params object[] args)
        {
            AddLog(LogLevel.Trace, format, args);
        }

        public void Info(string format, params object[] args)
        {
            AddLog(LogLevel.Info, format, args);
        }

        public void Debug(string format, params object[] args)
        {
            AddLog(LogLevel.Debug, format, args);
        }

        public void Warn(string format, params object[] args)
        {
            AddLog(LogLevel.Warn, format, args);
        }

        public void Error(string format, params object[] args)
        {
            AddLog(LogLevel.Error, format, args);
        }

        internal static void Init()
        {
            var basepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            basepath = Path.Combine(basepath, "NLog.Retail.config");
            // The config path is fixed; any error in loading it comes from
            // XmlLoggingConfiguration.
            LogManager.Configuration = new XmlLoggingConfiguration(basepath);

            var logger = NLog.LogManager.GetCurrentClassLogger();
            logger.Info("Starting {0} build {1}", "MercenaryKings", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            logger.Info("OS : {0}", Environment.OSVersion);
            logger.Info("Command Line : {0}", Environment.CommandLine);

            var childs = Environment.GetEnvironmentVariables();
            // Only the names of the environment variables are logged, not their values.
            foreach (var c in childs.Keys)
            {
                logger.Info("Env {0}", c);
            }

            Microsoft.Xna.Framework.Utilities.Logger.LoggerIntance = new ParisXnaLogger();
        }
    }
}
