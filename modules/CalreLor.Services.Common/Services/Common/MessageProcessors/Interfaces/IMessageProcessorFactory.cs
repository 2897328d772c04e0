/*
 * Contract for creating the message processor of one device controller.
 */
using CalreLor.Libraries.Device.Connector;

namespace CalreLor.Services.Common.MessageProcessors.Interfaces
{
    public interface IMessageProcessorFactory
    {
        IDeviceMessageProcessor CreateDeviceProcessor(DeviceController device);
    }
}
