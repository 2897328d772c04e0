/*
 * Declares an empty interface, implemented by ScanManager without any members.
 */
namespace CalreLor.Logic.Omni.Experiments.Scans
{
    public interface IScanManager
    {
    }
}
