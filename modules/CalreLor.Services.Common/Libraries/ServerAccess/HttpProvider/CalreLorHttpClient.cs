/*
 * Holds an HttpClient whose handler routes through the given proxy. Proxy use is switched off when
 * no proxy is given. A logger is kept alongside the client.
 */
using System;
using System.Net;
using System.Net.Http;
using CalreLor.Libraries.Logging.Interfaces;
using CalreLor.Libraries.ServerAccess.Interfaces;

namespace CalreLor.Libraries.ServerAccess.HttpProvider
{
    public class CalreLorHttpClient : ICalreLorHttpClient
    {
        private readonly ILogger _logger;
        private readonly HttpClient _httpClient;

        public CalreLorHttpClient(ILogger logger, IWebProxy webProxy)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _httpClient = new HttpClient(new HttpClientHandler { Proxy = webProxy, UseProxy = webProxy != null });
        }
    }
}
