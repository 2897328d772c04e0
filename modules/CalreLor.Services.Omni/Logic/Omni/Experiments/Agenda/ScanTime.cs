/*
 * A scan window with start and end times; GenerateScanTimes fills both.
 */
using System;

namespace CalreLor.Logic.Omni.Experiments.Agenda
{
    public class ScanTime
    {
        public DateTime Start { get; set; }

        public DateTime End { get; set; }
    }
}
