/*
 * Carries the proxy address and its credentials. FromConfigurationFile copies them once from the
 * application's saved settings, so a change made to those settings later needs a new call.
 */
namespace CalreLor.SolvaRen.Configuration
{
    public class ApplicationSettings
    {
        public string ProxyAddress { get; set; }

        public string ProxyUsername { get; set; }

        public string ProxyPassword { get; set; }

        public static ApplicationSettings FromConfigurationFile()
        {
            var settings = Properties.Settings.Default;

            return new ApplicationSettings
            {
                ProxyAddress = settings.ProxyAddress,
                ProxyUsername = settings.ProxyUsername,
                ProxyPassword = settings.ProxyPassword
            };
        }
    }
}
