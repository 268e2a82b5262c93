using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FenneDor.Globals;

namespace FenneDor.Commons.Exceptions
{
    /// <summary>
    /// The application's error log. Init opens LOG_FILE in the user's WELSAVO folder and keeps it
    /// open and locked while the process runs, so the log doubles as a single-instance lock: a
    /// second instance cannot open it, reports WELSAVO-0001 and ends. Every LogToConsole overload
    /// writes one time-stamped entry to the console and, once Init has run, to the log file. Feed
    /// and worker threads log as well, so entries are written under one lock.
    /// </summary>
    public static class WELSAVOExceptions
    {
        public const string LOG_FILE = "FenneDor.log";

        private static readonly object sync = new object();
        private static StreamWriter log;

        public static void Init()
        {
            lock (sync)
            {
                if (log != null)
                {
                    return;
                }
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "WELSAVO");
                Directory.CreateDirectory(dir);
                try
                {
                    FileStream stream = new FileStream(Path.Combine(dir, LOG_FILE), FileMode.Append, FileAccess.Write, FileShare.Read);
                    // FileShare alone is not enforced between processes by Mono; a byte-range
                    // lock past the end of the file is, on every platform, and readers are not
                    // blocked by it.
                    stream.Lock(long.MaxValue - 1, 1);
                    log = new StreamWriter(stream);
                    log.AutoFlush = true;
                }
                catch (IOException)
                {
                    Console.Error.WriteLine(WELSAVOConstants.ERRORS.WELSAVO_0001);
                    MessageBox.Show(WELSAVOConstants.ERRORS.WELSAVO_0001, "FenneDor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(1);
                }
            }
        }

        public static void LogToConsole(Exception ex)
        {
            Write(Convert.ToString(ex));
        }

        public static void LogToConsole(string message)
        {
            Write(message);
        }

        public static void LogToConsole(string message, Exception ex)
        {
            Write(message + ": " + ex);
        }

        public static void LogToConsole(Exception ex, string message)
        {
            Write(message + ": " + ex);
        }

        private static void Write(string text)
        {
            string entry = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + Thread.CurrentThread.ManagedThreadId + "] " + text;
            lock (sync)
            {
                Console.Error.WriteLine(entry);
                if (log != null)
                {
                    log.WriteLine(entry);
                }
            }
        }
    }
}
