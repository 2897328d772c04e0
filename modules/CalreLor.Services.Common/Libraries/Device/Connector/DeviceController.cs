/*
 * Wraps one USB device. It reads the device's kind into a DeviceType on construction and grabs
 * images under a chosen LED channel, sized by the device's width and height.
 */
using System;
using CalreLor.Libraries.Device.Core.Enums;
using CalreLor.Libraries.ImageProcessing;
using CalreLor.Libraries.Util.Enumerations;
using UsbDevices;

namespace CalreLor.Libraries.Device.Connector
{
    /// <summary>
    /// Controls one connected device.
    /// </summary>
    public class DeviceController
    {
        private readonly UsbDevice _usbDevice;

        public DeviceController(UsbDevice usbDevice)
        {
            _usbDevice = usbDevice ?? throw new ArgumentNullException(nameof(usbDevice));
            // Enum.Parse is case-sensitive here and throws for a kind that matches no DeviceType
            // name, so construction fails for such a device.
            DeviceType = (DeviceType)Enum.Parse(typeof(DeviceType), usbDevice.Kind);
        }

        public string SerialNumber => _usbDevice.SerialNumber;

        public DeviceType DeviceType { get; }

        public CameraImage GrabImage(LedChannel ledChannel)
        {
            // The cast passes the channel's ordinal: Brightfield 0, Green 1, Red 2.
            return new CameraImage(_usbDevice.Width, _usbDevice.Height, _usbDevice.Grab((int)ledChannel));
        }
    }
}
