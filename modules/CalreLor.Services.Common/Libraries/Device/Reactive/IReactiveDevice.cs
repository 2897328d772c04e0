/*
 * Declares the IReactiveDevice interface, which has no members.
 */
namespace CalreLor.Libraries.Device.Reactive
{
    public interface IReactiveDevice
    {
    }
}
