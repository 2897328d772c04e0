/*
 * Builds one DeviceController per currently connected USB device. ToList materializes the result,
 * so each call enumerates the devices exactly once.
 */
using System.Collections.Generic;
using System.Linq;
using UsbDevices;

namespace CalreLor.Libraries.Device.Connector
{
    public class DeviceControllerFactory : IDeviceControllerFactory
    {
        public IEnumerable<DeviceController> CreateControllers()
        {
            return UsbDeviceList.Connected.Select(usbDevice => new DeviceController(usbDevice)).ToList();
        }
    }
}
