namespace CalreLor.Services.Common.Messages.Client.Base
{
    public class ClientMessage
    {
        public static readonly ClientMessage Empty = new ClientMessage();

        /// <summary>
        /// Names the message class, so the receiver knows what to deserialize.
        /// </summary>
        public string Type => GetType().Name;
    }
}
