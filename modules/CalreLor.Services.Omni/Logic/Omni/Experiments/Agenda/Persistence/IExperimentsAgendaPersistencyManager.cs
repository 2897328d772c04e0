using System.Collections.Generic;

namespace CalreLor.Logic.Omni.Experiments.Agenda.Persistence
{
    public interface IExperimentsAgendaPersistencyManager
    {
        /// <summary>
        /// Gives an empty list when nothing was saved.
        /// </summary>
        List<ExperimentSchedule> Load();

        void Save(IEnumerable<ExperimentSchedule> agenda);
    }
}
