/*
 * Reads and writes the agenda as JSON with Newtonsoft.Json. It uses one file per claimed device,
 * named after the device's serial number, under the machine-wide application data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalreLor.Libraries.Device.Connector;
using Newtonsoft.Json;

namespace CalreLor.Logic.Omni.Experiments.Agenda.Persistence
{
    /// <summary>
    /// Keeps the agenda of the claimed device in a JSON file named after its serial number.
    /// </summary>
    public class ExperimentsAgendaPersistencyManager : IExperimentsAgendaPersistencyManager
    {
        private readonly IDeviceClaim _deviceClaim;

        public ExperimentsAgendaPersistencyManager(IDeviceClaim deviceClaim)
        {
            _deviceClaim = deviceClaim ?? throw new ArgumentNullException(nameof(deviceClaim));
        }

        /// <summary>
        /// The path is rebuilt from the current claim on each use. For serial number OM-0001 it is
        /// CalreLor\SolvaRen\Agenda\OM-0001.json under CommonApplicationData.
        /// </summary>
        private string FilePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "CalreLor", "SolvaRen", "Agenda", _deviceClaim.Device.SerialNumber + ".json");

        public List<ExperimentSchedule> Load()
        {
            // A missing file gives an empty list, which ExperimentScheduleManager takes as its
            // starting agenda.
            return File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<List<ExperimentSchedule>>(File.ReadAllText(FilePath))
                : new List<ExperimentSchedule>();
        }

        public void Save(IEnumerable<ExperimentSchedule> agenda)
        {
            // CreateDirectory does nothing when the folder already exists, and WriteAllText
            // replaces any earlier file in full.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(agenda));
        }
    }
}
