using System;

namespace CalreLor.Logic.Omni.Common.Models
{
    /// <summary>
    /// Body of a PUT to the agenda.
    /// </summary>
    public class OmniUpdateScheduleRequestParameters
    {
        public Guid ExperimentId { get; set; }

        public DateTime StartTime { get; set; }

        public int NumberOfScans { get; set; }

        public int ScanIntervalInMinutes { get; set; }

        public int ScanEstimationInMinutes { get; set; }
    }
}
