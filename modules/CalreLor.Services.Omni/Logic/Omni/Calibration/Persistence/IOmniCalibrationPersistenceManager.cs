/*
 * Declares an empty interface, implemented by OmniCalibrationPersistenceManager without any
 * members.
 */
namespace CalreLor.Logic.Omni.Calibration.Persistence
{
    public interface IOmniCalibrationPersistenceManager
    {
    }
}
