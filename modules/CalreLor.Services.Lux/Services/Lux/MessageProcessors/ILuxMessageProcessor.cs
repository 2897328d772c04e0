/*
 * Extends IDeviceMessageProcessor without adding members; MessageProcessorFactory resolves Lux
 * processors through it.
 */
using CalreLor.Services.Common.MessageProcessors.Interfaces;

namespace CalreLor.Services.Lux.MessageProcessors
{
    public interface ILuxMessageProcessor : IDeviceMessageProcessor
    {
    }
}
