using System.Collections.Generic;
using CalreLor.Libraries.Device.Connector;

namespace CalreLor.Libraries.Device.Manager
{
    /// <summary>
    /// Contract exposing the read-only list of connected device controllers.
    /// </summary>
    public interface IDeviceManager
    {
        IReadOnlyList<DeviceController> ConnectedDevices { get; }
    }
}
