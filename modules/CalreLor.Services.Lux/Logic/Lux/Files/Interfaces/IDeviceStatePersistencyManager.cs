/*
 * Declares an empty interface, implemented by DeviceStatePersistencyManager without any members.
 */
namespace CalreLor.Logic.Lux.Files.Interfaces
{
    public interface IDeviceStatePersistencyManager
    {
    }
}
