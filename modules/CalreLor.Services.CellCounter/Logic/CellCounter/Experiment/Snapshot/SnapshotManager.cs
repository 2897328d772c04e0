/*
 * Declares SnapshotManager, the class implementing ISnapshotManager, with an empty body.
 */
namespace CalreLor.Logic.CellCounter.Experiment.Snapshot
{
    public class SnapshotManager : ISnapshotManager
    {
    }
}
