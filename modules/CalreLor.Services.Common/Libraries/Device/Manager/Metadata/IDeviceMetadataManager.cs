/*
 * Declares the IDeviceMetadataManager interface, which has no members.
 */
namespace CalreLor.Libraries.Device.Manager.Metadata
{
    public interface IDeviceMetadataManager
    {
    }
}
