/*
 * Builds an ErrorMessage server message from a message text and its details.
 */
using CalreLor.Services.Common.Messages.Server;

namespace CalreLor.Services.Common.Messages.Builder
{
    public static class MessageBuilder
    {
        public static ErrorMessage BuildErrorMessage(string message, string details)
        {
            return new ErrorMessage { Message = message, Details = details };
        }
    }
}
