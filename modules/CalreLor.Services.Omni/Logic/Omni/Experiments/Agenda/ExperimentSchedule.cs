/*
 * Pairs an experiment ID with its scan windows. The constructor enumerates the given sequence once
 * into a new list, so later changes to that source don't reach it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreLor.Logic.Omni.Experiments.Agenda
{
    public class ExperimentSchedule
    {
        public ExperimentSchedule(Guid experimentId, IEnumerable<ScanTime> scanTimes)
        {
            ExperimentId = experimentId;
            ScanTimes = scanTimes.ToList();
        }

        public Guid ExperimentId { get; }

        public IReadOnlyList<ScanTime> ScanTimes { get; }
    }
}
