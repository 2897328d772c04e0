/*
 * Holds the camera stream manager passed to its constructor, which throws ArgumentNullException
 * for null; the class itself only stores it.
 */
using System;
using CalreLor.Services.Common.Managers.Interfaces;

namespace CalreLor.Services.Lux.MessageProcessors
{
    public class LuxMessageProcessor : ILuxMessageProcessor
    {
        public LuxMessageProcessor(ICameraStreamManager streamManager)
        {
            StreamManager = streamManager ?? throw new ArgumentNullException(nameof(streamManager));
        }

        public ICameraStreamManager StreamManager { get; }
    }
}
