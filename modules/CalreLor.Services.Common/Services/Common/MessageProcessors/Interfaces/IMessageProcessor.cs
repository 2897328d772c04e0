/*
 * Contract for handling one client message.
 */
using CalreLor.Services.Common.Messages.Client.Base;

namespace CalreLor.Services.Common.MessageProcessors.Interfaces
{
    public interface IMessageProcessor
    {
        void Process(ClientMessage message);
    }
}
