/*
 * Console logger with a minimum level. Each public method forwards to Write, which drops messages
 * below the current level. The rest are written as one line, followed by the exception if there is
 * one, under a lock so that lines from different threads do not interleave.
 */
using System;
using CalreLor.Libraries.Logging.Interfaces;

namespace CalreLor.Libraries.Logging
{
    /// <summary>
    /// Writes "yyyy-MM-dd HH:mm:ss.fff [Level] message" lines to the standard output.
    /// </summary>
    public class Logger : ILogger, IDisposable
    {
        private readonly object _lock = new object();
        private LogLevel _logLevel;

        public Logger(LogLevel logLevel)
        {
            _logLevel = logLevel;
        }

        public void Debug(string message) => Write(LogLevel.Debug, message, null);

        public void Info(string message) => Write(LogLevel.Info, message, null);

        public void Error(Exception exception, string message) => Write(LogLevel.Error, message, exception);

        public void Warn(Exception exception, string message) => Write(LogLevel.Warn, message, exception);

        public void Fatal(Exception exception, string message) => Write(LogLevel.Fatal, message, exception);

        public void ChangeLevel(LogLevel level, bool isProductionMode)
        {
            // Example: Debug or Trace in production mode becomes Info, while Warn stays Warn.
            // Outside production mode any level is kept as given.
            _logLevel = isProductionMode && level < LogLevel.Info ? LogLevel.Info : level;
        }

        public void Dispose()
        {
            // Dispose only flushes standard output; later writes still go through.
            Console.Out.Flush();
        }

        private void Write(LogLevel level, string message, Exception exception)
        {
            // Filtering happens before taking the lock, so dropped messages never wait on it.
            if (level < _logLevel)
            {
                return;
            }

            lock (_lock)
            {
                Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}");
                // The exception's ToString output, stack trace included, follows on its own
                // line(s).
                if (exception != null)
                {
                    Console.WriteLine(exception);
                }
            }
        }
    }
}
