/*
 * Declares an empty interface, implemented by LuxExperimentManager without any members.
 */
namespace CalreLor.Logic.Lux.Experiments.Interfaces
{
    public interface ILuxExperimentManager
    {
    }
}
