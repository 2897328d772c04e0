/*
 * Hosts the service process. The constructor builds the objects that live as long as the process:
 * application information, logger, settings, proxy factory, host config, connection-status monitor
 * and one shared HTTP client. Start places these in a dependency-injection container, resolves the
 * message-processing service and the HTTP server from it, and starts both. Stop shuts them down in
 * the opposite order and disposes the container, while Dispose also releases the logger and the
 * connection monitor. Each time the connection status reports something other than NotInitialized,
 * the proxy is re-read and passed to the status provider and the blob uploader.
 */
using CalreLor.SolvaRen.Implementations;
using CalreLor.SolvaRen.MessageProcessors;
using CalreLor.Libraries.Device.ConfigurableSettings;
using CalreLor.Libraries.Device.Connector;
using CalreLor.Libraries.Device.Manager;
using CalreLor.Libraries.Device.Manager.Metadata;
using CalreLor.Libraries.Device.Reactive;
using CalreLor.Libraries.Device.Wrapper;
using CalreLor.Libraries.ImageProcessing.ImageCorrection;
using CalreLor.Libraries.Logging;
using CalreLor.Libraries.Logging.Interfaces;
using CalreLor.Libraries.NetworkAnalytics;
using CalreLor.Libraries.NetworkAnalytics.DataTypes;
using CalreLor.Libraries.NetworkAnalytics.Interfaces;
using CalreLor.Libraries.ServerAccess;
using CalreLor.Libraries.ServerAccess.HttpProvider;
using CalreLor.Libraries.ServerAccess.Interfaces;
using CalreLor.Libraries.Util.Configuration;
using CalreLor.Libraries.Util.Files;
using CalreLor.Logic.CellCounter.Experiment;
using CalreLor.Logic.CellCounter.Experiment.Cloud;
using CalreLor.Logic.CellCounter.Experiment.Snapshot;
using CalreLor.Logic.Lux.Experiments;
using CalreLor.Logic.Lux.Experiments.Interfaces;
using CalreLor.Logic.Lux.Files;
using CalreLor.Logic.Lux.Files.Interfaces;
using CalreLor.Logic.Lux.ServerAccess;
using CalreLor.Logic.Lux.ServerAccess.Interfaces;
using CalreLor.Logic.Omni.Calibration;
using CalreLor.Logic.Omni.Calibration.Persistence;
using CalreLor.Logic.Omni.Cloud;
using CalreLor.Logic.Omni.Experiments;
using CalreLor.Logic.Omni.Experiments.Agenda;
using CalreLor.Logic.Omni.Experiments.Agenda.Persistence;
using CalreLor.Logic.Omni.Experiments.Interfaces;
using CalreLor.Logic.Omni.Experiments.ScanPatterns;
using CalreLor.Logic.Omni.Experiments.Scans;
using CalreLor.Logic.Omni.Experiments.Scans.Persistence;
using CalreLor.Logic.Omni.Experiments.Status;
using CalreLor.Logic.Omni.Files.Interfaces;
using CalreLor.Logic.Omni.RobotArm;
using CalreLor.Services.CellCounter.MessageProcessors;
using CalreLor.Services.Common;
using CalreLor.Services.Common.Managers;
using CalreLor.Services.Common.Managers.Interfaces;
using CalreLor.Services.Common.Messages;
using CalreLor.Services.Common.MessageProcessors;
using CalreLor.Services.Common.MessageProcessors.Interfaces;
using CalreLor.Services.Lux.MessageProcessors;
using CalreLor.Services.Omni.MessageProcessors;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;

namespace CalreLor.SolvaRen
{
    /// <summary>
    /// Uses the Dispose(bool) pattern, and _isDisposed makes every Dispose call after the first do
    /// nothing.
    /// </summary>
    internal class SolvaRen : IDisposable
    {
        private readonly IWebProxyFactory _webProxyFactory;
        private readonly HostConfig _hostConfig;
        private readonly CalreLor.SolvaRen.Configuration.ApplicationSettings _applicationSettings;
        private readonly IInternetConnectionStatusProvider _internetConnectionStatusProvider;
        private readonly IApplicationInformation _applicationInformation;
        private readonly ILogger _logger;
        private readonly ICalreLorHttpClient _httpSingleton;
        /// <summary>
        /// A new container is built on each Start. It does not dispose objects that were registered
        /// as ready-made instances, such as the logger, so Dispose releases those itself.
        /// </summary>
        private ServiceProvider _serviceProvider;
        private bool _isDisposed;
        private HttpServer _httpServer;
        private IMessageProcessingService _messageProcessingService;

