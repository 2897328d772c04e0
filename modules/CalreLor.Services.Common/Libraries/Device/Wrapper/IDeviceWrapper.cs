/*
 * Declares the IDeviceWrapper interface, which has no members.
 */
namespace CalreLor.Libraries.Device.Wrapper
{
    public interface IDeviceWrapper
    {
    }
}
