/*
 * Builds the host configuration from the application arguments. Production mode holds when the
 * environment equals "Production" in any letter case, which is also the default when no
 * environment is given. The chosen mode is logged once.
 */
using System;
using CalreLor.Libraries.Logging.Interfaces;

namespace CalreLor.Libraries.Util.Configuration
{
    public class HostConfig : IHostConfig
    {
        public bool IsProduction { get; private set; }

        public static HostConfig GetHostConfig(ILogger logger, IApplicationInformation applicationInformation)
        {
            var hostConfig = new HostConfig
            {
                IsProduction = string.Equals(applicationInformation.GetApplicationEnvironment(), "Production", StringComparison.OrdinalIgnoreCase)
            };
            logger.Info(hostConfig.IsProduction ? "Running in production mode" : "Running in development mode");

            return hostConfig;
        }
    }
}
