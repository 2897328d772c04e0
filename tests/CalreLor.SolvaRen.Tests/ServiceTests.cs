/*
 * Uses the shared started service to check two things. An unknown path gets 404, and still gets
 * 404 after the service is stopped and started again. ApplicationInformation reads key=value
 * arguments whatever the case of the key or value, and falls back to its defaults when a value
 * does not parse or a key is absent.
 */
using System.Net;
using CalreLor.Libraries.Logging;
using CalreLor.Libraries.Util.Configuration;
using Xunit;

namespace CalreLor.SolvaRen.Tests
{
    public class ServiceTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture _service;

        public ServiceTests(ServiceFixture service)
        {
            _service = service;
        }

        [Fact]
        public void AnswersUnknownPathWithNotFoundAndStartsAgainOnTheSamePort()
        {
            Assert.Equal(HttpStatusCode.NotFound, _service.Get("nothing").StatusCode);

            // Restarting the fixture's own service proves its port is released and bound again,
            // since Get keeps using the same Port.
            _service.Service.Stop();
            _service.Service.Start();

            Assert.Equal(HttpStatusCode.NotFound, _service.Get("nothing").StatusCode);
        }

        [Fact]
        public void ApplicationInformationReadsKeyValueArgsAndFallsBackToDefaults()
        {
            var given = new ApplicationInformation(new[] { "PORT=3340", "loglevel=debug", "Environment=Development" });
            Assert.Equal(3340, given.GetWebSocketPort());
            Assert.Equal(LogLevel.Debug, given.GetLogLevel());
            Assert.Equal("Development", given.GetApplicationEnvironment());

            // "none" is no number, "loud" is no log level and there is no Environment key, so each
            // getter returns its default: 0, Info and Production.
            var defaults = new ApplicationInformation(new[] { "port=none", "loglevel=loud" });
            Assert.Equal(0, defaults.GetWebSocketPort());
            Assert.Equal(LogLevel.Info, defaults.GetLogLevel());
            Assert.Equal("Production", defaults.GetApplicationEnvironment());
        }
    }
}
