/*
 * Extends IDeviceMessageProcessor with the experiment schedule manager, which holds the Omni
 * experiment agendas.
 */
using CalreLor.Logic.Omni.Experiments.Agenda;
using CalreLor.Services.Common.MessageProcessors.Interfaces;

namespace CalreLor.Services.Omni.MessageProcessors
{
    public interface IOmniMessageProcessor : IDeviceMessageProcessor
    {
        IExperimentScheduleManager ExperimentScheduleManager { get; }
    }
}
