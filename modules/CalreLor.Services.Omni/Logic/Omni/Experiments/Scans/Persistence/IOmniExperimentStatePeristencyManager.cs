/*
 * Declares an empty interface, implemented by OmniExperimentStatePeristencyManager without any
 * members.
 */
namespace CalreLor.Logic.Omni.Experiments.Scans.Persistence
{
    public interface IOmniExperimentStatePeristencyManager
    {
    }
}