        public SolvaRen(IEnumerable<string> args)
        {
            // Built first because the version log line, the host config and the final log level
            // below all read from it.
            _applicationInformation = new ApplicationInformation(args);

            _logger = new Logger(logLevel: LogLevel.Trace);
            _logger.Info(
                $"Application version: {_applicationInformation.GetApplicationVersion()} : {_applicationInformation.GetApplicationEnvironment()}");
            _applicationSettings = CalreLor.SolvaRen.Configuration.ApplicationSettings.FromConfigurationFile();
            // The settings must be loaded before this line because the proxy factory is built from
            // them.
            _webProxyFactory = new WebProxyFactory(_applicationSettings);

            _hostConfig = HostConfig.GetHostConfig(_logger, _applicationInformation);

            // Gets the proxy as it is at construction time; any later change reaches the provider
            // only through OnInternetConnectionStatus.
            _internetConnectionStatusProvider = new InternetConnectionStatusProvider(_logger, _webProxyFactory?.GetCurrentProxy());

            _internetConnectionStatusProvider.OnInternetConnectionStatus
                .Subscribe(OnInternetConnectionStatus);

            // BlobStorageUploader is static. It is set up here with the same startup proxy and set
            // up again in the status handler.
            BlobStorageUploader.Initialize(_webProxyFactory?.GetCurrentProxy());

            // Created once and shared: the container returns this same client for
            // ICalreLorHttpClient and passes it to every OmniCloudApi it builds.
            _httpSingleton = new CalreLorHttpClient(_logger, _webProxyFactory?.GetCurrentProxy());

            _logger.ChangeLevel(_applicationInformation.GetLogLevel(), isProductionMode: _hostConfig.IsProduction);
        }

        public void Start()
        {
            _logger.Info("Starting Service");

            try
            {
                // Disposing the previous container means a second Start does not leave the first
                // container's singletons running.
                _serviceProvider?.Dispose();
                _serviceProvider = Configure();
                // Both services are resolved before either one starts, so a registration or
                // construction error throws before anything is running.
                _messageProcessingService = _serviceProvider.GetRequiredService<IMessageProcessingService>();

                _httpServer = _serviceProvider.GetRequiredService<HttpServer>();

                // Message processing starts before the HTTP server; Stop shuts them down in the
                // reverse order.
                _messageProcessingService.Start();
                _httpServer.Start();
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so a failed start leaves the service
                // not running and the caller cannot tell from the call.
                _logger.Fatal(e, "Cannot start the service.");
            }
        }

        public void Stop()
        {
            _logger.Info("Stopping Service");

            try
            {
                // Null-conditional calls let Stop run after a failed Start or with no Start at
                // all. The server stops first so no new requests come in while message processing
                // shuts down.
                _httpServer?.Stop();
                _messageProcessingService?.Stop();
                // The field is not cleared, so a later Start or Dispose calls Dispose on this same
                // container again.
                _serviceProvider?.Dispose();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Cannot properly stop the service");
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    ((IDisposable)_logger).Dispose();
                    _messageProcessingService?.Dispose();
                    _httpServer?.Dispose();
                    _serviceProvider?.Dispose();
                    ((IDisposable)_internetConnectionStatusProvider).Dispose();
                }

                // Set even when disposing is false, so later calls skip all of the disposal above.
                _isDisposed = true;
            }
        }

        /// <summary>
        /// Ignores NotInitialized. Any other status, whether online or offline, makes the handler
        /// read the proxy again from the factory and apply it to both the status provider and the
        /// uploader.
        /// </summary>
        private void OnInternetConnectionStatus(InternetConnectionStatus e)
        {
            if (e != InternetConnectionStatus.NotInitialized)
            {
                var webProxy = _webProxyFactory.GetCurrentProxy();
                _internetConnectionStatusProvider.SetWebProxy(webProxy);
                BlobStorageUploader.Initialize(webProxy);
            }
        }

