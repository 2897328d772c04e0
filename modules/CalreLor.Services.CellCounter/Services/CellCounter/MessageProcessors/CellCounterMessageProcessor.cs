/*
 * Serves the cell counter's device messages. It exposes the camera stream manager and hands out
 * snapshot images. Each (timestamp, LED channel) pair is grabbed from the claimed device once and
 * then served from a cache.
 */
using System;
using System.Collections.Concurrent;
using CalreLor.Libraries.Device.Connector;
using CalreLor.Libraries.Device.Core.Enums;
using CalreLor.Libraries.ImageProcessing;
using CalreLor.Services.Common.Managers.Interfaces;

namespace CalreLor.Services.CellCounter.MessageProcessors
{
    public class CellCounterMessageProcessor : ICellCounterMessageProcessor
    {
        private readonly IDeviceClaim _deviceClaim;
        private readonly ConcurrentDictionary<(int Timestamp, LedChannel LedChannel), CameraImage> _snapshots = new ConcurrentDictionary<(int Timestamp, LedChannel LedChannel), CameraImage>();

        public CellCounterMessageProcessor(ICameraStreamManager streamManager, IDeviceClaim deviceClaim)
        {
            StreamManager = streamManager ?? throw new ArgumentNullException(nameof(streamManager));
            _deviceClaim = deviceClaim ?? throw new ArgumentNullException(nameof(deviceClaim));
        }

        public ICameraStreamManager StreamManager { get; }

        public CameraImage GetCameraImage(int timestamp, LedChannel ledChannel)
        {
            // GetOrAdd can run the grab factory more than once when first requests race, but only
            // one image is stored and every caller gets that one. The lambda takes the channel
            // from its key. The claim's Device is read only when a grab happens, so a device must
            // be claimed before the first request.
            return _snapshots.GetOrAdd((timestamp, ledChannel), snapshot => _deviceClaim.Device.GrabImage(snapshot.LedChannel));
        }
    }
}
