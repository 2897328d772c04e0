/*
 * Turns a device controller into its message processor. It creates a fresh DI scope and records
 * it, claims the device in that scope, and resolves the processor that matches the device type
 * from that scope. The scope list is locked both when a scope is added and when all are disposed,
 * so creation and disposal from different threads do not corrupt it.
 */
using System;
using System.Collections.Generic;
using CalreLor.Libraries.Device.Connector;
using CalreLor.Libraries.Util.Enumerations;
using CalreLor.Services.CellCounter.MessageProcessors;
using CalreLor.Services.Common.MessageProcessors.Interfaces;
using CalreLor.Services.Lux.MessageProcessors;
using CalreLor.Services.Omni.MessageProcessors;
using Microsoft.Extensions.DependencyInjection;

namespace CalreLor.SolvaRen.MessageProcessors
{
    /// <summary>
    /// Gives each device a DI scope of its own, which claims the device; the processor and all it
    /// uses come from that scope. Disposing the factory disposes the scopes.
    /// </summary>
    public class MessageProcessorFactory : IMessageProcessorFactory, IDisposable
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly List<IServiceScope> _scopes = new List<IServiceScope>();

        public MessageProcessorFactory(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        }

        public IDeviceMessageProcessor CreateDeviceProcessor(DeviceController device)
        {
            // The scope is recorded before the claim and the type switch, so it is still disposed
            // with the factory when either of them throws, for example for an unsupported device
            // type.
            var scope = _serviceProvider.CreateScope();
            lock (_scopes)
            {
                _scopes.Add(scope);
            }

            var scopeProvider = scope.ServiceProvider;
            // Claiming has to come before resolving, because a service may read the claim while it
            // is being built. ExperimentScheduleManager's constructor, for one, calls Load, whose
            // file path uses the claimed device's serial number.
            scopeProvider.GetRequiredService<IDeviceClaim>().Claim(device);

            return device.DeviceType switch
            {
                DeviceType.Lux => scopeProvider.GetRequiredService<ILuxMessageProcessor>(),
                DeviceType.CellCounter => scopeProvider.GetRequiredService<ICellCounterMessageProcessor>(),
                DeviceType.Omni => scopeProvider.GetRequiredService<IOmniMessageProcessor>(),
                _ => throw new NotSupportedException($"Device type {device.DeviceType} has no message processor")
            };
        }

        public void Dispose()
        {
            lock (_scopes)
            {
                // Disposing each scope disposes the scoped services it created. Clearing the list
                // means a second Dispose call does nothing.
                _scopes.ForEach(scope => scope.Dispose());
                _scopes.Clear();
            }
        }
    }
}
