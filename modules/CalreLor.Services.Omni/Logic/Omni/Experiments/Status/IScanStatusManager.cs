/*
 * Declares an empty interface, implemented by ScanStatusManager without any members.
 */
namespace CalreLor.Logic.Omni.Experiments.Status
{
    public interface IScanStatusManager
    {
    }
}
