using System;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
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

        /// <summary>
        /// Reads the whole answer to a GET until the server closes the connection, as its
        /// "Connection: close" header says it will; an IOException if it stays open for 5 s.
        /// </summary>
        public byte[] GetUntilClosed(string pathAndQuery)
        {
            using var client = new TcpClient("127.0.0.1", Port);
            var stream = client.GetStream();
            stream.ReadTimeout = 5000;
            var request = Encoding.ASCII.GetBytes($"GET /solvaren/{pathAndQuery} HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n");
            stream.Write(request, 0, request.Length);

            using var answer = new MemoryStream();
            stream.CopyTo(answer);
            return answer.ToArray();
        }

        public void Dispose()
        {
            Service.Stop();
            Service.Dispose();
            _httpClient.Dispose();
        }
    }
}
