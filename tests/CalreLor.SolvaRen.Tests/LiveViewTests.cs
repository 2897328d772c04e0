/*
 * Checks the live-view HTTP routes. lastlive returns one JPEG for a known serial number, answers
 * an unknown one with 400, and ends the connection right after the image. live streams JPEG frames
 * as multipart/x-mixed-replace parts, and the test parses the part headers byte by byte and then
 * reads the image by its Content-Length.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace CalreLor.SolvaRen.Tests
{
    public class LiveViewTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture _service;

        public LiveViewTests(ServiceFixture service)
        {
            // xUnit runs this constructor before every test, so each test waits the half second,
            // not only the first.
            _service = service;
            // The first image is grabbed 200 ms after start.
            Thread.Sleep(500);
        }

        [Fact]
        public void LastLiveGivesJpegOfTheDeviceAndRejectsUnknownSerialNumber()
        {
            var response = _service.Get("lastlive?serialNumber=OM-0001");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("image/jpeg", response.Content.Headers.ContentType.MediaType);
            var image = response.Content.ReadAsByteArrayAsync().Result;
            // FF D8 is the JPEG start-of-image marker; later tests look for the FF D9 end-of-image
            // marker.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { image[0], image[1] });

            Assert.Equal(HttpStatusCode.BadRequest, _service.Get("lastlive?serialNumber=XX-0000").StatusCode);
        }

        [Fact]
        public void LastLiveClosesTheConnectionAfterTheImage()
        {
            var answer = _service.GetUntilClosed("lastlive?serialNumber=LX-0001");
            // Passes only if the image's end marker is the last thing received before the
            // connection closes.
            Assert.Equal(new byte[] { 0xFF, 0xD9 }, answer.Skip(answer.Length - 2));
        }

        [Fact]
        public void LiveStreamsMultipartJpegFrames()
        {
            var response = _service.Get("live?serialNumber=LX-0001");
            Assert.Equal("multipart/x-mixed-replace", response.Content.Headers.ContentType.MediaType);

            var stream = response.Content.ReadAsStreamAsync().Result;
            // Reads exactly four lines: the boundary, the content type, the length and the blank
            // line that ends the part's headers.
            var header = ReadLine(stream) + ReadLine(stream) + ReadLine(stream) + ReadLine(stream);
            var match = Regex.Match(header, "^--framebound\r\nContent-Type: image/jpeg\r\nContent-Length: (\\d+)\r\n\r\n$");
            Assert.True(match.Success, header);

            var frame = new byte[int.Parse(match.Groups[1].Value)];
            // Stream.Read may return fewer bytes than asked for, so the loop runs until
            // Content-Length bytes have arrived. A return of 0 means the stream ended early and
            // fails the test.
            for (int read = 0, count; read < frame.Length; read += count)
            {
                count = stream.Read(frame, read, frame.Length - read);
                Assert.NotEqual(0, count);
            }

            Assert.Equal(new byte[] { 0xFF, 0xD9 }, new[] { frame[frame.Length - 2], frame[frame.Length - 1] });
            // Each part ends with CRLF after its image bytes.
            Assert.Equal("\r\n", ReadLine(stream));
        }

        /// <summary>
        /// Reads one byte at a time, so no bytes past the line are taken from the stream before the
        /// binary image read. Each byte is cast to a char, which suits the ASCII headers. The line
        /// comes back with its \n, or as whatever was read when the stream ended, which is empty at
        /// the end.
        /// </summary>
        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            for (var next = stream.ReadByte(); next >= 0; next = stream.ReadByte())
            {
                line.Append((char)next);
                if (next == '\n')
                {
                    break;
                }
            }

            return line.ToString();
        }
    }
}
