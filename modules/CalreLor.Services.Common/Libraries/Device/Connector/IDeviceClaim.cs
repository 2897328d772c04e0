namespace CalreLor.Libraries.Device.Connector
{
    /// <summary>
    /// The device that one DI scope works with.
    /// </summary>
    public interface IDeviceClaim
    {
        DeviceController Device { get; }

        void Claim(DeviceController device);
    }
}
