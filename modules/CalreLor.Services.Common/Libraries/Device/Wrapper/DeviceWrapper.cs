/*
 * Declares DeviceWrapper, the class implementing IDeviceWrapper, with an empty body.
 */
namespace CalreLor.Libraries.Device.Wrapper
{
    public class DeviceWrapper : IDeviceWrapper
    {
    }
}
