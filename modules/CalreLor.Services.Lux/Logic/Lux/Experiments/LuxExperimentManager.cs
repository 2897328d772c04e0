/*
 * Implements ILuxExperimentManager with an empty class that adds no members.
 */
using CalreLor.Logic.Lux.Experiments.Interfaces;

namespace CalreLor.Logic.Lux.Experiments
{
    public class LuxExperimentManager : ILuxExperimentManager
    {
    }
}
