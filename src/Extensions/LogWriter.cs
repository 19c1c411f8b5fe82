/*
 * Appends time-stamped lines to one text file per day under Logs beside the program. The instance
 * methods, the static helper and Logs.Logger all go through Write with a kind tag, so every entry
 * has the same layout.
 */
namespace LorviVan.Extensions
{
    /// <summary>
    /// Writes the service's log to Logs/yyyy-MM-dd.txt beside the program: one line per entry,
    /// stamped with the time.
    /// </summary>
    public class LogWriter
    {
        /// <summary>
        /// Static, so all LogWriter instances and the static callers share one lock and lines from
        /// parallel requests are written whole.
        /// </summary>
        private static readonly object _lock = new object();

        public void _CallMethod_(string message)
        {
            Write("CALL", message);
        }

        public void _Logger_(string message)
        {
            Write("LOG", message);
        }

        public static void _LoggerMe(string message, string before, string after)
        {
            Write("LOG", before + message + after);
        }

        public static void Write(string kind, string message)
        {
            // Any failure, such as an unwritable folder, is swallowed so that logging never throws
            // into the caller; the entry is then lost.
            try
            {
                var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                lock (_lock)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd") + ".txt"),
                        DateTime.Now.ToString("HH:mm:ss.fff") + " " + kind + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static class Logs
    {
        public static void Logger(string message)
        {
            LogWriter.Write("LOG", message);
        }
    }
}
