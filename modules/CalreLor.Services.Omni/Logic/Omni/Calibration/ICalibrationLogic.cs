/*
 * Declares an empty interface, implemented by CalibrationLogic without any members.
 */
namespace CalreLor.Logic.Omni.Calibration
{
    public interface ICalibrationLogic
    {
    }
}
