/*
 * Keeps one process-wide log: Init must be called first to pick the level and file, and until then
 * the path is empty so every write is skipped. Each Trace-to-Exception call passes a level and
 * label to Write, which filters by level and appends one timestamped, tab-separated line under a
 * shared lock.
 */
using System;
using System.IO;
using System.Text;

namespace ReportETLConfigure.Log
{
    /// <summary>
    /// The one log of a program run. Each line holds the time, the level and the message; lines
    /// below the level in force are dropped, and an empty path writes no file.
    /// </summary>
    public class Logger
    {
        public enum Level { TRACE, DEBUG, INFO, WARN, ERROR, FATAL, NONE }

        private static readonly Logger instance = new Logger();
        private static readonly object syncRoot = new object();
        private string path = string.Empty;

        public static Logger Instance { get { return instance; } }

        public static Level lv { get; private set; } = Level.INFO;

        private Logger()
        {
        }

        public void Init(string logLevel, string logFilePath)
        {
            Level level;
            // Parsing ignores case, so "warn" gives WARN; an unknown or null text falls back to
            // INFO.
            lv = Enum.TryParse(logLevel, true, out level) ? level : Level.INFO;
            path = logFilePath ?? string.Empty;
            if (path.Length > 0)
            {
                // The full path is taken first so a bare file name still yields a folder to
                // create.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            }
        }

        public void Trace(string msg) { Write(Level.TRACE, "TRACE", msg); }
        public void Debug(string msg) { Write(Level.DEBUG, "DEBUG", msg); }
        public void Info(string msg) { Write(Level.INFO, "INFO", msg); }
        public void Warn(string msg) { Write(Level.WARN, "WARN", msg); }
        public void Error(string msg) { Write(Level.ERROR, "ERROR", msg); }
        public void Exception(string msg) { Write(Level.ERROR, "EXCEPTION", msg); }

        private void Write(Level level, string label, string msg)
        {
            // Enum order sets the filter: with lv at WARN, Info and Debug calls return here.
            if (level < lv || lv == Level.NONE || path.Length == 0)
            {
                return;
            }
            string line = string.Format("{0:yyyy/MM/dd HH:mm:ss.fff}\t{1}\t{2}{3}", DateTime.Now, label, msg, Environment.NewLine);
            lock (syncRoot)
            {
                File.AppendAllText(path, line, Encoding.UTF8);
            }
        }
    }
}
