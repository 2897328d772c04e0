/*
 * Declares DeviceMetadataManager, implementing IDeviceMetadataManager, with an empty body.
 */
namespace CalreLor.Libraries.Device.Manager.Metadata
{
    public class DeviceMetadataManager : IDeviceMetadataManager
    {
    }
}
