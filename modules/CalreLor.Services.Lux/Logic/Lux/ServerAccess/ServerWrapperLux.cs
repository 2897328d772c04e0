/*
 * Implements IServerWrapperLux with an empty class that adds no members.
 */
using CalreLor.Logic.Lux.ServerAccess.Interfaces;

namespace CalreLor.Logic.Lux.ServerAccess
{
    public class ServerWrapperLux : IServerWrapperLux
    {
    }
}
