/*
 * Implements IScanStatusManager with an empty class that adds no members.
 */
namespace CalreLor.Logic.Omni.Experiments.Status
{
    public class ScanStatusManager : IScanStatusManager
    {
    }
}
