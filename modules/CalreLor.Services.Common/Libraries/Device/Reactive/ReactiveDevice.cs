/*
 * Declares ReactiveDevice, the class implementing IReactiveDevice, with an empty body.
 */
namespace CalreLor.Libraries.Device.Reactive
{
    public class ReactiveDevice : IReactiveDevice
    {
    }
}
