/*
 * Keeps the in-memory agenda of experiment schedules, which is loaded once when the manager is
 * built and written in full through the persistency manager after every change that alters it. One
 * lock guards each read and write, and saves happen while that lock is held, so two saves never
 * overlap. Updates are keyed by experiment ID. GenerateScanTimes is a separate static helper that
 * turns a start time, a count, an interval and a duration into scan windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreLor.Logic.Omni.Experiments.Agenda.Persistence;

namespace CalreLor.Logic.Omni.Experiments.Agenda
{
    /// <summary>
    /// The agenda of one device: loaded when made, saved after each change.
    /// </summary>
    public class ExperimentScheduleManager : IExperimentScheduleManager
    {
        private readonly IExperimentsAgendaPersistencyManager _persistencyManager;
        private readonly List<ExperimentSchedule> _agenda;
        private readonly object _lock = new object();

        public ExperimentScheduleManager(IExperimentsAgendaPersistencyManager persistencyManager)
        {
            _persistencyManager = persistencyManager ?? throw new ArgumentNullException(nameof(persistencyManager));
            // Later calls work on this list directly, so Load has to give a list, even if it is
            // empty, and not null.
            _agenda = _persistencyManager.Load();
        }

        public static List<ScanTime> GenerateScanTimes(DateTime startTime, int numberOfScans, int scanIntervalInMinutes, int scanEstimationInMinutes)
        {
            // Scan i starts i intervals after startTime and ends scanEstimationInMinutes later.
            // For example, 09:00 with 3 scans, 60 and 20 gives 09:00–09:20, 10:00–10:20 and
            // 11:00–11:20. Zero scans gives an empty list, and a negative count makes
            // Enumerable.Range throw.
            return Enumerable.Range(0, numberOfScans)
                .Select(scan => startTime.AddMinutes(scan * scanIntervalInMinutes))
                .Select(start => new ScanTime { Start = start, End = start.AddMinutes(scanEstimationInMinutes) })
                .ToList();
        }

        public ExperimentSchedule GetExperimentSchedule(Guid experimentId)
        {
            lock (_lock)
            {
                // Find returns the first match, or null when there is none. The stored object
                // itself is returned, not a copy.
                return _agenda.Find(schedule => schedule.ExperimentId == experimentId);
            }
        }

        public IEnumerable<ExperimentSchedule> GetExperimentsAgenda()
        {
            lock (_lock)
            {
                // Returns a snapshot copy, so callers can enumerate it after the lock is released
                // while other threads change _agenda.
                return _agenda.ToList();
            }
        }

        public void UpdateExperimentSchedule(ExperimentSchedule experimentSchedule)
        {
            lock (_lock)
            {
                // A schedule with the same experiment ID is replaced where it stands, keeping its
                // position; otherwise the new one is appended.
                var index = _agenda.FindIndex(schedule => schedule.ExperimentId == experimentSchedule.ExperimentId);
                if (index < 0)
                {
                    _agenda.Add(experimentSchedule);
                }
                else
                {
                    _agenda[index] = experimentSchedule;
                }

                // If Save throws, the in-memory change has already been made.
                _persistencyManager.Save(_agenda);
            }
        }

        public bool DeleteExperimentSchedule(Guid experimentId)
        {
            lock (_lock)
            {
                // RemoveAll drops every schedule with that ID. When none matched, nothing is saved
                // and the method returns false.
                if (_agenda.RemoveAll(schedule => schedule.ExperimentId == experimentId) == 0)
                {
                    return false;
                }

                _persistencyManager.Save(_agenda);
                return true;
            }
        }
    }
}
