// STAND-IN for NBug, the crash reporter the game calls from Program.CrashHandler (only when Steam is
// initialised and the game owned). Only the members the game calls are here. No report is sent
// anywhere: the report (exception text plus the additional files) is written as a zip beside the
// program, in the "Exceptions" folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace NBug
{
    public static class Settings
    {
        /// <summary>
        /// Files added to every crash report.
        /// </summary>
        public static List<string> AdditionalReportFiles { get; } = new List<string>();
    }

    public static class Handler
    {
        public static void UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Exceptions");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "Exception_" + DateTime.UtcNow.ToString("yyyy-MM-dd_HH-mm-ss-fff") + ".zip");
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                ZipArchiveEntry entry = zip.CreateEntry("Exception.txt");
                using (StreamWriter writer = new StreamWriter(entry.Open()))
                {
                    writer.WriteLine("Terminating: " + e.IsTerminating);
                    writer.WriteLine(e.ExceptionObject);
                }
                foreach (string file in Settings.AdditionalReportFiles)
                {
                    if (File.Exists(file))
                        zip.CreateEntryFromFile(file, Path.GetFileName(file));
                }
            }
        }
    }
}
