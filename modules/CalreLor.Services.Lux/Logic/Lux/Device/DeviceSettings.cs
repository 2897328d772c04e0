/*
 * Implements IDeviceSettings with an empty class that adds no members.
 */
using CalreLor.Libraries.Device.ConfigurableSettings;

namespace CalreLor.Logic.Lux.Device
{
    public class DeviceSettings : IDeviceSettings
    {
    }
}
