using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using CalreLor.Services.Common.Messages.Client.Base;
using CalreLor.Services.Common.Messages.Server.Base;

namespace CalreLor.Services.Common.MessageProcessors
{
    /// <summary>
    /// The message queues between the sessions and the processors. Each subscriber gets every
    /// message enqueued after it subscribed, in order and one at a time, on a background thread.
    /// </summary>
    public static class ConcurrentQueueService
    {
        private static readonly Subject<ClientMessage> ClientMessages = new Subject<ClientMessage>();
        private static readonly Subject<ServerMessage> ServerMessages = new Subject<ServerMessage>();

        public static IObservable<ClientMessage> ClientMessageAvailable { get; } = ClientMessages.ObserveOn(TaskPoolScheduler.Default);

        public static IObservable<ServerMessage> ServerMessageAvailable { get; } = ServerMessages.ObserveOn(TaskPoolScheduler.Default);

        public static void EnqueueClientMessage(ClientMessage message)
        {
            lock (ClientMessages)
            {
                ClientMessages.OnNext(message);
            }
        }

        public static void EnqueueServerMessage(ServerMessage message)
        {
            lock (ServerMessages)
            {
                ServerMessages.OnNext(message);
            }
        }
    }
}
