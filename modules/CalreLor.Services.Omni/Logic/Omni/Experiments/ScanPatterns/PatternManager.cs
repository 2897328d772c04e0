/*
 * Implements IPatternManager with an empty class that adds no members.
 */
namespace CalreLor.Logic.Omni.Experiments.ScanPatterns
{
    public class PatternManager : IPatternManager
    {
    }
}
