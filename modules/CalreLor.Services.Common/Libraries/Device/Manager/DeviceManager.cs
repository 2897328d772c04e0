/*
 * Captures the connected devices once, at construction, through the controller factory. It logs
 * each device's type and serial number. The list is not refreshed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreLor.Libraries.Device.Connector;
using CalreLor.Libraries.Logging.Interfaces;

namespace CalreLor.Libraries.Device.Manager
{
    public class DeviceManager : IDeviceManager
    {
        public DeviceManager(IDeviceControllerFactory deviceControllerFactory, ILogger logger)
        {
            if (deviceControllerFactory is null)
            {
                throw new ArgumentNullException(nameof(deviceControllerFactory));
            }

            // ToList copies the factory's sequence, so ConnectedDevices stays the same even if the
            // factory returns a lazy enumeration.
            ConnectedDevices = deviceControllerFactory.CreateControllers().ToList();
            foreach (var device in ConnectedDevices)
            {
                logger.Info($"Device connected: {device.DeviceType} {device.SerialNumber}");
            }
        }

        public IReadOnlyList<DeviceController> ConnectedDevices { get; }
    }
}
