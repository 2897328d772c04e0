/*
 * Declares FileCleaner, the class implementing IFileCleaner, with an empty body.
 */
namespace CalreLor.Libraries.Util.Files
{
    public class FileCleaner : IFileCleaner
    {
    }
}
