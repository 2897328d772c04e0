/*
 * Contract for a per-device processor, exposing its camera stream manager.
 */
using CalreLor.Services.Common.Managers.Interfaces;

namespace CalreLor.Services.Common.MessageProcessors.Interfaces
{
    public interface IDeviceMessageProcessor
    {
        ICameraStreamManager StreamManager { get; }
    }
}
