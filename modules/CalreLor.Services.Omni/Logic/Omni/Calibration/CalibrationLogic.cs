/*
 * Implements ICalibrationLogic with an empty class that adds no members.
 */
namespace CalreLor.Logic.Omni.Calibration
{
    public class CalibrationLogic : ICalibrationLogic
    {
    }
}
