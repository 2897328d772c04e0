using CalreLor.Libraries.Device.Core.Enums;
using CalreLor.Libraries.ImageProcessing;
using CalreLor.Services.Common.MessageProcessors.Interfaces;

namespace CalreLor.Services.CellCounter.MessageProcessors
{
    public interface ICellCounterMessageProcessor : IDeviceMessageProcessor
    {
        /// <summary>
        /// Gives the image of snapshot <paramref name="timestamp"/> under the channel: grabbed on
        /// the first request, the same image on every later one.
        /// </summary>
        CameraImage GetCameraImage(int timestamp, LedChannel ledChannel);
    }
}
