/*
 * Parses startup arguments of the form key=value into a case-insensitive map and answers
 * configuration queries from it. When a key is missing or its value cannot be parsed, a default is
 * used: Production environment, Info log level and port 0.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CalreLor.Libraries.Logging;

namespace CalreLor.Libraries.Util.Configuration
{
    /// <summary>
    /// Reads "key=value" arguments (keys in any case); a missing or unreadable value gives the default.
    /// </summary>
    public class ApplicationInformation : IApplicationInformation
    {
        private readonly Dictionary<string, string> _args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ApplicationInformation(IEnumerable<string> args)
        {
            foreach (var arg in args ?? throw new ArgumentNullException(nameof(args)))
            {
                var separator = arg.IndexOf('=');
                // The check separator > 0 skips arguments without '=' as well as those starting
                // with it, such as "=x". Only the first '=' splits, so "a=b=c" maps a to "b=c". A
                // repeated key keeps its last value.
                if (separator > 0)
                {
                    _args[arg.Substring(0, separator).Trim()] = arg.Substring(separator + 1).Trim();
                }
            }
        }

        /// <summary>
        /// Gives null when there is no entry assembly.
        /// </summary>
        public string GetApplicationVersion() => Assembly.GetEntryAssembly()?.GetName().Version.ToString();

        public string GetApplicationEnvironment() => _args.TryGetValue("environment", out var environment) ? environment : "Production";

        /// <summary>
        /// Level names match in any case, so "loglevel=debug" gives Debug.
        /// </summary>
        public LogLevel GetLogLevel() =>
            _args.TryGetValue("loglevel", out var value) && Enum.TryParse(value, ignoreCase: true, out LogLevel logLevel) ? logLevel : LogLevel.Info;

        /// <summary>
        /// ushort.TryParse rejects negative values and values above 65535, so these also give 0.
        /// </summary>
        public ushort GetWebSocketPort() => _args.TryGetValue("port", out var value) && ushort.TryParse(value, out var port) ? port : (ushort)0;
    }
}
