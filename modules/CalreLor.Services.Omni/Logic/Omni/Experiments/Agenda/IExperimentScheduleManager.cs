using System;
using System.Collections.Generic;

namespace CalreLor.Logic.Omni.Experiments.Agenda
{
    public interface IExperimentScheduleManager
    {
        /// <summary>
        /// Gives null when the experiment has no schedule.
        /// </summary>
        ExperimentSchedule GetExperimentSchedule(Guid experimentId);

        IEnumerable<ExperimentSchedule> GetExperimentsAgenda();

        /// <summary>
        /// Adds the schedule, or replaces the one with the same experiment ID.
        /// </summary>
        void UpdateExperimentSchedule(ExperimentSchedule experimentSchedule);

        /// <summary>
        /// Gives false when the experiment has no schedule.
        /// </summary>
        bool DeleteExperimentSchedule(Guid experimentId);
    }
}
