/*
 * Declares an empty interface, implemented by OmniCalibrationManager without any members.
 */
namespace CalreLor.Logic.Omni.Calibration
{
    public interface IOmniCalibrationManager
    {
    }
}
