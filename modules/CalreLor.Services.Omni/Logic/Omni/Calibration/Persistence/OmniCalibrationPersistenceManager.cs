/*
 * Implements IOmniCalibrationPersistenceManager with an empty class that adds no members.
 */
namespace CalreLor.Logic.Omni.Calibration.Persistence
{
    public class OmniCalibrationPersistenceManager : IOmniCalibrationPersistenceManager
    {
    }
}
