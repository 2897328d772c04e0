/*
 * Declares CCExperimentManager, the class implementing ICCExperimentManager, with an empty body.
 */
namespace CalreLor.Logic.CellCounter.Experiment
{
    public class CCExperimentManager : ICCExperimentManager
    {
    }
}
