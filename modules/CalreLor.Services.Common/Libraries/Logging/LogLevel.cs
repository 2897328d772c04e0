/*
 * Log severities in ascending order; Logger compares them numerically to filter messages.
 */
namespace CalreLor.Libraries.Logging
{
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
