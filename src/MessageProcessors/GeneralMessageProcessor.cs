/*
 * Handles session messages from clients. When a session starts, it logs the session ID and queues
 * a ConnectedMessage with the application version and the currently connected devices. When a
 * session ends, it only logs. Other client message types return at once with no effect. The reply
 * goes out through ConcurrentQueueService's static queue, not through a return value, so Process
 * itself returns nothing.
 */
using System;
using System.Linq;
using CalreLor.Libraries.Device.Manager;
using CalreLor.Libraries.Logging.Interfaces;
using CalreLor.Libraries.Util.Configuration;
using CalreLor.Services.Common.MessageProcessors;
using CalreLor.Services.Common.MessageProcessors.Interfaces;
using CalreLor.Services.Common.Messages.Client;
using CalreLor.Services.Common.Messages.Client.Base;
using CalreLor.Services.Common.Messages.Server;

namespace CalreLor.SolvaRen.MessageProcessors
{
    /// <summary>
    /// Answers a started session with a <see cref="ConnectedMessage"/>.
    /// </summary>
    public class GeneralMessageProcessor : IMessageProcessor
    {
        private readonly IDeviceManager _deviceManager;
        private readonly IApplicationInformation _applicationInformation;
        private readonly ILogger _logger;

        public GeneralMessageProcessor(IDeviceManager deviceManager, IApplicationInformation applicationInformation, ILogger logger)
        {
            _deviceManager = deviceManager ?? throw new ArgumentNullException(nameof(deviceManager));
            _applicationInformation = applicationInformation ?? throw new ArgumentNullException(nameof(applicationInformation));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public void Process(ClientMessage message)
        {
            // The pattern both tests the type and casts. A null message also fails the test and
            // returns.
            if (!(message is SessionMessage sessionMessage))
            {
                return;
            }

            if (sessionMessage.Started)
            {
                _logger.Debug($"Session started. Session ID: {sessionMessage.Id}");
                // ToDictionary throws ArgumentException if two connected devices share a serial
                // number. Each value is the DeviceType enum's ToString text, such as Lux.
                ConcurrentQueueService.EnqueueServerMessage(new ConnectedMessage
                {
                    ApplicationVersion = _applicationInformation.GetApplicationVersion(),
                    Devices = _deviceManager.ConnectedDevices.ToDictionary(device => device.SerialNumber, device => device.DeviceType.ToString())
                });
            }
            else
            {
                _logger.Info($"Session ended. Session ID: {sessionMessage.Id}");
            }
        }
    }
}
