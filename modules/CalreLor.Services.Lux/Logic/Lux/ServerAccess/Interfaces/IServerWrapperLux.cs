/*
 * Declares an empty interface, implemented by ServerWrapperLux without any members.
 */
namespace CalreLor.Logic.Lux.ServerAccess.Interfaces
{
    public interface IServerWrapperLux
    {
    }
}
