/*
 * Declares the ISettingsManager interface, which has no members.
 */
namespace CalreLor.Services.Common.Managers.Interfaces
{
    public interface ISettingsManager
    {
    }
}
