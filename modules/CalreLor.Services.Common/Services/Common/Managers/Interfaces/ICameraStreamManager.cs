using System;

namespace CalreLor.Services.Common.Managers.Interfaces
{
    public interface ICameraStreamManager
    {
        /// <summary>
        /// JPEG images of the live view: the latest at once (null before the first), then each new one.
        /// </summary>
        IObservable<byte[]> CameraImage { get; }
    }
}
