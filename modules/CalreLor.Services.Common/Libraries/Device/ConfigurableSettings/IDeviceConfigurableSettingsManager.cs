/*
 * Declares the IDeviceConfigurableSettingsManager interface, which has no members.
 */
namespace CalreLor.Libraries.Device.ConfigurableSettings
{
    public interface IDeviceConfigurableSettingsManager
    {
    }
}
