using System.Net;

namespace CalreLor.Libraries.ServerAccess.Interfaces
{
    /// <summary>
    /// Contract for getting the web proxy currently in force.
    /// </summary>
    public interface IWebProxyFactory
    {
        IWebProxy GetCurrentProxy();
    }
}
