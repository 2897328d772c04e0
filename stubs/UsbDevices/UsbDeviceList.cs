// Stand-in for the USB device list of the microscopes' driver: three devices, one of each kind.
using System.Collections.Generic;

namespace UsbDevices
{
    public static class UsbDeviceList
    {
        public static IReadOnlyList<UsbDevice> Connected { get; } = new[]
        {
            new UsbDevice("LX-0001", "Lux"),
            new UsbDevice("CC-0001", "CellCounter"),
            new UsbDevice("OM-0001", "Omni")
        };
    }
}
