namespace CalreLor.Services.Common.Messages.Server.Base
{
    public class ServerMessage
    {
        public static readonly ServerMessage Empty = new ServerMessage();

        /// <summary>
        /// Names the message class, so the receiver knows what to deserialize.
        /// </summary>
        public string Type => GetType().Name;
    }
}
