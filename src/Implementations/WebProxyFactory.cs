/*
 * Builds an IWebProxy from ApplicationSettings and reads the settings again on every
 * GetCurrentProxy call, so a change to the settings object applies to the next proxy it hands out.
 */
using System;
using System.Net;
using CalreLor.Libraries.ServerAccess.Interfaces;
using CalreLor.SolvaRen.Configuration;

namespace CalreLor.SolvaRen.Implementations
{
    /// <summary>
    /// Gives the proxy of the settings, or the system proxy when the settings name none.
    /// </summary>
    public class WebProxyFactory : IWebProxyFactory
    {
        private readonly ApplicationSettings _applicationSettings;

        public WebProxyFactory(ApplicationSettings applicationSettings)
        {
            _applicationSettings = applicationSettings ?? throw new ArgumentNullException(nameof(applicationSettings));
        }

        public IWebProxy GetCurrentProxy()
        {
            // A null or empty address falls back to the system proxy, and any user name or
            // password is then ignored.
            if (string.IsNullOrEmpty(_applicationSettings.ProxyAddress))
            {
                return WebRequest.GetSystemWebProxy();
            }

            // An address that is not a valid URI makes this constructor throw UriFormatException.
            var proxy = new WebProxy(_applicationSettings.ProxyAddress);
            // Credentials are attached only when a user name is given; without one the proxy is
            // used without credentials.
            if (!string.IsNullOrEmpty(_applicationSettings.ProxyUsername))
            {
                proxy.Credentials = new NetworkCredential(_applicationSettings.ProxyUsername, _applicationSettings.ProxyPassword);
            }

            return proxy;
        }
    }
}
