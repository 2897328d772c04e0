/*
 * Declares the ICameraSleepManager interface, which has no members.
 */
namespace CalreLor.Services.Common.Managers.Interfaces
{
    public interface ICameraSleepManager
    {
    }
}
