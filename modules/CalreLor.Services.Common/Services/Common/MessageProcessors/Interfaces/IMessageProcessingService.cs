using System;

namespace CalreLor.Services.Common.MessageProcessors.Interfaces
{
    public interface IMessageProcessingService : IDisposable
    {
        void Start();

        void Stop();

        /// <summary>
        /// Gives null for an unknown or missing serial number.
        /// </summary>
        IDeviceMessageProcessor GetDeviceProcessor(string serialNumber);
    }
}
