using System;

namespace CalreLor.Libraries.Logging.Interfaces
{
    public interface ILogger
    {
        void Debug(string message);

        void Info(string message);

        void Error(Exception exception, string message);

        void Warn(Exception exception, string message);

        void Fatal(Exception exception, string message);

        /// <summary>
        /// Production mode writes nothing below Info, whatever the level.
        /// </summary>
        void ChangeLevel(LogLevel level, bool isProductionMode);
    }
}
