/*
 * Tests the Omni agenda HTTP routes through the shared ServiceFixture: putting, listing, fetching
 * and deleting a schedule, keeping it across a service stop and start, and the exact error texts
 * of bad requests. One test calls GenerateScanTimes directly. Each test reaches the service only
 * through the fixture's Get, Send and Service members.
 */
using System;
using System.Net;
using System.Net.Http;
using CalreLor.Logic.Omni.Experiments.Agenda;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CalreLor.SolvaRen.Tests
{
    public class AgendaTests : IClassFixture<ServiceFixture>
    {
        private const string Agenda = "omni/agenda?serialNumber=OM-0001";

        private readonly ServiceFixture _service;
        /// <summary>
        /// xUnit creates a new instance for every test, so each test works with its own GUID in the
        /// agenda that the class fixture shares between them.
        /// </summary>
        private readonly Guid _experimentId = Guid.NewGuid();

        public AgendaTests(ServiceFixture service)
        {
            _service = service;
        }

        [Fact]
        public void PutsGetsAndDeletesASchedule()
        {
            Assert.Equal(HttpStatusCode.OK, Put(numberOfScans: 3).StatusCode);

            var agenda = JArray.Parse(Read(_service.Get(Agenda)));
            Assert.Contains(agenda, schedule => (Guid)schedule["ExperimentId"] == _experimentId);
            var schedule = JObject.Parse(Read(_service.Get($"{Agenda}&experimentId={_experimentId}")));
            // The third scan (index 2) starts at 09:00 + 2 × 60 minutes = 11:00 and ends 20
            // minutes later, at 11:20.
            Assert.Equal(new DateTime(2027, 1, 4, 11, 20, 0), (DateTime)schedule["ScanTimes"][2]["End"]);

            Assert.Equal(HttpStatusCode.OK, _service.Send(HttpMethod.Delete, $"{Agenda}&experimentId={_experimentId}").StatusCode);
            // After deletion, the single-schedule GET is expected to answer with an empty JSON
            // object rather than an error status.
            Assert.Equal("{}", Read(_service.Get($"{Agenda}&experimentId={_experimentId}")));
        }

        [Fact]
        public void GenerateScanTimesStartsEachScanAnIntervalApart()
        {
            var start = new DateTime(2027, 1, 4, 9, 0, 0);

            // Two scans, a 60-minute interval and a 20-minute duration: the scans start at +0 and
            // +60 minutes and end at +20 and +80.
            var scanTimes = ExperimentScheduleManager.GenerateScanTimes(start, 2, 60, 20);

            Assert.Equal(new[] { start, start.AddMinutes(60) }, scanTimes.ConvertAll(scan => scan.Start));
            Assert.Equal(new[] { start.AddMinutes(20), start.AddMinutes(80) }, scanTimes.ConvertAll(scan => scan.End));
        }

        [Fact]
        public void KeepsTheAgendaAcrossARestart()
        {
            Put(numberOfScans: 1);

            // The schedule put above is expected to still be there after the service stops and
            // starts again.
            _service.Service.Stop();
            _service.Service.Start();

            var schedule = JObject.Parse(Read(_service.Get($"{Agenda}&experimentId={_experimentId}")));
            Assert.Single(schedule["ScanTimes"]);
            // Removes this test's schedule so the shared agenda doesn't keep it; this step is
            // skipped if an assertion above fails first.
            _service.Send(HttpMethod.Delete, $"{Agenda}&experimentId={_experimentId}");
        }

        [Fact]
        public void RejectsBadRequests()
        {
            // An unknown JSON member is refused with a 400 rather than ignored.
            AssertRejected("Failed to PUT: Could not find member 'Unknown'", _service.Send(HttpMethod.Put, Agenda, "{\"Unknown\":1}"));
            AssertRejected("Failed to GET: Provided an experiment ID that cannot be parsed into a GUID.", _service.Get($"{Agenda}&experimentId=42"));
            // This test's GUID was never put, so no schedule exists for the DELETE to remove.
            AssertRejected("Failed to DELETE: no experiment with that ID exists.", _service.Send(HttpMethod.Delete, $"{Agenda}&experimentId={_experimentId}"));
            // LiveViewTests gets images from LX-0001, yet the agenda route is expected to answer
            // as if no device had that serial number.
            AssertRejected("Could not find a device with serial number LX-0001.", _service.Get("omni/agenda?serialNumber=LX-0001"));
        }

        private HttpResponseMessage Put(int numberOfScans)
        {
            // The raw body holds the members of OmniUpdateScheduleRequestParameters; the doubled
            // braces in the interpolated string yield literal braces.
            return _service.Send(HttpMethod.Put, Agenda,
                $"{{\"ExperimentId\":\"{_experimentId}\",\"StartTime\":\"2027-01-04T09:00:00\",\"NumberOfScans\":{numberOfScans},\"ScanIntervalInMinutes\":60,\"ScanEstimationInMinutes\":20}}");
        }

        /// <summary>
        /// Blocks on Result to read the response body synchronously.
        /// </summary>
        private static string Read(HttpResponseMessage response) => response.Content.ReadAsStringAsync().Result;

        private static void AssertRejected(string expectedStart, HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            // StartsWith lets the server add details after the fixed text without breaking the
            // test.
            Assert.StartsWith(expectedStart, Read(response));
        }
    }
}
