using CalreLor.Libraries.Logging;

namespace CalreLor.Libraries.Util.Configuration
{
    public interface IApplicationInformation
    {
        string GetApplicationVersion();

        string GetApplicationEnvironment();

        LogLevel GetLogLevel();

        /// <summary>
        /// 0 when no port was given.
        /// </summary>
        ushort GetWebSocketPort();
    }
}
