/*
 * The reply to a started session: GeneralMessageProcessor fills in the application version and
 * maps each connected device's serial number to its type.
 */
using System.Collections.Generic;
using CalreLor.Services.Common.Messages.Server.Base;

namespace CalreLor.Services.Common.Messages.Server
{
    public class ConnectedMessage : ServerMessage
    {
        public string ApplicationVersion { get; set; }

        /// <summary>
        /// Device type by serial number.
        /// </summary>
        public Dictionary<string, string> Devices { get; set; }
    }
}
