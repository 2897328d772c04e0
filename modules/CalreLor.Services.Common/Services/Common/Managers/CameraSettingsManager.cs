/*
 * Declares CameraSettingsManager, implementing ICameraSettingsManager, with an empty body.
 */
using CalreLor.Services.Common.Managers.Interfaces;

namespace CalreLor.Services.Common.Managers
{
    public class CameraSettingsManager : ICameraSettingsManager
    {
    }
}
