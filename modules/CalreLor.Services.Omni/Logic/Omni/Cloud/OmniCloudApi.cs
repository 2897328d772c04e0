/*
 * Stores a host configuration and an HTTP client passed to its constructor, which throws
 * ArgumentNullException if either one is null.
 */
using System;
using CalreLor.Libraries.ServerAccess.Interfaces;
using CalreLor.Libraries.Util.Configuration;

namespace CalreLor.Logic.Omni.Cloud
{
    public class OmniCloudApi : IOmniCloudApi
    {
        private readonly IHostConfig _hostConfig;
        private readonly ICalreLorHttpClient _httpClient;

        public OmniCloudApi(IHostConfig hostConfig, ICalreLorHttpClient httpClient)
        {
            _hostConfig = hostConfig ?? throw new ArgumentNullException(nameof(hostConfig));
            _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        }
    }
}
