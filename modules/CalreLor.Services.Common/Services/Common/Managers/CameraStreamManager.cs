/*
 * Produces the live view of the claimed device. A timer grabs a brightfield image every 200 ms,
 * encodes it as JPEG and pushes the bytes through a BehaviorSubject. The subject's null seed tells
 * an early subscriber that no image exists yet. Dispose stops the timer and completes the stream,
 * so subscribers see the sequence end.
 */
using System;
using System.IO;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using CalreLor.Libraries.Device.Connector;
using CalreLor.Libraries.Device.Core.Enums;
using CalreLor.Libraries.ImageProcessing;
using CalreLor.Services.Common.Managers.Interfaces;

namespace CalreLor.Services.Common.Managers
{
    /// <summary>
    /// Grabs a brightfield image of the claimed device every 200 ms, as long as it lives.
    /// </summary>
    public class CameraStreamManager : ICameraStreamManager, IDisposable
    {
        private static readonly TimeSpan GrabInterval = TimeSpan.FromMilliseconds(200);
        /// <summary>
        /// ImageSaver turns this into JPEG quality 80.
        /// </summary>
        private const double JpegQuality = 0.8;

        /// <summary>
        /// Replays the latest image to each new subscriber; null until the first grab finishes.
        /// </summary>
        private readonly BehaviorSubject<byte[]> _cameraImageSubject = new BehaviorSubject<byte[]>(null);
        private readonly IDisposable _grabSubscription;
        private bool _isDisposed;

        public CameraStreamManager(IDeviceClaim deviceClaim)
        {
            if (deviceClaim is null)
            {
                throw new ArgumentNullException(nameof(deviceClaim));
            }

            // The claim's Device is read on each tick, not at construction. A device therefore
            // only has to be claimed before the first tick, 200 ms after construction.
            _grabSubscription = Observable.Interval(GrabInterval).Subscribe(_ =>
            {
                using var stream = new MemoryStream();
                // leaveOpen is true because the using statement disposes the stream after ToArray
                // has copied its bytes.
                ImageSaver.SaveToMemoryStream(deviceClaim.Device.GrabImage(LedChannel.Brightfield), stream, ImageProcessingFormat.Jpeg, JpegQuality, leaveOpen: true);
                _cameraImageSubject.OnNext(stream.ToArray());
            });
        }

        public IObservable<byte[]> CameraImage => _cameraImageSubject.AsObservable();

        public void Dispose()
        {
            if (!_isDisposed)
            {
                _grabSubscription.Dispose();
                // Completed rather than disposed: a grab still running may yet push its image.
                _cameraImageSubject.OnCompleted();
                _isDisposed = true;
            }
        }
    }
}
