/*
 * Server message that carries raw bytes as read-only memory in Data.
 */
using System;

namespace CalreLor.Services.Common.Messages.Server.Base
{
    public class BinaryServerMessage : ServerMessage
    {
        public ReadOnlyMemory<byte> Data { get; set; }
    }
}
