/*
 * Holds the device that a scope works with. Device stays null until Claim is given a non-null
 * controller, and a later Claim replaces it.
 */
using System;

namespace CalreLor.Libraries.Device.Connector
{
    public class DeviceClaim : IDeviceClaim
    {
        public DeviceController Device { get; private set; }

        public void Claim(DeviceController device)
        {
            Device = device ?? throw new ArgumentNullException(nameof(device));
        }
    }
}
