using System;
using System.Net.Http;
using CalreLor.Libraries.Util;
using Xunit;

// The message queues are static: one service and one session at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalreLor.SolvaRen.Tests
{
    /// <summary>
    /// A started service on a free port.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        private readonly HttpClient _httpClient = new HttpClient();

        public ServiceFixture()
        {
            Port = Network.FindFreeTcpPort(3400);
            Service = new SolvaRen(new[] { $"port={Port}" });
            Service.Start();
        }

        public ushort Port { get; }

        internal SolvaRen Service { get; }

        public HttpResponseMessage Send(HttpMethod method, string pathAndQuery, string body = null)
        {
            var request = new HttpRequestMessage(method, $"http://127.0.0.1:{Port}/solvaren/{pathAndQuery}");
            if (body != null)
            {
                request.Content = new StringContent(body);
            }

            return _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).Result;
        }

        public HttpResponseMessage Get(string pathAndQuery) => Send(HttpMethod.Get, pathAndQuery);

        public void Dispose()
        {
            Service.Stop();
            Service.Dispose();
            _httpClient.Dispose();
        }
    }
}
