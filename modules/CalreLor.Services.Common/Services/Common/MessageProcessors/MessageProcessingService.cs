/*
 * Connects the client message queue to the message processor and keeps device processors by serial
 * number. Start runs Stop first, so calling it twice still leaves a single subscription. It then
 * creates one processor per connected device and subscribes to the queue. Each message is
 * processed on the queue's background thread, and a failure is logged with the message type. Stop
 * and Dispose unsubscribe and forget the device processors.
 */
using System;
using System.Collections.Concurrent;
using CalreLor.Libraries.Device.Manager;
using CalreLor.Libraries.Logging.Interfaces;
using CalreLor.Services.Common.MessageProcessors.Interfaces;

namespace CalreLor.Services.Common.MessageProcessors
{
    /// <summary>
    /// Passes every client message to the message processor and keeps one device processor per
    /// connected device.
    /// </summary>
    public class MessageProcessingService : IMessageProcessingService
    {
        private readonly IMessageProcessor _messageProcessor;
        private readonly IDeviceManager _deviceManager;
        private readonly IMessageProcessorFactory _messageProcessorFactory;
        private readonly ILogger _logger;
        /// <summary>
        /// Keyed by serial number. Two devices with the same serial number leave only the processor
        /// created last, because the assignment in Start overwrites.
        /// </summary>
        private readonly ConcurrentDictionary<string, IDeviceMessageProcessor> _deviceProcessors = new ConcurrentDictionary<string, IDeviceMessageProcessor>();
        private IDisposable _clientMessageSubscription;

        public MessageProcessingService(IMessageProcessor messageProcessor, IDeviceManager deviceManager, IMessageProcessorFactory messageProcessorFactory, ILogger logger)
        {
            _messageProcessor = messageProcessor ?? throw new ArgumentNullException(nameof(messageProcessor));
            _deviceManager = deviceManager ?? throw new ArgumentNullException(nameof(deviceManager));
            _messageProcessorFactory = messageProcessorFactory ?? throw new ArgumentNullException(nameof(messageProcessorFactory));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public void Start()
        {
            Stop();

            foreach (var device in _deviceManager.ConnectedDevices)
            {
                _deviceProcessors[device.SerialNumber] = _messageProcessorFactory.CreateDeviceProcessor(device);
            }

            // Only messages enqueued after this subscription arrive; earlier ones are not
            // replayed.
            _clientMessageSubscription = ConcurrentQueueService.ClientMessageAvailable.Subscribe(message =>
            {
                try
                {
                    _messageProcessor.Process(message);
                }
                catch (Exception e)
                {
                    // Catching here keeps the subscription alive, so one failing message does not
                    // stop later ones from being processed.
                    _logger.Error(e, $"Cannot process {message.Type}");
                }
            });
        }

        public void Stop()
        {
            // The null-conditional call lets Stop run before any Start, as Start itself does.
            _clientMessageSubscription?.Dispose();
            _clientMessageSubscription = null;
            _deviceProcessors.Clear();
        }

        public IDeviceMessageProcessor GetDeviceProcessor(string serialNumber)
        {
            // A null serial number is checked first, because ConcurrentDictionary.TryGetValue
            // throws ArgumentNullException for a null key.
            return serialNumber != null && _deviceProcessors.TryGetValue(serialNumber, out var processor) ? processor : null;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
