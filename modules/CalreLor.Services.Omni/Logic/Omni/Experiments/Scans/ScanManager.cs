/*
 * Implements IScanManager with an empty class that adds no members.
 */
namespace CalreLor.Logic.Omni.Experiments.Scans
{
    public class ScanManager : IScanManager
    {
    }
}
