/*
 * Implements IOmniExperimentManager with an empty class that adds no members.
 */
using CalreLor.Logic.Omni.Experiments.Interfaces;

namespace CalreLor.Logic.Omni.Experiments
{
    public class OmniExperimentManager : IOmniExperimentManager
    {
    }
}
