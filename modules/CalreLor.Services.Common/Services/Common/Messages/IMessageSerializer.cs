using CalreLor.Services.Common.Messages.Client.Base;
using CalreLor.Services.Common.Messages.Server.Base;

namespace CalreLor.Services.Common.Messages
{
    public interface IMessageSerializer
    {
        string SerializeServerMessage(ServerMessage message);

        /// <summary>
        /// Gives <see cref="ClientMessage.Empty"/> for bad JSON and for a missing or unknown Type.
        /// </summary>
        ClientMessage DeserializeClientMessage(string json);
    }
}
