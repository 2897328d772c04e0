/*
 * Contract for creating controllers for the connected devices.
 */
using System.Collections.Generic;

namespace CalreLor.Libraries.Device.Connector
{
    public interface IDeviceControllerFactory
    {
        IEnumerable<DeviceController> CreateControllers();
    }
}
