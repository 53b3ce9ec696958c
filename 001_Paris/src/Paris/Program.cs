/*
 * Starts the game. Main installs the crash handler, parses the arguments before ParisGame is built
 * so their static settings apply, sets up logging, then runs the game with threading, time-step
 * and vsync options. It ends by flushing logs and killing the process. CrashHandler logs the whole
 * inner-exception chain. When no debugger is attached and Steam reports the game as owned, it
 * rotates the log file and passes the crash to NBug.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;

namespace Paris
{
	static class Program
	{
		[global::System.Runtime.InteropServices.DllImport("user32.dll", CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
		public static extern uint MessageBox(IntPtr hWnd, String text, String caption, uint type);

		[global::System.Runtime.InteropServices.DllImport ("user32.dll", SetLastError = true)]
		static extern bool SetProcessDPIAware();

        static void Main(string[] args)
		{
            // Installed first so that failures during argument parsing or setup are still logged.
            AppDomain.CurrentDomain.UnhandledException += CrashHandler;

            var flags = ParamManager.ParseParams(args);

            Threading.EnsureUIThread();

            ParisXnaLogger.Init();

            var logger = NLog.LogManager.GetCurrentClassLogger();

            try
			{
				// Calls user32.dll; where that DLL is missing the call throws, and the exception
				// is only logged as a warning.
				SetProcessDPIAware();
            }
            catch (Exception e)
            {
				logger.Warn(e.Message);
            }

			try
			{

				using (var game = new ParisGame())
				{
                    // Pins the thread setup to four processors unless DisableForceThread is given.
                    if ((flags & ParamFlag.DisableForceThread) == 0)
                    {
                        Threading.ProcessorCount = 4;
                        Threading.SetThreadType(Threading.Type.AssignedProcessorsPerThread);
                    }

                    // ForceDraw turns off the fixed time step, and DisableVSync turns off vertical
                    // sync.
                    game.IsFixedTimeStep = (flags & ParamFlag.ForceDraw) == 0;
                    Renderer.Singleton.GraphicsMgr.SynchronizeWithVerticalRetrace = (flags & ParamFlag.DisableVSync) == 0;

                    game.Run();
				}
			}
			catch(Exception ex)
			{
				logger.Fatal("Unhandled {0} : {1}\n Stacktrace : \n{2}", ex.GetType().Name, ex.Message, ex.StackTrace);
			    // The exception is logged with its stack trace and rethrown, so the
			    // unhandled-exception handler still runs.
			    throw;
			}

		    // Waits up to 1000 ms for pending log writes before the process is killed.
		    NLog.LogManager.Flush(1000);
		    global::System.Diagnostics.Process.GetCurrentProcess().Kill();
		}

		internal static void CrashHandler(object sender, UnhandledExceptionEventArgs e)
		{
			var ex = e.ExceptionObject as Exception;
            LogException(ex);

			// A report is sent only without a debugger and only when Steam is initialized and
			// reports ownership.
			if (!global::System.Diagnostics.Debugger.IsAttached &&
				Engine.Steam.SteamWorks.Singleton.Initialized && Engine.Steam.SteamWorks.Singleton.OwnsGame)
			{
				NLog.LogManager.Flush();
				NLog.LogManager.Shutdown();

				string path = global::System.IO.Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.Personal),
					"MelraZo", "MercenaryKings", "log.txt"
				);
				if (global::System.IO.File.Exists(path))
				{
					// Renames "log.txt" to "log.old.txt", deleting an older copy first, and
					// attaches the renamed file to the report.
					string oldPath = path.Replace("log.txt", "log.old.txt");
					if (global::System.IO.File.Exists(oldPath))
						global::System.IO.File.Delete(oldPath);
					global::System.IO.File.Move(path, oldPath);
                    NBug.Settings.AdditionalReportFiles.Add(oldPath);
				}
                
				NBug.Handler.UnhandledException (sender, e);
			}
		}

        internal static void LogException(Exception ex)
        {
            var logger = NLog.LogManager.GetCurrentClassLogger();
            var exceptionMessage = new StringBuilder(512);
            // Logs one Fatal entry per exception, from the outermost to the innermost, reusing one
            // builder that is cleared on each pass.
            for (; ex != null; ex = ex.InnerException)
            {
                exceptionMessage.Clear();
                exceptionMessage.AppendFormat("EXCEPTION : {0} - {1}{2}",
                                                ex.GetType().Name,
                                                ex.Message,
                                          Environment.NewLine);
                exceptionMessage.AppendFormat("{0}", ex.StackTrace);
                logger.Fatal(exceptionMessage.ToString(), ex);
            }
        }

		public static void ShowMessage(string message)
		{
            // Shows an SDL error box with no parent window.
            SDL2.SDL.SDL_ShowSimpleMessageBox(SDL2.SDL.SDL_MessageBoxFlags.SDL_MESSAGEBOX_ERROR, "Error", message, IntPtr.Zero);
		}

        /// <summary>
        /// Formats with string.Format, then shows the result through the single-argument overload.
        /// </summary>
        public static void ShowMessage(string message, params object[] args)
        {
            ShowMessage(string.Format(message, args));
        }
	}
}
