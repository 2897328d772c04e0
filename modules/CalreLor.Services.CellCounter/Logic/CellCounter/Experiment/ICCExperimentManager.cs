/*
 * Declares the ICCExperimentManager interface, which has no members.
 */
namespace CalreLor.Logic.CellCounter.Experiment
{
    public interface ICCExperimentManager
    {
    }
}
