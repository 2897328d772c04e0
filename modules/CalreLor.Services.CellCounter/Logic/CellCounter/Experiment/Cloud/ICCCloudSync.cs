/*
 * Declares the ICCCloudSync interface, which has no members.
 */
namespace CalreLor.Logic.CellCounter.Experiment.Cloud
{
    public interface ICCCloudSync
    {
    }
}
