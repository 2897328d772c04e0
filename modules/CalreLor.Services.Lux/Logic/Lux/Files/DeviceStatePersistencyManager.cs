/*
 * Implements IDeviceStatePersistencyManager with an empty class that adds no members.
 */
using CalreLor.Logic.Lux.Files.Interfaces;

namespace CalreLor.Logic.Lux.Files
{
    public class DeviceStatePersistencyManager : IDeviceStatePersistencyManager
    {
    }
}
