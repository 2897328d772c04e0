/*
 * Declares CCSnapshotPersistencyManager, implementing ICCSnapshotPersistencyManager, with an empty
 * body.
 */
namespace CalreLor.Logic.CellCounter.Experiment.Snapshot
{
    public class CCSnapshotPersistencyManager : ICCSnapshotPersistencyManager
    {
    }
}
