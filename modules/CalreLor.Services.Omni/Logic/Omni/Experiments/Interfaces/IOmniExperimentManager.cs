/*
 * Declares an empty interface, implemented by OmniExperimentManager without any members.
 */
namespace CalreLor.Logic.Omni.Experiments.Interfaces
{
    public interface IOmniExperimentManager
    {
    }
}
