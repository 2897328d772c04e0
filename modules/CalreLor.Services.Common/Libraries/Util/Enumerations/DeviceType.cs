/*
 * Device kinds; DeviceController parses the USB kind string into one of these names.
 */
namespace CalreLor.Libraries.Util.Enumerations
{
    public enum DeviceType
    {
        Lux,
        CellCounter,
        Omni
    }
}
