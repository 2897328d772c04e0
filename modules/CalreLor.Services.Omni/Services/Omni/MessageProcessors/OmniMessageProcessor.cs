/*
 * Holds the camera stream manager and the experiment schedule manager passed to its constructor,
 * which throws ArgumentNullException if either is null. MessageProcessorFactory resolves
 * IOmniMessageProcessor for Omni devices from each device's own DI scope.
 */
using System;
using CalreLor.Logic.Omni.Experiments.Agenda;
using CalreLor.Services.Common.Managers.Interfaces;

namespace CalreLor.Services.Omni.MessageProcessors
{
    public class OmniMessageProcessor : IOmniMessageProcessor
    {
        public OmniMessageProcessor(ICameraStreamManager streamManager, IExperimentScheduleManager experimentScheduleManager)
        {
            StreamManager = streamManager ?? throw new ArgumentNullException(nameof(streamManager));
            ExperimentScheduleManager = experimentScheduleManager ?? throw new ArgumentNullException(nameof(experimentScheduleManager));
        }

        public ICameraStreamManager StreamManager { get; }

        public IExperimentScheduleManager ExperimentScheduleManager { get; }
    }
}
