/*
 * Exercises the cell-counter snapshot endpoint through the shared service. Repeating a serial
 * number, timestamp and channel gives byte-identical JPEG data, the channel is matched without
 * regard to case, and another channel gives other bytes. The connection is closed once the image
 * is sent, and a serial number that is no cell counter gets 400.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using Xunit;

namespace CalreLor.SolvaRen.Tests
{
    public class SnapshotTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture _service;

        public SnapshotTests(ServiceFixture service)
        {
            _service = service;
        }

        [Fact]
        public void GivesTheSameImageForARepeatedTimestampAndChannel()
        {
            var green = Snapshot("CC-0001", "timestamp=7&channel=green");

            Assert.Equal(HttpStatusCode.OK, green.StatusCode);
            Assert.Equal("image/jpeg", green.Content.Headers.ContentType.MediaType);
            var image = green.Content.ReadAsByteArrayAsync().Result;
            // 0xFF 0xD8 is the JPEG start-of-image marker.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { image[0], image[1] });
            // Only the case of the channel differs here, so identical bytes show that channel
            // names are compared without regard to case.
            Assert.Equal(image, Snapshot("CC-0001", "timestamp=7&channel=GREEN").Content.ReadAsByteArrayAsync().Result);
            Assert.NotEqual(image, Snapshot("CC-0001", "timestamp=7&channel=red").Content.ReadAsByteArrayAsync().Result);
        }

        [Fact]
        public void ClosesTheConnectionAfterTheImage()
        {
            var answer = _service.GetUntilClosed("cc/snapshot?serialNumber=CC-0001&timestamp=8&channel=red");
            // The raw answer includes the HTTP headers, but its last two bytes must be the JPEG
            // end-of-image marker, so nothing follows the image before the close.
            Assert.Equal(new byte[] { 0xFF, 0xD9 }, answer.Skip(answer.Length - 2));
        }

        [Fact]
        public void RejectsADeviceThatIsNotACellCounter()
        {
            Assert.Equal(HttpStatusCode.BadRequest, Snapshot("LX-0001", "timestamp=7&channel=red").StatusCode);
        }

        private HttpResponseMessage Snapshot(string serialNumber, string query)
        {
            // Builds a path relative to the fixture's /solvaren/ prefix; the caller's query is
            // appended after the serial number.
            return _service.Get($"cc/snapshot?serialNumber={serialNumber}&{query}");
        }
    }
}
