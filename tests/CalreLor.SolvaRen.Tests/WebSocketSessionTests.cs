/*
 * Drives a WebSocketSession directly, with every text it sends landing in a blocking queue that is
 * read back in order as JSON. The session sends a ConnectedMessage first, mapping each serial
 * number to a device type. Unreadable text and binary input each produce an error message naming
 * the input, and a SessionMessage brings another ConnectedMessage. A theory checks that the
 * serializer returns the shared ClientMessage.Empty for truncated JSON, an unknown type name or a
 * missing Type.
 */
using System;
using System.Collections.Concurrent;
using CalreLor.Services.Common.Messages;
using CalreLor.Services.Common.Messages.Client;
using CalreLor.Services.Common.Messages.Client.Base;
using CalreLor.SolvaRen.Implementations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CalreLor.SolvaRen.Tests
{
    public class WebSocketSessionTests : IClassFixture<ServiceFixture>
    {
        private readonly MessageSerializer _serializer = new MessageSerializer(new CalreLorModuleService());
        /// <summary>
        /// Filled by the session's send callback; because it blocks on take, the test can wait for
        /// answers the session produces.
        /// </summary>
        private readonly BlockingCollection<string> _sent = new BlockingCollection<string>();

        // The started service answers the session's messages; the test only talks to the session.
        public WebSocketSessionTests(ServiceFixture service)
        {
        }

        [Fact]
        public void SendsConnectedFirstThenAnswersClientMessages()
        {
            using var session = new WebSocketSession(_serializer, _sent.Add, _ => { });

            var connected = NextSent();
            Assert.Equal("ConnectedMessage", (string)connected["Type"]);
            Assert.Equal("Lux", (string)connected["Devices"]["LX-0001"]);
            Assert.Equal("CellCounter", (string)connected["Devices"]["CC-0001"]);
            Assert.Equal("Omni", (string)connected["Devices"]["OM-0001"]);

            session.ReceiveText("not json");
            var invalid = NextSent();
            Assert.Equal("Received invalid Client Message", (string)invalid["Message"]);
            Assert.Equal("not json", (string)invalid["Details"]);

            // Binary frames are not read as messages; the details give only their length, here
            // byte[3].
            session.ReceiveBinary(new byte[3]);
            Assert.Equal("byte[3]", (string)NextSent()["Details"]);

            session.ReceiveText(JsonConvert.SerializeObject(new SessionMessage { Id = Guid.NewGuid(), Started = true }));
            Assert.Equal("ConnectedMessage", (string)NextSent()["Type"]);
        }

        [Theory]
        [InlineData("{\"Type\":")]
        [InlineData("{\"Type\":\"NoSuchMessage\"}")]
        [InlineData("{\"Started\":true}")]
        public void SerializerGivesEmptyForBadOrUnknownMessages(string json)
        {
            // Assert.Same demands the single Empty instance itself, not just an equal message.
            Assert.Same(ClientMessage.Empty, _serializer.DeserializeClientMessage(json));
        }

        private JObject NextSent()
        {
            // TryTake waits at most 5 s, so a session that never answers fails this assertion
            // instead of hanging the test.
            Assert.True(_sent.TryTake(out var json, TimeSpan.FromSeconds(5)), "nothing was sent");
            return JObject.Parse(json);
        }
    }
}
