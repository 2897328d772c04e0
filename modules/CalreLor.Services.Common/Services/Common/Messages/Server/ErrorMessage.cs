/*
 * A server message that carries an error text and its further details.
 */
using CalreLor.Services.Common.Messages.Server.Base;

namespace CalreLor.Services.Common.Messages.Server
{
    public class ErrorMessage : ServerMessage
    {
        public string Message { get; set; }

        public string Details { get; set; }
    }
}
