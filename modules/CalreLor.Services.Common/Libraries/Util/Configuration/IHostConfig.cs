/*
 * Contract exposing whether the host runs in production mode.
 */
namespace CalreLor.Libraries.Util.Configuration
{
    public interface IHostConfig
    {
        bool IsProduction { get; }
    }
}
