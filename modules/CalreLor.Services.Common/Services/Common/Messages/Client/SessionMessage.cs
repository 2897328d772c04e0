/*
 * Client message with a Guid Id and a Started flag, named by its Type.
 */
using System;
using CalreLor.Services.Common.Messages.Client.Base;

namespace CalreLor.Services.Common.Messages.Client
{
    public class SessionMessage : ClientMessage
    {
        public Guid Id { get; set; }

        public bool Started { get; set; }
    }
}
