/*
 * Declares the ICalreLorHttpClient interface, which has no members.
 */
namespace CalreLor.Libraries.ServerAccess.Interfaces
{
    public interface ICalreLorHttpClient
    {
    }
}