        /// <summary>
        /// Builds the container. Most objects from the constructor are added as fixed singleton
        /// instances. Scoped registrations get one instance per scope, and when resolved from the
        /// root provider there is one instance for each provider.
        /// </summary>
        private ServiceProvider Configure()
        {
            // Disposes any earlier container so Configure can also be called without going through
            // Start.
            _serviceProvider?.Dispose();

            // GeneralMessageProcessor is registered both as IMessageProcessor and as itself, which
            // gives two separate singleton instances. OmniCloudApi is built by a factory lambda
            // that uses the shared host config and HTTP client. Resolving IServiceProvider inside
            // a scope returns that scope's own provider.
            return new ServiceCollection()
                .AddSingleton<CalreLor.Services.Common.ICalreLorModuleService, CalreLor.SolvaRen.Implementations.CalreLorModuleService>()
                .AddSingleton<ILogger>(_logger)
                .AddSingleton(_applicationInformation)
                .AddSingleton(_applicationSettings)
                .AddSingleton<IHostConfig>(_hostConfig)
                .AddSingleton<IWebProxyFactory>(_webProxyFactory)
                .AddSingleton(_internetConnectionStatusProvider)
                .AddSingleton<ICalreLorHttpClient>(_httpSingleton)
                .AddScoped<IOmniCloudApi>(_ => new OmniCloudApi(_hostConfig, _httpSingleton))
                .AddSingleton<IFileCleaner, FileCleaner>()
                .AddSingleton<IMessageProcessor, GeneralMessageProcessor>()
                .AddSingleton<IMessageProcessingService, MessageProcessingService>()
                .AddSingleton<IMessageSerializer, MessageSerializer>()
                .AddSingleton<IDeviceManager, DeviceManager>()
                .AddSingleton<IMessageProcessorFactory, MessageProcessorFactory>()
                .AddSingleton<HttpServer>()
                .AddSingleton<GeneralMessageProcessor>()
                .AddSingleton<IDeviceMetadataManager, DeviceMetadataManager>()
                .AddSingleton<IDeviceControllerFactory, DeviceControllerFactory>()
                .AddScoped<IServiceProvider>(sp => sp)
                .AddScoped<IReactiveDevice, ReactiveDevice>()
                .AddScoped<IDeviceWrapper, DeviceWrapper>()
                .AddScoped<IDeviceSettings, CalreLor.Logic.Lux.Device.DeviceSettings>()
                .AddSingleton<IPowerLineStateManager, PowerLineStateManager>()
                .AddScoped<IDeviceClaim, DeviceClaim>()
                .AddScoped<ILuxMessageProcessor, LuxMessageProcessor>()
                .AddScoped<ICellCounterMessageProcessor, CellCounterMessageProcessor>()
                .AddScoped<IOmniMessageProcessor, OmniMessageProcessor>()
                .AddScoped<ICameraSettingsManager, CameraSettingsManager>()
                .AddScoped<ICameraStreamManager, CameraStreamManager>()
                .AddScoped<ICameraSleepManager, CameraSleepManager>()
                .AddScoped<IDeviceStatePersistencyManager, DeviceStatePersistencyManager>()
                .AddScoped<IImageProcessingService, ImageProcessingService>()
                .AddScoped<IExperimentsAgendaPersistencyManager, ExperimentsAgendaPersistencyManager>()
                .AddScoped<IServerWrapperLux, ServerWrapperLux>()
                .AddScoped<ILuxExperimentManager, LuxExperimentManager>()
                .AddScoped<IDeviceConfigurableSettingsManager, DeviceConfigurableSettingsManager>()
                .AddScoped<IExperimentScheduleManager, ExperimentScheduleManager>()
                .AddScoped<IOmniExperimentStatePeristencyManager, OmniExperimentStatePeristencyManager>()
                .AddScoped<ISnapshotManager, SnapshotManager>()
                .AddScoped<IScanStatusManager, ScanStatusManager>()
                .AddScoped<IOmniExperimentManager, OmniExperimentManager>()
                .AddSingleton<ICCCloudSync, CCCloudSync>()
                .AddScoped<ICCSnapshotPersistencyManager, CCSnapshotPersistencyManager>()
                .AddScoped<ICCExperimentManager, CCExperimentManager>()
                .AddScoped<IPersistenceManager, PersistenceManager>()
                .AddScoped<IRobotArmHardwareManager, RobotArmHardwareManager>()
                .AddScoped<IRobotArmManager, RobotArmManager>()
                .AddScoped<IScanManager, ScanManager>()
                .AddScoped<ISettingsManager, SettingsManager>()
                .AddSingleton<IFileSaver, FileSaver>()
                .AddScoped<ICalibrationLogic, CalibrationLogic>()
                .AddScoped<IOmniCalibrationManager, OmniCalibrationManager>()
                .AddScoped<IOmniCalibrationPersistenceManager, OmniCalibrationPersistenceManager>()
                .AddScoped<IPatternManager, PatternManager>()
                .BuildServiceProvider();
        }
    }
}
