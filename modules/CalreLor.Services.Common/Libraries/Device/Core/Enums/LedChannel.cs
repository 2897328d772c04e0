/*
 * LED channels an image can be grabbed under; DeviceController sends their ordinals.
 */
namespace CalreLor.Libraries.Device.Core.Enums
{
    public enum LedChannel
    {
        Brightfield,
        Green,
        Red
    }
}
