/*
 * Implements IOmniExperimentStatePeristencyManager with an empty class that adds no members.
 */
namespace CalreLor.Logic.Omni.Experiments.Scans.Persistence
{
    public class OmniExperimentStatePeristencyManager : IOmniExperimentStatePeristencyManager
    {
    }
}
