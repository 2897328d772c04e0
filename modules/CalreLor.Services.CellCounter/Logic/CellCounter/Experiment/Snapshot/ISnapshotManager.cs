/*
 * Declares the ISnapshotManager interface, which has no members.
 */
namespace CalreLor.Logic.CellCounter.Experiment.Snapshot
{
    public interface ISnapshotManager
    {
    }
}
