/*
 * Declares an empty interface, implemented by PatternManager without any members.
 */
namespace CalreLor.Logic.Omni.Experiments.ScanPatterns
{
    public interface IPatternManager
    {
    }
}
