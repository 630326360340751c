/*
 * Appends time-stamped text lines to one log file, by default log.txt in the application's base
 * directory. The static constructor clears that file before first use, and WriteLog serializes
 * appends under a lock.
 */
using System;
using System.IO;

namespace Galnetix.Loggers.FileLogger
{
    public static class FileLogger
    {
        private static object locking = new object();
        private static object lockingAccounts = new object();

        /// <summary>
        /// Assigning this field directly skips the LogPath setter's directory creation.
        /// </summary>
        public static string logPath = AppDomain.CurrentDomain.BaseDirectory + "log.txt";

        public static string LogPath
        {
            get
            {
                return logPath;
            }
            set
            {
                logPath = value;
                if (!Directory.Exists(Path.GetDirectoryName(logPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(logPath));
                }
            }
        }

        /// <summary>
        /// Initializers run first, so only the default path is cleared; a path set later via
        /// LogPath is kept.
        /// </summary>
        static FileLogger()
        {
            try
            {
                //
                // DELETE old log file
                //
                if (File.Exists(logPath))
                {
                    File.Delete(logPath);
                }
            }
            catch
            {

            }
        }

        public static void WriteException(System.Exception ex)
        {
            // Only the message line gets the timestamp; the stack trace follows on its own lines.
            WriteLog(ex.Message + Environment.NewLine + ex.StackTrace);
        }

        /// <summary>
        /// Appends one time-stamped line; a failed write is dropped, like the delete above.
        /// </summary>
        public static void WriteLog(string text)
        {
            lock (locking)
            {
                try
                {
                    File.AppendAllText(logPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
                }
                catch
                {

                }
            }
        }
    }
}
