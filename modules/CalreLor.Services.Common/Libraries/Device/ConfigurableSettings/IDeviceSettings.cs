/*
 * Declares the IDeviceSettings interface, which has no members.
 */
namespace CalreLor.Libraries.Device.ConfigurableSettings
{
    public interface IDeviceSettings
    {
    }
}
