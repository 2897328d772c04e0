/*
 * Bridges one client connection to the shared ConcurrentQueueService: incoming client text is
 * deserialized and queued as client messages, while server messages published on
 * ServerMessageAvailable are forwarded to the caller-supplied text or binary sender. Construction
 * subscribes to the server stream and announces the session with a started SessionMessage, and
 * disposal unsubscribes and announces the end. Forwarding stays closed until a ConnectedMessage
 * has passed, so a new session's first outgoing message is a ConnectedMessage.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using CalreLor.Services.Common.MessageProcessors;
using CalreLor.Services.Common.Messages;
using CalreLor.Services.Common.Messages.Builder;
using CalreLor.Services.Common.Messages.Client;
using CalreLor.Services.Common.Messages.Client.Base;
using CalreLor.Services.Common.Messages.Server;
using CalreLor.Services.Common.Messages.Server.Base;

namespace CalreLor.SolvaRen
{
    /// <summary>
    /// WebSocket session object, which handles a connection session
    /// </summary>
    internal class WebSocketSession : IDisposable
    {
        private readonly IMessageSerializer _messageSerializer;
        private readonly IDisposable _serverMessagesAvailableSubscription;
        private bool _isDisposed;
        /// <summary>
        /// Becomes true after the first forwarded message; while it is false the gate lets only a
        /// ConnectedMessage through, so that first message is the ConnectedMessage.
        /// </summary>
        private bool _hasSentConnected;

        public WebSocketSession(IMessageSerializer messageSerializer, Action<string> textSender, Action<ReadOnlyMemory<byte>> binarySender)
        {
            _messageSerializer = messageSerializer ?? throw new ArgumentNullException(nameof(messageSerializer));

            SessionId = Guid.NewGuid();

            _serverMessagesAvailableSubscription = ConcurrentQueueService.ServerMessageAvailable
                .Where(msg => msg != ServerMessage.Empty)
                .Subscribe(msg =>
                {
                    // The client SHOULD be fresh (as default) and the first message sent MUST be a ConnectedMessage
                    // until the first ConnectedMessage has been sent, messages are queued.
                    if (_hasSentConnected || msg is ConnectedMessage)
                    {
                        // Binary server messages skip serialization and their Data goes to
                        // binarySender as is; a null sender drops the message but the gate below
                        // still opens.
                        if (msg is BinaryServerMessage binMsg)
                        {
                            binarySender?.Invoke(binMsg.Data);
                        }
                        else
                        {
                            var json = messageSerializer.SerializeServerMessage(msg);

                            // A null or empty serialization result is not sent, yet
                            // _hasSentConnected is still set afterwards.
                            if (!string.IsNullOrEmpty(json))
                            {
                                textSender?.Invoke(json);
                            }
                        }

                        _hasSentConnected = true;
                    }
                });

            ConcurrentQueueService.EnqueueClientMessage(new SessionMessage {Id = SessionId, Started = true});
        }

        /// <summary>
        /// Gets session id
        /// </summary>
        public Guid SessionId { get; }

        /// <summary>
        /// Receives text from the client
        /// </summary>
        /// <param name="data">JSON string with <see cref="ClientMessage"/> content</param>
        public void ReceiveText(string data)
        {
            var message = _messageSerializer.DeserializeClientMessage(data);

            if (message != ClientMessage.Empty)
            {
                ConcurrentQueueService.EnqueueClientMessage(message);
            }
            else
            {
                // Invalid input is not thrown back to the caller; it becomes an error server
                // message carrying the raw text, routed through the server queue.
                ConcurrentQueueService.EnqueueServerMessage(MessageBuilder.BuildErrorMessage("Received invalid Client Message", data));
            }
        }

        public void ReceiveBinary(ReadOnlyMemory<byte> data)
        {
            // Binary client input is never parsed; only its length appears in the error, e.g.
            // "byte[16]" for a 16-byte frame.
            ConcurrentQueueService.EnqueueServerMessage(MessageBuilder.BuildErrorMessage("Received binary Client message, which is not supported", $"byte[{data.Length}]"));
        }

        public void Close()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated Close or Dispose calls do nothing after the first, so the ended
            // SessionMessage is enqueued at most once.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // Unsubscribing first stops any further sends through the senders before the
                    // session end is announced.
                    _serverMessagesAvailableSubscription.Dispose();

                    ConcurrentQueueService.EnqueueClientMessage(new SessionMessage{Id = SessionId, Started = false});
                }

                _isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
