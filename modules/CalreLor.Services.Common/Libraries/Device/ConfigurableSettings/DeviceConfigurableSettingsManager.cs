/*
 * Declares DeviceConfigurableSettingsManager, implementing IDeviceConfigurableSettingsManager,
 * with an empty body.
 */
namespace CalreLor.Libraries.Device.ConfigurableSettings
{
    public class DeviceConfigurableSettingsManager : IDeviceConfigurableSettingsManager
    {
    }
}
