/*
 * Declares the IFileCleaner interface, which has no members.
 */
namespace CalreLor.Libraries.Util.Files
{
    public interface IFileCleaner
    {
    }
}
